/*
 * Exposes a safe-search choice as an option exported through MEF and persisted in application
 * settings. Value loads the stored text lazily and saves on every set; GetSearchString matches
 * that text to an enum member name and converts it with the extension method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using AlbumArtOrganizer.Model;
using AlbumArtOrganizer.Plugins.Google.Properties;

namespace AlbumArtOrganizer.Plugins.Google.Model
{
    [Export("ImageFinderGoogleOption", typeof (IOption))]
    public class OptionSafeSearch : OptionEnumeration
    {
        public enum Type
        {
            Active,
            Moderate,
            Off
        }

        private string _value;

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
            // Yields the member names in declaration order: Active, Moderate, Off.
            get { return Enum.GetValues(typeof (Type)).Cast<Type>().Select(item => item.ToString()); }
        }

        public override string Value
        {
            get
            {
                // A null or empty cache reloads from settings on each read.
                if (string.IsNullOrEmpty(_value))
                    _value = Settings.Default.OptionSafeSearch;
                return _value;
            }
            set
            {
                _value = value;
                Settings.Default.OptionSafeSearch = _value;
                Settings.Default.Save();
            }
        }

        public string GetSearchString()
        {
            // The match is case-sensitive, so First throws if Value names no member, such as
            // "active".
            Type option = Enum.GetValues(typeof (Type)).Cast<Type>().Where(item => item.ToString() == Value).First();
            return option.ToSearchString();
        }
    }
}
