/*
 * Artist type for this plug-in; inherits everything from the shared base artist.
 */
using System.ComponentModel.Composition;

namespace AlbumArtOrganizer.Plugins.WindowsMediaPlayer.Model
{
    public class Artist : AlbumArtOrganizer.Model.Artist, AlbumArtOrganizer.Model.IArtist
    {
        
    }
}
