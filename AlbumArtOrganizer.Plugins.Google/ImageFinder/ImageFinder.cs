/*
 * Exported as an image finder plugin, this class searches for album cover images over a dynamic
 * REST client in JSON mode and turns each returned result into an Image. It builds the query text
 * from the artist and album, then adds query parameters from the imported options. Options must be
 * filled by composition before GetSearchString or FindImages is called, since both enumerate it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using AlbumArtOrganizer.ImageFinder;
using AlbumArtOrganizer.Model;
using DynamicRest;
using AImageFinder = AlbumArtOrganizer.ImageFinder.ImageFinder;
using AlbumArtOrganizer.Plugins.Google.Model;

namespace AlbumArtOrganizer.Plugins.Google.ImageFinder
{
    [Export(typeof(IImageFinder))]
    public class ImageFinder : AImageFinder, IImageFinder, INotifyPropertyChanged
    {
        public const string OPTIONCONTRACTNAME = "ImageFinderGoogleOption";

        #region Properties

        /// <summary>
        /// The setter discards assignments, so the name stays fixed.
        /// </summary>
        public override string Name
        {
            get { return "Google"; }
            set { }
        }

        /// <summary>
        /// Searching is reported as always available; assignments are ignored.
        /// </summary>
        public override bool IsSearchAvailable
        {
            get { return true; }
            set { }
        }

        private IAlbum _currentAlbum, _previousAlbum;
        public override IAlbum CurrentAlbum
        {
            get { return _currentAlbum; }
            set
            {
                // Keeps the album being replaced before storing the new one.
                _previousAlbum = _currentAlbum;
                _currentAlbum = value;
                OnPropertyChanged("CurrentAlbum");
                OnPropertyChanged("IsSearchAvailable");
            }
        }


        /// <summary>
        /// Composition fills this with every IOption exported under the option contract name.
        /// </summary>
        [ImportMany(OPTIONCONTRACTNAME, typeof(IOption))]
        public override ObservableCollection<IOption> Options { get; set; }

        #endregion

        #region Methods

        public override string GetSearchString(string artistName, string albumTitle)
        {
            // The first format-string option wins, and its Value gets the artist as {0} and the
            // album as {1}. String.Format throws FormatException if that format refers to any
            // index above 1.
            OptionSearchFormatString optionSearchFormatString = Options.FirstOrDefault(option => option is OptionSearchFormatString) as OptionSearchFormatString;
            if (optionSearchFormatString != null)
            {
                return String.Format(optionSearchFormatString.Value, artistName, albumTitle);
            }

            // With artist Foo and album Bar, this gives "Foo" "Bar" cover, each name in its own
            // quotes.
            return String.Format("\"{0}\" \"{1}\" cover", artistName, albumTitle);
        }

        public override IImageFinderResults FindImages(string artistName, string albumTitle)
        {
            const int maxResultCount = 25;
            const int initialStart = 0;

            var searchString = GetSearchString(artistName, albumTitle);

            dynamic restClient = GetRestClient();
            dynamic searchOptions = GetSearchOptions(searchString, maxResultCount, initialStart, Options);
            dynamic searchResults = GetSearchResults(restClient, searchOptions);

            var images = new List<IImage>();
            // Uri throws on a malformed address, and Int32.Parse throws on non-numeric width or
            // height, so one bad result fails the whole search.
            foreach (dynamic searchResult in searchResults.responseData.results)
            {
                images.Add(new Image()
                {
                     ThumbnailLocation = new Uri(searchResult.tbUrl),
                     FullSizeLocation = new Uri(searchResult.unescapedUrl),
                     FullSizeWidth = Int32.Parse(searchResult.width),
                     FullSizeHeight = Int32.Parse(searchResult.height),
                });
            }

            // TotalResultsCount counts only the images in this response, not any server-side
            // total.
            return new ImageFinderResults()
                {
                     Images = images,
                     TotalResultsCount = images.Count,
                     Offset = initialStart,
                };
        }

        private dynamic GetRestClient()
        {
            // The name of the member called on the client, search in GetSearchResults, fills the
            // {operation} placeholder.
            return new RestClient("http://ajax.googleapis.com/ajax/services/{operation}/images?v=1.0", RestClientMode.Json);
        }

        private dynamic GetSearchOptions(string searchString, int resultCount, int offset, IEnumerable<IOption> options)
        {
            // Each dynamic member set on this object becomes a request parameter.
            dynamic searchOptions = new JsonObject();
            searchOptions.q = searchString;

            var optionImageSize = options.FirstOrDefault(option => option is OptionImageSize) as OptionImageSize;
            if (optionImageSize != null)
            {
                // The size parameter is sent only when a size option was imported; otherwise the
                // service default applies.
                searchOptions.imgsz = optionImageSize.GetSearchValue();
            }

            searchOptions.rsz = "large";
            searchOptions.start = 0;

            var optionSafeSearch = options.FirstOrDefault(option => option is OptionSafeSearch) as OptionSafeSearch;
            if (optionSafeSearch != null)
            {
                // The safe-search parameter is likewise added only when that option exists.
                searchOptions.safe = optionSafeSearch.GetSearchString();
            }

            return searchOptions;
        }

        private dynamic GetSearchResults(dynamic restClient, dynamic searchOptions)
        {
            return restClient.search(searchOptions);
        }

        #endregion
    }
}
