/*
 * A user-editable scan pattern, exported under the scanner option contract and kept in user
 * settings.
 */
using System.ComponentModel.Composition;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.Plugins.FileSystem.Model
{
    [Export("AlbumScannerFileSystemOption", typeof(IOption))]
    public class OptionRegularExpression : OptionString
    {
        public override string Title
        {
            get { return "Regular expression"; }
        }

        public override string Description
        {
            get { return ""; }
        }

        private string _value;

        public override string Value
        {
            get
            {
                // An empty field falls back to the saved setting, whose default is the same
                // pattern the scanner uses when none is given.
                if (string.IsNullOrEmpty(_value))
                    _value = Properties.Settings.Default.OptionRegularExpression;
                return _value;
            }
            set
            {
                _value = value;
                base.Value = value;
                // Each set saves the settings at once, so the pattern survives restarts.
                Properties.Settings.Default.OptionRegularExpression = value;
                Properties.Settings.Default.Save();
                OnPropertyChanged("Value");
            }
        }
    }
}
