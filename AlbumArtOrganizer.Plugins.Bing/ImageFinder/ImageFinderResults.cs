/*
 * Concrete result page type for this plugin, adding no members.
 */
namespace AlbumArtOrganizer.Plugins.Bing.ImageFinder
{
    public class ImageFinderResults : AlbumArtOrganizer.ImageFinder.ImageFinderResults, AlbumArtOrganizer.ImageFinder.IImageFinderResults
    {
    }
}
