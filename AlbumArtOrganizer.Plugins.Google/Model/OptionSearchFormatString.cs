/*
 * Holds the search query template as a string option, exported under the same MEF contract as the
 * size option. Its getter loads the user setting when the cache is null or empty. Its setter
 * updates the cache, the setting and saved storage together.
 */
using System.ComponentModel.Composition;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.Plugins.Google.Model
{
    [Export("ImageFinderGoogleOption", typeof(IOption))]
    public class OptionSearchFormatString : OptionString
    {
        private string _value;

        public override string Title { get { return "Search format string"; } }
        public override string Description { get { return "{0} is for artist name, {1} is for album title."; } }
        public override string Value
        {
            get
            {
                if (string.IsNullOrEmpty(_value))
                {
                    _value = Properties.Settings.Default.OptionSearchFormatString;
                }
                return _value;
            }
            set
            {
                _value = value;
                Properties.Settings.Default.OptionSearchFormatString = value;
                Properties.Settings.Default.Save();
            }
        }
    }
}
