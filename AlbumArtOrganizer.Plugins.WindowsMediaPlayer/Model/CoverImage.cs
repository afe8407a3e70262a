/*
 * Backs an album cover with an image file path, caching whether the file exists and its pixel size
 * until the path changes. Path changes, from the setter or a direct call to
 * PublishPathChangedNotification, reset the existence cache, reread the dimensions and raise
 * property-change events so bound views reload. Image and ThumbnailImage build a fresh bitmap on
 * every read.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Media.Imaging;
using System.Windows;

namespace AlbumArtOrganizer.Plugins.WindowsMediaPlayer.Model
{
    public class CoverImage : AlbumArtOrganizer.Model.CoverImage, AlbumArtOrganizer.Model.ICoverImage
    {
        /// <summary>
        /// Null means not yet checked; once set, Exists returns the stored answer until a path
        /// change clears it.
        /// </summary>
        private bool? _exists = null;
        private string _path;
        internal string Path 
        {
            get { return _path; }
            set 
            { 
                _path = value; 
                PublishPathChangedNotification(); 
            } 
        }

        public override bool Exists	
	    {
		    get 
	        {
                if (!_exists.HasValue)
                {
                    // A null or empty path counts as missing without touching the disk.
                    if(string.IsNullOrEmpty(Path))
                    {
                        _exists = false;
                    }
                    else
                    {
                        _exists = System.IO.File.Exists(Path);
                    }
                }

                return _exists.Value;
	        }
	    }

        public override BitmapImage Image 
	    {
		    get 
	        { 
		        //load the image
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad; // so iss not locked on disk
                // Unlike the thumbnail, PreservePixelFormat keeps the file's own pixel format for
                // the full-size image.
                image.CreateOptions = BitmapCreateOptions.PreservePixelFormat | BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreImageCache; 
                image.UriSource = new Uri(Path, UriKind.RelativeOrAbsolute);
                image.EndInit();

                return image; 
	        }
        }

        /// <summary>
        /// Null until read from the file; it stays null when the file is missing.
        /// </summary>
        private int? _pixelWidth = null;
        public override int PixelWidth	
        {
            get
            {
                if(!_pixelWidth.HasValue && Exists)
                {
                    PopulateImageDimensions();
                }

                if(_pixelWidth.HasValue)
                {
                    return _pixelWidth.Value;
                }
                else
                {
                    // -1 means no size is known, as when the file is missing.
                    return -1;
                }
            }
        }

        private int? _pixelHeight = null;
        public override int PixelHeight	
        {
            get
            {
                if(!_pixelHeight.HasValue && Exists)
                {
                    PopulateImageDimensions();
                }

                if(_pixelHeight.HasValue)
                {
                    return _pixelHeight.Value;
                }
                else
                {
                    return -1;
                }
            }
        }

        public override BitmapImage ThumbnailImage	
	    {
		    get 
	        { 
		        //load the image
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad; // so iss not locked on disk
                image.CreateOptions = BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreImageCache; 
                // Decoding only to 100 pixels wide keeps thumbnails small, and leaving the height
                // unset keeps the aspect ratio.
                image.DecodePixelWidth = 100;
                image.UriSource = new Uri(Path, UriKind.RelativeOrAbsolute);
                image.EndInit();
                // Freezing makes the thumbnail read-only so it can be used from threads other than
                // the one that made it.
                image.Freeze();

                return image; 
	        }
        }

        internal void PublishPathChangedNotification()
        {
            // Clearing the cache first makes PopulateImageDimensions check the new file rather
            // than reuse the old answer.
            _exists = null;
            // If the new file is missing, the old width and height are cleared.
            PopulateImageDimensions();
            // Image and ThumbnailImage are announced too because their getters build new bitmaps
            // from the new path.
            OnPropertyChanged("Exists");
            OnPropertyChanged("Path");
            OnPropertyChanged("PixelHeight");
            OnPropertyChanged("PixelWidth");
            OnPropertyChanged("Image");
            OnPropertyChanged("ThumbnailImage");
        }

        private Tuple<int, int> GetImageDimensions()
        {
            // Returns null when the file is missing, so callers can tell that apart from a real
            // size.
            Tuple<int, int> toReturn = null;

            if(Exists)
            {
                //load the image
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad; // so iss not locked on disk
                // image size can be interesting info.  Set DelayCreation so we get the real
                // native sizes, rather than picking up, say, a thumbnail embedded in the image.
                image.CreateOptions = BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreImageCache; 
                image.UriSource = new Uri(Path, UriKind.RelativeOrAbsolute);
                image.EndInit();
                toReturn = Tuple.Create(image.PixelWidth, image.PixelHeight);
            }

            return toReturn;
        }

        private void PopulateImageDimensions()
        {
            Tuple<int, int> result = GetImageDimensions();
            if (result != null)
            {
                _pixelWidth = result.Item1;
                _pixelHeight = result.Item2;
            }
            else
            {
                _pixelWidth = null;
                _pixelHeight = null;
            }
        }
    }
}
