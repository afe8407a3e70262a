/*
 * Exposes the safe search level as an enumerated option, saved in user settings and exported under
 * the finder's option contract; ImageFinder sends its GetSearchString result as the Adult
 * parameter.
 */
namespace AlbumArtOrganizer.Plugins.Bing.Model
{
    using AlbumArtOrganizer.Model;
    using AlbumArtOrganizer.Plugins.Bing.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;

    [Export("ImageFinderBingOption", typeof(IOption))]
    public class OptionSafeSearch : OptionEnumeration
    {
        /// <summary>
        /// Member names are also the allowed values and stored setting strings, compared
        /// case-sensitively below.
        /// </summary>
        public enum Type { Strict = 0, Moderate = 1, Off = 2 };

        public override string Title
        {
            get { return "Safe search"; }
        }

        public override string Description
        {
            get { return ""; }
        }

        public override IEnumerable<string> AllowedValues
        {
            get { return Enum.GetValues(typeof(Type)).Cast<Type>().Select(item => item.ToString()); }
        }

        private string _value;
        public override string Value
        {
            get
            {
                // Loaded from settings, whose default is "Moderate", while the cached value is
                // null or empty.
                if (string.IsNullOrEmpty(_value))
                {
                    _value = Settings.Default.OptionSafeSearch;
                }

                return _value;
            }

            // Writes through to user settings and saves on every assignment.
            set
            {
                _value = value;
                Settings.Default.OptionSafeSearch = _value;
                Settings.Default.Save();
            }
        }

        public string GetSearchString()
        {
            // First throws InvalidOperationException if the stored text names no member, e.g.
            // "Medium".
            Type option = Enum.GetValues(typeof(Type)).Cast<Type>().Where(item => item.ToString() == this.Value).First();
            return option.ToSearchString();
        }
    }
}
