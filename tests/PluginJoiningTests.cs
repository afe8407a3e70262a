/*
 * Composes a fixed list of plug-in types into one container and checks that each exporter's
 * Options holds exactly its own option types. Options from another plug-in's contract must not
 * leak in. Other test classes reuse Compose to get composed finders.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using AlbumArtOrganizer.AlbumScanner;
using AlbumArtOrganizer.ImageFinder;
using Xunit;
using Bing = AlbumArtOrganizer.Plugins.Bing;
using FileSystem = AlbumArtOrganizer.Plugins.FileSystem;
using Google = AlbumArtOrganizer.Plugins.Google;

namespace AlbumArtOrganizer.Tests
{
    public class PluginJoiningTests
    {
        /// <summary>
        /// The exported types of the plug-ins that Mono can load; an AssemblyCatalog would reflect
        /// over the WPF-typed classes too.
        /// </summary>
        internal static CompositionContainer Compose()
        {
            // A fresh container per call gives each test its own exported instances.
            return new CompositionContainer(new TypeCatalog(
                typeof(FileSystem.AlbumScanner.AlbumScannerFactory),
                typeof(FileSystem.Model.OptionRootDirectory),
                typeof(FileSystem.Model.OptionRegularExpression),
                typeof(Bing.ImageFinder.ImageFinder),
                typeof(Bing.Model.OptionImageSize),
                typeof(Bing.Model.OptionSafeSearch),
                typeof(Bing.Model.OptionSearchFormatString),
                typeof(Google.ImageFinder.ImageFinder),
                typeof(Google.Model.OptionImageSize),
                typeof(Google.Model.OptionSafeSearch),
                typeof(Google.Model.OptionSearchFormatString)));
        }

        /// <summary>
        /// Sorting by type name makes the comparison independent of the order in which the
        /// container supplies the options.
        /// </summary>
        private static Type[] OptionTypes(System.Collections.Generic.IEnumerable<Model.IOption> options)
        {
            return options.Select(option => option.GetType()).OrderBy(type => type.Name).ToArray();
        }

        [Fact]
        public void ScannerFactoryGetsTheOptionsExportedUnderItsContract()
        {
            // Single fails if no scanner factory or more than one is exported.
            IAlbumScannerFactory factory = Compose().GetExportedValues<IAlbumScannerFactory>().Single();

            Assert.Equal("File system", factory.Name);
            // The expected types are listed in name order to match OptionTypes, so
            // RegularExpression comes before RootDirectory.
            Assert.Equal(new[] { typeof(FileSystem.Model.OptionRegularExpression), typeof(FileSystem.Model.OptionRootDirectory) },
                         OptionTypes(factory.Options));
        }

        [Fact]
        public void EachImageFinderGetsItsOwnThreeOptions()
        {
            // ToDictionary throws if two finders share a name, so this also checks that the names
            // are distinct.
            var finders = Compose().GetExportedValues<IImageFinder>().ToDictionary(finder => finder.Name);

            Assert.Equal(new[] { typeof(Bing.Model.OptionImageSize), typeof(Bing.Model.OptionSafeSearch), typeof(Bing.Model.OptionSearchFormatString) },
                         OptionTypes(finders["Bing"].Options));
            Assert.Equal(new[] { typeof(Google.Model.OptionImageSize), typeof(Google.Model.OptionSafeSearch), typeof(Google.Model.OptionSearchFormatString) },
                         OptionTypes(finders["Google"].Options));
        }
    }
}
