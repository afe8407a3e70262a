/*
 * Finds albums on disk by walking the leaf folders under a root directory and matching each
 * folder's path, relative to that root, against a regular expression with artist, releasedate and
 * album groups. The root and the pattern come from the scanner's options, with fallbacks. Each
 * match becomes an album with an artist shared by name and a cover at a fixed file name in its
 * folder. Each album raises a progress event, and one completion event follows; ReplaceCoverImage
 * later downloads a new image over that cover file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using AlbumArtOrganizer.AlbumScanner;
using AlbumArtOrganizer.Model;
using AlbumArtOrganizer.Plugins.FileSystem.Model;

namespace AlbumArtOrganizer.Plugins.FileSystem.AlbumScanner
{
    public class AlbumScanner : AlbumArtOrganizer.AlbumScanner.AlbumScanner
    {
        private ICollection<IAlbum> _foundAlbums;

        public AlbumScanner()
        {
            _foundAlbums = new List<IAlbum>();
        }

        public override IEnumerable<IAlbum> GetAlbums()
        {
            _foundAlbums = new List<IAlbum>();
            // Only the first root-directory option counts; with none, or no directory on it, the
            // folders below are tried in order and the first that exists is used.
            OptionRootDirectory directoryOption = Options.FirstOrDefault(option => option is OptionRootDirectory) as OptionRootDirectory;
            DirectoryInfo defaultScanDirectory = null;
            if (directoryOption != null)
                defaultScanDirectory = directoryOption.Directory;

            if (defaultScanDirectory == null)
            {
                List<string> locations = new List<string>
                                             {
                                                 Environment.GetFolderPath(Environment.SpecialFolder.MyMusic),
                                                 Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                                 Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                                             };

                foreach (string fullname in locations)
                {
                    if (Directory.Exists(fullname))
                    {
                        defaultScanDirectory = new DirectoryInfo(fullname);
                        break;
                    }
                }
            }

            OptionRegularExpression expressionOption = Options.FirstOrDefault(option => option is OptionRegularExpression) as OptionRegularExpression;
            string expressionString = string.Empty;
            if (expressionOption != null)
                expressionString = expressionOption.Value;

            // A missing or empty pattern falls back to the built-in one, so a scan can run before
            // the option is ever set.
            if (string.IsNullOrEmpty(expressionString))
                expressionString = @"[A-Za-z0-9#]\\(?<artist>.*)\\(?<releasedate>.*) - (?<album>.*)";

            // Only leaf folders at any depth are matched, those with no subfolders; the root
            // itself is never matched.
            IEnumerable<DirectoryInfo> directories = defaultScanDirectory.EnumerateDirectories("*", SearchOption.AllDirectories).Where(dir => !dir.EnumerateDirectories().Any());
            var newArtists = new List<IArtist>();
            foreach (DirectoryInfo directory in directories)
            {
                // Strips the root and the separator after it: root C:\Music and folder
                // C:\Music\B\Beatles\1969 - Abbey Road give B\Beatles\1969 - Abbey Road, which the
                // default pattern splits into artist Beatles, release date 1969 and album Abbey
                // Road.
                string relativePath = directory.FullName.Remove(0, defaultScanDirectory.FullName.Length + 1);

                Regex expression = new Regex(expressionString);
                var match = expression.Match(relativePath);

                string artistName = match.Groups["artist"].Value;

                DateTime? releaseDate = null;
                // An empty or unparseable date group makes Parse throw, which leaves the release
                // date null instead of dropping the album.
                try
                {
                    releaseDate = DateTime.Parse(match.Groups["releasedate"].Value);
                }
                catch (Exception)
                {
                    // Can't parse that date
                }

                string albumTitle = match.Groups["album"].Value;

                // The cover path is set whether or not the file exists; setting it makes the cover
                // check the file and read its size at once.
                var coverImage = new Model.CoverImage { Path = Path.Combine(directory.FullName, "Cover Front.jpg") };

                // A folder the pattern does not match leaves every group empty and is skipped.
                if (!string.IsNullOrEmpty(artistName) || !string.IsNullOrEmpty(albumTitle))
                {
                    IArtist artist = null;

                    // Artists are matched by exact, case-sensitive name within this call only, so
                    // the albums of one artist share a single artist object.
                    if (!newArtists.Any(a => a.Name == artistName))
                    {
                        artist = new Model.Artist { Name = artistName };
                        newArtists.Add(artist);
                    }
                    else
                    {
                        artist = newArtists.Find(a => a.Name == artistName);
                    }
                        
                    var album = new Model.Album
                                    {
                                        Title = albumTitle,
                                        ReleaseDate = releaseDate,
                                        Artist = artist,
                                        CoverImage = coverImage
                                    };
                    artist.Albums.Add(album);

                    // Found albums start afresh on each call, so a rescan counts from zero.
                    _foundAlbums.Add(album);

                    // The count is the running total, so the third album found reports 3.
                    var eventArgs = new AlbumScannerReportProgressEventArgs
                                        {
                                            Album = album,
                                            FoundCount = _foundAlbums.Count
                                        };
                    OnReportProgress(eventArgs);
                }
            }

            var completedEventArgs = new AlbumScannerCompletedEventArgs { Albums = _foundAlbums };
            OnCompleted(completedEventArgs);

            return _foundAlbums;
        }

        /// <summary>
        /// Downloads the image's full-size file over this album's cover file, then clears the
        /// cover's cached state so listeners reload it. Albums of other types are rejected. If the
        /// download throws, no notification is sent.
        /// </summary>
        public override void ReplaceCoverImage(IAlbum album, IImage image)
        {
            if (album is Model.Album)
            {
                var coverImage = album.CoverImage as Model.CoverImage;
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(image.FullSizeLocation, coverImage.Path);
                }
                coverImage.PublishPathChangedNotification();
            }
            else
            {
                throw new InvalidOperationException("Cannot call ReplaceCoverImage for FileSystem plug-in with an IAlbum implementation from another plug-in.");
            }
        }
    }
}
