/*
 * Carries the albums a scanner found when it raises its completion event.
 */
using System;
using System.Collections.Generic;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.AlbumScanner
{
    public class AlbumScannerCompletedEventArgs : EventArgs
    {
        public IEnumerable<IAlbum> Albums { get; set; }
    }
}
