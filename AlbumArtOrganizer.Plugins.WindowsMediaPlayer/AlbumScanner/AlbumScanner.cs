/*
 * Reads every item in the Windows Media Player library through its COM interop and groups the
 * tracks into one album per album artist and title. Each album's cover points at the player's
 * local art cache file, named after the first track's tracking ID. Progress is raised once per
 * item, whether the item is skipped or added. The completed event carries the same Values
 * collection that is returned. ReplaceCoverImage downloads new art over that cache file and then
 * tells the cover to refresh its cached state.
 */
using System;
using System.Collections.Generic;
using AlbumArtOrganizer.AlbumScanner;
using AlbumArtOrganizer.Plugins.WindowsMediaPlayer.Model;
using System.ComponentModel.Composition;
using WMPLib;
using System.Net;
using System.IO;

namespace AlbumArtOrganizer.Plugins.WindowsMediaPlayer.AlbumScanner
{
    public class AlbumScanner : AlbumArtOrganizer.AlbumScanner.AlbumScanner, AlbumArtOrganizer.AlbumScanner.IAlbumScanner
    {
        public override IEnumerable<AlbumArtOrganizer.Model.IAlbum> GetAlbums()
        {
            WMPLib.WindowsMediaPlayer mediaPlayer = new WMPLib.WindowsMediaPlayer();
            IWMPMediaCollection collection = mediaPlayer.mediaCollection;
            // getAll returns the whole library as one playlist, so count and the indexer below
            // walk every stored item.
            IWMPPlaylist mediaCollectionSearch = collection.getAll();

            Dictionary<string, Artist> artists = new Dictionary<string, Artist>();
            Dictionary<string, Album> albums = new Dictionary<string, Album>();
            for (int i = 0; i < mediaCollectionSearch.count; i++)
            {
                // This is the fraction done before this item, from 0 up to but not including 1;
                // for example, item 5 of 20 gives 0.25.
                AlbumScannerReportProgressEventArgs progress = new AlbumScannerReportProgressEventArgs()
                {
                    PercentageComplete = (double)i / mediaCollectionSearch.count,
                };

                IWMPMedia mediaInCollection = mediaCollectionSearch[i];


                string albumTitle = mediaInCollection.getItemInfo("WM/AlbumTitle");

                // Items with no album title or no album artist cannot be grouped, so they only
                // report progress.
                if (string.IsNullOrEmpty(albumTitle))
                {
                    OnReportProgress(progress);
                    continue;
                }

                string artistName = mediaInCollection.getItemInfo("WM/AlbumArtist");
                if (string.IsNullOrEmpty(artistName))
                {
                    OnReportProgress(progress);
                    continue;
                }

                // The key joins artist and title, so "X" with "Y" gives "X - Y". Later tracks of
                // an album already seen are skipped, so the first track decides the release date
                // and the art path.
                string albumKey = string.Format("{0} - {1}", artistName, albumTitle); 

                if (albums.ContainsKey(albumKey))
                {
                    OnReportProgress(progress);
                    continue;
                }

                Artist artist;
                // Artists are shared across albums by exact name, so each distinct album artist
                // gets one Artist object.
                if (!artists.ContainsKey(artistName))
                {
                    artist = new Artist()
                    {
                        Name = artistName,
                    };
                    artists.Add(artistName, artist);
                }
                else
                {
                    artist = artists[artistName];
                }
                
                DateTime? releaseDateForAlbum = null;
                DateTime releaseDate;
                // A missing or unparsable ReleaseDate leaves the album's date null rather than
                // failing.
                if (DateTime.TryParse(mediaInCollection.getItemInfo("ReleaseDate"), out releaseDate))
                {
                    releaseDateForAlbum = releaseDate;
                }

                var localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                var artCacheId = mediaInCollection.getItemInfo("TrackingID");
                
                // Setting Path in the initializer below runs the cover's change notification,
                // which checks the file and reads its dimensions during the scan.
                string imagePath = string.Format("{0}\\Microsoft\\Media Player\\Art Cache\\LocalMLS\\{1}.jpg", localAppDataPath, artCacheId);
                Album album = new Album()
                {
                    Title = albumTitle,
                    Artist = artist,
                    ReleaseDate = releaseDateForAlbum,
                    CoverImage = new CoverImage()
                    {
                        Path = imagePath,
                    }
                };

                albums.Add(albumKey, album);

                progress.Album = album;
                progress.FoundCount = albums.Count;
                OnReportProgress(progress);
            }

            AlbumScannerCompletedEventArgs completed = new AlbumScannerCompletedEventArgs()
            {
                Albums = albums.Values
            };
            OnCompleted(completed);

            return albums.Values;
        }

        /// <summary>
        /// Only covers created by this scanner expose Path, so albums from other plug-ins are
        /// rejected. After the download, the notification clears the cached existence and size so
        /// the UI rereads the new file.
        /// </summary>
        public override void ReplaceCoverImage(AlbumArtOrganizer.Model.IAlbum album, AlbumArtOrganizer.Model.IImage image) 
        {
            if (album is Album)
            {
                // Cast to our CoverImage implementation, as we need to gain access to the underlying path.
                CoverImage albumArt = album.CoverImage as CoverImage;

                // Download the file directly into place over the existing file.
                using (WebClient webClient = new WebClient())
                {
                    webClient.DownloadFile(image.FullSizeLocation, albumArt.Path);
                }

                // Notify the rest of the UI of the change.
                albumArt.PublishPathChangedNotification();
            }
            else
            {
                throw new InvalidOperationException("Cannot call ReplaceCoverImage for FileSystem plug-in with an IAlbum implementation from another plug-in.");
            }
        }
    }
}
