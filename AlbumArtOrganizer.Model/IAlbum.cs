/*
 * Contract for an album: artist, title, optional release date with a text form, cover image, and
 * selection and expansion state.
 */
using System;

namespace AlbumArtOrganizer.Model
{
    public interface IAlbum
    {
        IArtist Artist { get; set; }
        string Title { get; set; }
        DateTime? ReleaseDate { get; set; }
        string ReleaseDateString { get; }
        ICoverImage CoverImage { get; set; }
        bool IsSelected { get; set; }
        bool IsExpanded { get; set; }
    }
}
