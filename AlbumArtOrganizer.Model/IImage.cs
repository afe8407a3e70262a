/*
 * Contract for an image known by thumbnail and full-size locations plus full-size dimensions,
 * exposing both locations as bitmaps.
 */
using System;
using System.Windows.Media.Imaging;

namespace AlbumArtOrganizer.Model
{
    public interface IImage
    {
        Uri ThumbnailLocation { get; set; }
        int FullSizeHeight { get; set; }
        int FullSizeWidth { get; set; }
        Uri FullSizeLocation { get; set; }

        BitmapImage ThumbnailImage { get; }
        BitmapImage FullSizeImage { get; }
    }
}
