/*
 * Concrete image type for this plugin's search results, adding no members.
 */
namespace AlbumArtOrganizer.Plugins.Bing.ImageFinder
{
    public class Image : AlbumArtOrganizer.Model.Image, AlbumArtOrganizer.Model.IImage
    {
    }
}
