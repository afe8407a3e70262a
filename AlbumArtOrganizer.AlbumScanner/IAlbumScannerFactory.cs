/*
 * Named factory that exposes an observable option list and builds a scanner from a supplied set of
 * options.
 */
using System.Collections.Generic;
using AlbumArtOrganizer.Model;
using System.Collections.ObjectModel;

namespace AlbumArtOrganizer.AlbumScanner
{
    public interface IAlbumScannerFactory
    {
        string Name { get; }

        IAlbumScanner CreateAlbumScanner(IEnumerable<IOption> options);

        ObservableCollection<IOption> Options { get; }
    }
}
