/*
 * Exposes the file-system scanner to composition: it is exported as a scanner factory, gathers
 * every option exported under its contract name, and builds scanners that each get their own list
 * copy of the options handed in.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using AlbumArtOrganizer.AlbumScanner;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.Plugins.FileSystem.AlbumScanner
{
    [Export(typeof(IAlbumScannerFactory))]
    public class AlbumScannerFactory : IAlbumScannerFactory
    {
        public const string OPTIONCONTRACTNAME = "AlbumScannerFileSystemOption";

        public string Name
        {
            get { return "File system"; }
        }

        public IAlbumScanner CreateAlbumScanner(IEnumerable<IOption> options)
        {
            return new AlbumScanner {Options = options.ToList()};
        }

        [ImportMany(OPTIONCONTRACTNAME, typeof(IOption))]
        public ObservableCollection<IOption> Options
        {
            get;
            set;
        }
    }
}
