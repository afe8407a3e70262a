/*
 * Represents an album cover as an image file on disk, loaded on demand. Existence and pixel size
 * are cached after the first read. PublishPathChangedNotification clears and refills those caches,
 * then raises change events for every derived property, so it must run whenever the file at Path
 * changes, as the setter and the scanner's cover replacement do.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.Plugins.FileSystem.Model
{
    public class CoverImage : AlbumArtOrganizer.Model.CoverImage, ICoverImage, INotifyPropertyChanged
    {
        private bool? _exists = null;

        public override bool Exists
        {
            get
            {
                // The existence check runs once per path and is reset only by
                // PublishPathChangedNotification, so a file created by other means stays unseen.
                if (!_exists.HasValue)
                    _exists = File.Exists(Path);
                return _exists.Value;
            }
        }

        public override BitmapImage Image
        {
            get
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                // OnLoad reads the whole file into memory during loading, and IgnoreImageCache
                // stops WPF from handing back an older cached copy after the file is overwritten.
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.CreateOptions = BitmapCreateOptions.PreservePixelFormat | BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreImageCache;
                bmp.UriSource = new Uri(Path, UriKind.RelativeOrAbsolute);
                bmp.EndInit();
                return bmp;
            }
        }

        internal string Path
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
                PublishPathChangedNotification();
            }
        }
        private string _path;

        internal void PublishPathChangedNotification()
        {
            // Cached existence is cleared before the dimensions are read, so GetImageDimensions
            // checks the current file instead of reusing the old answer.
            _exists = null;
            PopulateImageDimensions();
            // Events are raised only after the caches are refilled, so handlers read the new
            // values.
            OnPropertyChanged("Exists");
            OnPropertyChanged("Path");
            OnPropertyChanged("PixelHeight");
            OnPropertyChanged("PixelWidth");
            OnPropertyChanged("Image");
            OnPropertyChanged("ThumbnailImage");
        }

        private Tuple<int, int> GetImageDimensions()
        {
            if (Exists)
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.CreateOptions = BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreImageCache;
                bmp.UriSource = new Uri(Path, UriKind.RelativeOrAbsolute);
                bmp.EndInit();
                // Reading the pixel size makes the bitmap decode the file.
                return Tuple.Create(bmp.PixelWidth, bmp.PixelHeight);
            }
            return null;
        }

        private int? _pixelWidth = null;
        private int? _pixelHeight = null;

        private void PopulateImageDimensions()
        {
            Tuple<int, int> dimensions = GetImageDimensions();
            // With no file, older dimensions are cleared, so width and height read -1.
            if (dimensions != null)
            {
                _pixelWidth = dimensions.Item1;
                _pixelHeight = dimensions.Item2;
            }
            else
            {
                _pixelWidth = null;
                _pixelHeight = null;
            }
        }

        public override int PixelWidth
        {
            get
            {
                // Dimensions load lazily on first read when the file exists; a missing file gives
                // -1 without any decoding.
                if (!_pixelWidth.HasValue && Exists)
                    PopulateImageDimensions();
                if (_pixelWidth.HasValue)
                    return _pixelWidth.Value;
                return -1;
            }
        }

        public override int PixelHeight
        {
            get
            {
                if (!_pixelHeight.HasValue && Exists)
                    PopulateImageDimensions();
                if (_pixelHeight.HasValue)
                    return _pixelHeight.Value;
                return -1;
            }
        }

        public override BitmapImage ThumbnailImage
        {
            get
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.CreateOptions = BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreImageCache;
                // The thumbnail is decoded 100 pixels wide, with its height scaled to keep the
                // aspect ratio.
                bmp.DecodePixelWidth = 100;
                bmp.UriSource = new Uri(Path, UriKind.RelativeOrAbsolute);
                bmp.EndInit();
                // Freezing makes the bitmap read-only, so it can be used from threads other than
                // the one that created it.
                bmp.Freeze();
                return bmp;
            }
        }
    }
}
