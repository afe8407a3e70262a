/*
 * Contract for an artist: a name, its albums and a selection flag.
 */
using System.Collections.Generic;

namespace AlbumArtOrganizer.Model
{
    public interface IArtist
    {
        string Name { get; set; }
        ICollection<IAlbum> Albums { get; set; }
        bool IsSelected { get; set; }
    }
}
