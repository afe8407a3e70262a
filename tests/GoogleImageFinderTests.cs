/*
 * Builds a Google finder directly, without composition. It checks that an empty option list gives
 * the quoted first and second arguments followed by "cover", and that a format option places the
 * first argument at {0} and the second at {1}.
 */
using System.Collections.ObjectModel;
using AlbumArtOrganizer.Model;
using Xunit;
using Google = AlbumArtOrganizer.Plugins.Google;

namespace AlbumArtOrganizer.Tests
{
    public class GoogleImageFinderTests
    {
        [Fact]
        public void SearchStringFollowsTheFormatOptionOrTheDefaultFormat()
        {
            var finder = new Google.ImageFinder.ImageFinder { Options = new ObservableCollection<IOption>() };
            Assert.Equal("\"Low\" \"Things We Lost\" cover", finder.GetSearchString("Low", "Things We Lost"));

            finder.Options.Add(new Google.Model.OptionSearchFormatString { Value = "{1} - {0}" });
            Assert.Equal("Things We Lost - Low", finder.GetSearchString("Low", "Things We Lost"));
        }
    }
}
