/*
 * The directory the scanner walks, exported under the scanner option contract and kept in user
 * settings, whose default is empty.
 */
using System.ComponentModel.Composition;
using System.IO;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.Plugins.FileSystem.Model
{
    [Export("AlbumScannerFileSystemOption", typeof(IOption))]
    public class OptionRootDirectory : OptionDirectory
    {
        public override string Title
        {
            get { return "Root directory to scan"; }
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
            		// An empty field reloads the saved setting, so a value set in an earlier
            		// session is used.
            		if (string.IsNullOrEmpty(_value))
                		_value = Properties.Settings.Default.OptionRootDirectory;
                	return _value;
                }
            set
                {
                	_value = value;
	                Properties.Settings.Default.OptionRootDirectory = value;
	            	Properties.Settings.Default.Save();
	            	OnPropertyChanged("Value");
	            	// Listeners of Directory are told of the change as well as listeners of Value.
	            	OnPropertyChanged("Directory");
                }
        }
    }
}
