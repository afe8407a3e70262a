/*
 * Progress payload carrying the latest album, a running found count and an optional completion
 * percentage.
 */
using System;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.AlbumScanner
{
    public class AlbumScannerReportProgressEventArgs : EventArgs
    {
        public IAlbum Album { get; set; }

        public int FoundCount { get; set; }

        public double? PercentageComplete { get; set; }
    }
}
