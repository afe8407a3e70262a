/*
 * Contract for album scanners: enumerate albums, replace an album's cover image, and publish
 * progress and completion events.
 */
using System;
using System.Collections.Generic;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.AlbumScanner
{
    public interface IAlbumScanner
    {
        IEnumerable<IAlbum> GetAlbums();

        void ReplaceCoverImage(IAlbum album, IImage image);

        event EventHandler<AlbumScannerReportProgressEventArgs> ReportProgress;

        event EventHandler<AlbumScannerCompletedEventArgs> Completed;
    }
}
