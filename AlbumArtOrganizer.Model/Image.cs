/*
 * Abstract image that stores thumbnail and full-size locations and dimensions, and produces each
 * bitmap by calling Common.GetImage with the matching location on every read; this class keeps no
 * bitmap of its own.
 */
using System;
using System.Windows.Media.Imaging;

namespace AlbumArtOrganizer.Model
{
    public abstract class Image : IImage
    {
        public Uri ThumbnailLocation { get; set; }
        public int FullSizeHeight { get; set; }
        public int FullSizeWidth { get; set; }
        public Uri FullSizeLocation { get; set; }

        public BitmapImage ThumbnailImage
        {
            get { return AlbumArtOrganizer.Image.Common.GetImage(ThumbnailLocation); }
        }

        public BitmapImage FullSizeImage
        {
            get { return AlbumArtOrganizer.Image.Common.GetImage(FullSizeLocation); }
        }
    }
}
