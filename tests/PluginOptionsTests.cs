/*
 * Checks how each plug-in's option values map to the search terms sent to its service. It also
 * checks that a value naming no member throws, and that a new option with no value falls back to
 * the last saved value.
 */
using System;
using Xunit;
using Bing = AlbumArtOrganizer.Plugins.Bing.Model;
using Google = AlbumArtOrganizer.Plugins.Google.Model;

// Every set of an option's value saves the plug-in's user settings, which one file holds.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlbumArtOrganizer.Tests
{
    public class PluginOptionsTests
    {
        [Theory]
        [InlineData("Small", "Small")]
        [InlineData("Large", "Large")]
        public void BingImageSizeMapsToTheSizeFilter(string value, string term)
        {
            Assert.Equal(term, new Bing.OptionImageSize { Value = value }.GetSearchValue());
        }

        [Theory]
        [InlineData("Strict", "Strict")]
        [InlineData("Off", "Off")]
        public void BingSafeSearchMapsToTheAdultParameter(string value, string term)
        {
            Assert.Equal(term, new Bing.OptionSafeSearch { Value = value }.GetSearchString());
        }

        [Theory]
        [InlineData("Small", "icon")]
        [InlineData("Medium", "medium")]
        [InlineData("Large", "xxlarge")]
        [InlineData("Huge", "huge")]
        public void GoogleImageSizeMapsToTheImgszTerm(string value, string term)
        {
            Assert.Equal(term, new Google.OptionImageSize { Value = value }.GetSearchValue());
        }

        [Theory]
        [InlineData("Active", "active")]
        [InlineData("Off", "off")]
        public void GoogleSafeSearchMapsToTheSafeTerm(string value, string term)
        {
            Assert.Equal(term, new Google.OptionSafeSearch { Value = value }.GetSearchString());
        }

        [Fact]
        public void StoredValueThatNamesNoMemberThrows()
        {
            // These cases expect the match to be exact: "large" throws where "Large" succeeds, and
            // "Strict" is a Bing value that Google's safe-search option rejects.
            Assert.Throws<InvalidOperationException>(() => new Bing.OptionImageSize { Value = "large" }.GetSearchValue());
            Assert.Throws<InvalidOperationException>(() => new Google.OptionSafeSearch { Value = "Strict" }.GetSearchString());
        }

        [Fact]
        public void OptionWithNoValueFallsBackToTheValueLastSaved()
        {
            // The instance is discarded; only the save performed by the Value setter matters here.
            new Bing.OptionSearchFormatString { Value = "{1} by {0}" };

            // A new option never given a value reads the setting saved by the line above.
            Assert.Equal("{1} by {0}", new Bing.OptionSearchFormatString().Value);
        }
    }
}
