/*
 * Plug-in album type; ReplaceCoverImage accepts only albums of this type.
 */
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.Plugins.FileSystem.Model
{
    public class Album : AlbumArtOrganizer.Model.Album, IAlbum
    {
    }
}
