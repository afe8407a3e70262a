/*
 * Contract for a cover image that reports changes through PropertyChanged, which Album forwards as
 * its own CoverImage change.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace AlbumArtOrganizer.Model
{
    public interface ICoverImage : INotifyPropertyChanged
    {
        bool Exists { get; }
        BitmapImage Image { get; }
        int PixelWidth { get; }
        int PixelHeight { get; }
        BitmapImage ThumbnailImage { get; }
    }
}
