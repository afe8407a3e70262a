/*
 * Maps each safe-search enum member to the lowercase string that GetSearchString returns.
 */
using AlbumArtOrganizer.Plugins.Google.Model;

namespace AlbumArtOrganizer.Plugins.Google.Model
{
    public static class OptionSafeSearchExtensions
    {
        public static string ToSearchString(this OptionSafeSearch.Type option)
        {
            switch (option)
            {
                case OptionSafeSearch.Type.Active:
                    return "active";
                case OptionSafeSearch.Type.Moderate:
                    return "moderate";
                case OptionSafeSearch.Type.Off:
                    return "off";
                // Reached only by values outside the three named members, such as an integer 5
                // cast to the enum.
                default:
                    throw new System.InvalidOperationException();
            }
        }
    }
}
