/*
 * Pairs an artist with its albums for display; Albums starts as an empty observable collection
 * rather than null until replaced.
 */
using System.Collections.ObjectModel;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.UI
{
    public class ArtistViewModel
    {
        public ArtistViewModel()
        {
            Albums = new ObservableCollection<IAlbum>();
        }
        
        public IArtist Artist { get; set; }

        public ObservableCollection<IAlbum> Albums { get; set; }
    }
}
