/*
 * Abstract base for plugin options: subclasses supply name, title and description with setters,
 * and raise PropertyChanged through OnPropertyChanged, which does nothing when nobody listens.
 */
using System.ComponentModel;

namespace AlbumArtOrganizer.Model
{
    public abstract class Option : IOption, INotifyPropertyChanged
    {
        public abstract string PluginName { get; set; }
        public abstract string Title { get; set; }
        public abstract string Description { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
