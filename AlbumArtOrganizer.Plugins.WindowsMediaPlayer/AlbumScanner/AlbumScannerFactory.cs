using System.Collections.Generic;
using AlbumArtOrganizer.AlbumScanner;
using System.ComponentModel.Composition;
using AlbumArtOrganizer.Model;
using System.Collections.ObjectModel;

namespace AlbumArtOrganizer.Plugins.WindowsMediaPlayer.AlbumScanner
{
    // The Composition Export attribute which marks this class a IAlbumScannerFactory implementation that
    // can be used by the host app when searching for implementations. Without this (or some
    // other similar shimming technique) the implementation will not be found.
    [Export(typeof(IAlbumScannerFactory))]
    public class AlbumScannerFactory : IAlbumScannerFactory
    {
        /// <summary>
        /// Contract name under which options for this scanner are imported into Options.
        /// </summary>
        public const string OPTIONCONTRACTNAME = "AlbumScannerWindowsMediaPlayerOption";

        // The Name of this factory, which will be displayed in the host user interface.
        public string Name
        {
            get
            {
                // Fixed display name; changing it changes what users see in the host.
                return "Windows Media Player";
            }
        }

        // The method that will be called when the user chooses to create an instance of 
        // this scanner.
        public IAlbumScanner CreateAlbumScanner(IEnumerable<IOption> options)
        {
            // Return a new instance of IAlbumScanner, which can scan and return albums.
            return new AlbumScanner();
        }

        //Set this property up to returned the imported IOption instances.
        [ImportMany(OPTIONCONTRACTNAME, typeof(IOption))]
        public ObservableCollection<IOption> Options { get; set; }
    }
}
