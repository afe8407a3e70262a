/*
 * Provides a size filter option, exported to MEF under the "ImageFinderGoogleOption" contract,
 * whose chosen value is persisted in user settings. Value reads the stored setting on demand and
 * writes each change back at once. GetSearchValue turns the stored enum name into a search size
 * word through ToSearchString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.Plugins.Google.Model
{
    [Export("ImageFinderGoogleOption", typeof(IOption))]
    public class OptionImageSize : OptionEnumeration
    {
        public enum Type
        {
            Small,
            Medium,
            Large,
            Huge
        }
        
        private string _value;

        public override string Title { get { return "Image size"; } }
        public override string Description { get { return "Size filter for images returned."; } }
        public override IEnumerable<string> AllowedValues
        {
            get
            {
                // Yields the enum names in declaration order: Small, Medium, Large, Huge.
                return Enum.GetValues(typeof(Type)).Cast<Type>().Select(item => item.ToString());
            }
        }
        public override string Value
        {
            get
            {
                // A null or empty cache re-reads settings, so an empty stored value is fetched
                // again on every get.
                if (String.IsNullOrEmpty(_value))
                {
                    _value = Properties.Settings.Default.OptionImageSize;
                }
                return _value;
            }
            set
            {
                _value = value;
                Properties.Settings.Default.OptionImageSize = value;
                // Every assignment is persisted right away, not batched.
                Properties.Settings.Default.Save();
            }
        }

        public string GetSearchValue()
        {
            // The match is case-sensitive, and a Value that names no member makes First throw. For
            // example, "Large" maps to Type.Large and then to "xxlarge".
            var type = Enum.GetValues(typeof(Type)).Cast<Type>().Where(item => item.ToString() == Value).First();
            return type.ToSearchString();
        }
    }

    public static class OptionImageSizeExtensions
    {
        public static string ToSearchString(this OptionImageSize.Type option)
        {
            switch (option)
            {
                case OptionImageSize.Type.Small:
                    return "icon";
                case OptionImageSize.Type.Medium:
                    return "medium";
                case OptionImageSize.Type.Large:
                    return "xxlarge";
                case OptionImageSize.Type.Huge:
                    return "huge";
                default:
                    // Reached only by an enum value outside the four defined members, such as a
                    // cast integer.
                    throw new InvalidOperationException();
            }
        }
    }
}
