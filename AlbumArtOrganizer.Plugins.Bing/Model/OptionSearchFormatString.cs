/*
 * Holds the user-editable pattern that ImageFinder.GetSearchString fills with the artist as {0}
 * and the album title as {1}. It is saved in user settings and exported under the finder's option
 * contract, and its default is the same pattern the finder uses when this option is absent.
 */
namespace AlbumArtOrganizer.Plugins.Bing.Model
{
    using AlbumArtOrganizer.Model;
    using AlbumArtOrganizer.Plugins.Bing.Properties;
    using System.ComponentModel.Composition;

    [Export("ImageFinderBingOption", typeof(IOption))]
    public class OptionSearchFormatString : OptionString
    {
        public override string Title
        {
            get { return "Search format string"; }
        }

        public override string Description
        {
            get { return "{0} is for artist name, {1} is for album title."; }
        }

        private string _value;
        public override string Value
        {
            get
            {
                // Read from settings while the cached value is null or empty.
                if (string.IsNullOrEmpty(_value))
                {
                    _value = Settings.Default.OptionSearchFormatString;
                }

                return _value;
            }

            set
            {
                // Saved on every assignment; a value with malformed braces makes string.Format
                // throw the next time a search string is built.
                _value = value;
                Settings.Default.OptionSearchFormatString = value;
                Settings.Default.Save();                
            }
        }
    }
}
