/*
 * Exposes an image size filter as an enumerated option, saved in user settings and exported under
 * the finder's option contract; ImageFinder reads it through GetSearchValue to build the size
 * filter parameter.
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
    public class OptionImageSize : OptionEnumeration
    {
        /// <summary>
        /// Member names double as the allowed values and the stored setting strings, matched
        /// exactly and case-sensitively in GetSearchValue.
        /// </summary>
        public enum Type { Small = 0, Medium = 1, Large = 2 };

        public override string Title
        {
            get { return "Image size"; }
        }

        public override string Description
        {
            get { return "Size filter for images returned."; }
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
                // Loaded from settings, whose default is "Large", while the cached value is null
                // or empty.
                if (string.IsNullOrEmpty(_value))
                {
                    _value = Settings.Default.OptionImageSize;
                }

                return _value;
            }

            // Each assignment writes through to the user settings and saves at once.
            set
            {
                _value = value;

                Settings.Default.OptionImageSize = value;
                Settings.Default.Save();                
            }
        }

        public string GetSearchValue()
        {
            // First throws InvalidOperationException when Value matches no member name, e.g. a
            // lowercase "large".
            Type option = Enum.GetValues(typeof(Type)).Cast<Type>().Where(item => item.ToString() == this.Value).First();
            return option.ToSearchString();
        }
    }    
}
