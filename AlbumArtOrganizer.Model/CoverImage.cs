/*
 * Abstract base for a cover image whose existence, bitmaps and pixel size come entirely from
 * subclasses; it supplies only the change event, which subclasses raise through OnPropertyChanged.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace AlbumArtOrganizer.Model
{
    public abstract class CoverImage : ICoverImage, INotifyPropertyChanged
    {
        public abstract bool Exists { get; }
        public abstract BitmapImage Image { get; }
        public abstract int PixelWidth { get; }
        public abstract int PixelHeight { get; }
        public abstract BitmapImage ThumbnailImage { get; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
