/*
 * Subclass of the shared finder results type that adds no members.
 */
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.Plugins.Google.ImageFinder
{
    public class ImageFinderResults : AlbumArtOrganizer.ImageFinder.ImageFinderResults
    {
    }
}
