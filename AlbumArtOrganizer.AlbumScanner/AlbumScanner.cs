/*
 * Base for album scanners: subclasses supply album enumeration and cover replacement, and call the
 * protected raise methods to notify progress and completion subscribers.
 */
using System;
using System.Collections.Generic;
using AlbumArtOrganizer.Model;

namespace AlbumArtOrganizer.AlbumScanner
{
    public abstract class AlbumScanner : IAlbumScanner
    {
        public event EventHandler<AlbumScannerReportProgressEventArgs> ReportProgress;

        public event EventHandler<AlbumScannerCompletedEventArgs> Completed;

        public ICollection<IOption> Options { get; set; }

        public abstract IEnumerable<IAlbum> GetAlbums();

        public abstract void ReplaceCoverImage(IAlbum album, IImage image);

        protected virtual void OnReportProgress(AlbumScannerReportProgressEventArgs e)
        {
            // Skips raising when nothing is subscribed, since invoking a null delegate would
            // throw.
            if (ReportProgress != null)
            {
                ReportProgress(this, e);
            }
        }

        protected virtual void OnCompleted(AlbumScannerCompletedEventArgs e)
        {
            if (Completed != null)
            {
                Completed(this, e);
            }
        }

        public AlbumScanner()
        {
            // Starts empty so callers can add options right after construction.
            Options = new List<IOption>();
        }
    }
}
