/*
 * Abstract base for an artist holding a name, its albums and a selection flag; only IsSelected
 * raises PropertyChanged, and only under that property's name.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace AlbumArtOrganizer.Model
{
    public abstract class Artist : IArtist, INotifyPropertyChanged
    {
        public Artist()
        {
            // Starting with an empty list keeps Albums non-null until a setter replaces it.
            Albums = new List<IAlbum>();
        }

        public virtual string Name { get; set; }
        public virtual ICollection<IAlbum> Albums { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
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
    }
}
