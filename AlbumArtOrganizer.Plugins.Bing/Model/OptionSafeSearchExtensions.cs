/*
 * Maps each safe search member to the text sent as the Adult parameter. Any other value, such as a
 * cast integer 3, throws InvalidOperationException.
 */
namespace AlbumArtOrganizer.Plugins.Bing.Model
{
    using System;

    public static class OptionSafeSearchExtensions
    {
        public static string ToSearchString(this OptionSafeSearch.Type option)
        {
            switch (option)
            {
                case OptionSafeSearch.Type.Strict: return "Strict";
                case OptionSafeSearch.Type.Moderate: return "Moderate";
                case OptionSafeSearch.Type.Off: return "Off";
                default: throw new InvalidOperationException();
            }
        }
    }
}
