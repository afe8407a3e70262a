/*
 * Option whose value is a directory path, also exposed as a DirectoryInfo.
 */
using System.IO;

namespace AlbumArtOrganizer.Model
{
    public class OptionDirectory : Option, IOption
    {
        public override string PluginName { get; set; }
        public override string Title { get; set; }
        public override string Description { get; set; }

        private string _value;
        public virtual string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
                // Directory is computed from Value, so its bindings must be told to refresh too.
                OnPropertyChanged("Directory");
            }
        }

        public virtual DirectoryInfo Directory
        {
            // A new DirectoryInfo is built on each read; a null Value makes the constructor throw.
            get { return new DirectoryInfo(Value); }
        }
    }
}
