/*
 * Maps each image size member to the text sent in the size filter parameter. Any other value, such
 * as a cast integer 3, throws InvalidOperationException.
 */
namespace AlbumArtOrganizer.Plugins.Bing.Model
{
    using System;

    public static class OptionImageSizeExtensions
    {
        public static string ToSearchString(this OptionImageSize.Type option)
        {
            switch (option)
            {
                case OptionImageSize.Type.Small: return "Small";
                case OptionImageSize.Type.Medium: return "Medium";
                case OptionImageSize.Type.Large: return "Large";
                default: throw new InvalidOperationException();
            }
        }
    }
}
