/*
 * Subclass of the model Image type that adds no members.
 */
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.Plugins.Google.ImageFinder
{
    public class Image : AlbumArtOrganizer.Model.Image
    {
    }
}
