/*
 * Abstract base for an album that raises PropertyChanged when its selection or expansion state
 * changes, and forwards any change event of its cover image as a change of CoverImage. Artist,
 * Title and ReleaseDate are plain virtual properties that raise no event here, and
 * ReleaseDateString is derived from ReleaseDate without an event of its own.
 */
using System;
using System.ComponentModel;
using AlbumArtOrganizer.Image;

namespace AlbumArtOrganizer.Model
{
    public abstract class Album : IAlbum, INotifyPropertyChanged
    {
        public virtual IArtist Artist { get; set; }
        public virtual string Title { get; set; }
        public virtual DateTime? ReleaseDate { get; set; }

        public string ReleaseDateString
        {
            // Formats as year-month-day, so a date of 9 March 2004 gives "2004-03-09"; a missing
            // date yields an empty string rather than null.
            get { return ReleaseDate != null ? ReleaseDate.Value.ToString("yyyy-MM-dd") : ""; }
        }

        private ICoverImage _coverImage;
        public virtual ICoverImage CoverImage
        {
            get { return _coverImage; }
            set
            {
                // Unsubscribing first keeps a replaced cover from still raising events on this
                // album.
                if (_coverImage != null)
                    _coverImage.PropertyChanged -= CoverImagePropertyChanged;
                _coverImage = value;
                // A cover change is reported as a change of CoverImage on the album, so views
                // bound to the album refresh. The handler moves from a replaced cover to the new
                // one, and a null cover gets none.
                if (_coverImage != null)
                    _coverImage.PropertyChanged += CoverImagePropertyChanged;
            }
        }

        private void CoverImagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("CoverImage");
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public so callers can announce any property name on the album; nothing happens when no
        /// handler is attached.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
