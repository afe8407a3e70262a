/*
 * Plug-in artist type; the scanner creates one per distinct name per scan.
 */
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.Plugins.FileSystem.Model
{
    public class Artist : AlbumArtOrganizer.Model.Artist, IArtist
    {
    }
}
