/*
 * Album type for this plug-in; inherits everything from the shared base album.
 */
using System.ComponentModel.Composition;

namespace AlbumArtOrganizer.Plugins.WindowsMediaPlayer.Model
{
    public class Album : AlbumArtOrganizer.Model.Album, AlbumArtOrganizer.Model.IAlbum
    {
        
    }
}
