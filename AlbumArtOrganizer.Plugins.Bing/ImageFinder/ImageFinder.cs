/*
 * Searches a web image search service for album cover art one page at a time, and exports itself
 * through MEF as an image finder. FindImages gets a query from GetSearchString, builds the request
 * URL from the imported options in GetRequestUri, loads the XML response through ReadXml, and maps
 * each result element to an Image. Results are cached per search string, so each further call for
 * the same album fetches the next page. IsSearchAvailable compares the cached count with the
 * reported total to tell whether more pages remain.
 */
namespace AlbumArtOrganizer.Plugins.Bing.ImageFinder
{
    using AlbumArtOrganizer.ImageFinder;
    using AlbumArtOrganizer.Model;
    using AlbumArtOrganizer.Plugins.Bing.Model;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;

    [Export(typeof(AlbumArtOrganizer.ImageFinder.IImageFinder))]
    public class ImageFinder : AlbumArtOrganizer.ImageFinder.ImageFinder
    {
        /// <summary>
        /// Contract name used by the ImportMany on Options; the option classes export under the
        /// same literal string, so changing one without the others leaves Options without them.
        /// </summary>
        public const string OPTIONCONTRACTNAME = "ImageFinderBingOption";

        /// <summary>
        /// Sent as the AppId query parameter on every request URL.
        /// </summary>
        private string AppId = "YOUR_BING_APP_ID";

        /// <summary>
        /// Keyed by the formatted search string, not by album, so changing the search format option
        /// produces new keys and restarts paging at offset 0; entries are only added or extended,
        /// never removed.
        /// </summary>
        private Dictionary<string, ImageFinderResults> searchCache;

        public ImageFinder()
        {
            searchCache = new Dictionary<string, ImageFinderResults>();
        }

        /// <summary>
        /// The setter ignores assigned values, so the name stays fixed.
        /// </summary>
        public override string Name { get { return "Bing"; } set { } }

        /// <summary>
        /// False with no album; true when the album's search string has no cache entry yet;
        /// otherwise true only while fewer images are cached than the reported total, e.g. 50 of 60
        /// gives true and 60 of 60 gives false; the setter discards values.
        /// </summary>
        public override bool IsSearchAvailable
        {
            get
            {
                if (CurrentAlbum == null) return false;

                string searchString = GetSearchString(CurrentAlbum.Artist.Name, CurrentAlbum.Title);

                if (!searchCache.ContainsKey(searchString))
                {
                    return true;
                }
                else if (searchCache[searchString].Images.Count() >= searchCache[searchString].TotalResultsCount)
                {
                    return false;
                }

                return true;
            }
            set { }
        }

        private IAlbum _currentAlbum;
        private IAlbum _previousAlbum;
        public override IAlbum CurrentAlbum
        {
            get { return _currentAlbum; }
            // Also raises a change for IsSearchAvailable, because that property is computed from
            // the current album and bindings would otherwise keep a stale value.
            set
            {
                _previousAlbum = _currentAlbum;
                _currentAlbum = value;
                OnPropertyChanged("CurrentAlbum");
                OnPropertyChanged("IsSearchAvailable");
            }
        }

        /// <summary>
        /// MEF fills this with every export under the option contract name; each lookup below takes
        /// the first option of its type and falls back when none is present.
        /// </summary>
        [ImportMany(OPTIONCONTRACTNAME, typeof(IOption))]
        public override ObservableCollection<IOption> Options { get; set; }

        public override string GetSearchString(string artistName, string albumTitle)
        {
            // For artist "Air" and title "Moon Safari" the default pattern gives "Air" and "Moon
            // Safari" each in quotes followed by cover; a stored format string with malformed
            // braces makes string.Format throw FormatException.
            var searchFormatStringOption = Options.FirstOrDefault(option => option is OptionSearchFormatString) as OptionSearchFormatString;
            if (searchFormatStringOption != null)
            {
                return string.Format(searchFormatStringOption.Value, artistName, albumTitle);
            }

            return string.Format("\"{0}\" \"{1}\" cover", artistName, albumTitle);
        }

        public override IImageFinderResults FindImages(string artistName, string albumTitle)
        {
            string searchString = GetSearchString(artistName, albumTitle);
            // Fixed page size requested on each call.
            int resultCount = 25;
            int offset = 0;

            // if we have some previous results, calculate the offset
            ImageFinderResults cachedResults;
            if (searchCache.ContainsKey(searchString))
            {
                cachedResults = searchCache[searchString];
                // The next page starts after the images already cached: after two calls of 25
                // results each, the third request asks from offset 50.
                offset = cachedResults.Images.Count();
            }

            // build request
            var requestURI = this.GetRequestUri(searchString, resultCount, offset);
            var tuple = ReadXml(requestURI);
            XDocument xDoc = tuple.Item1;
            XmlNamespaceManager nsmgr = tuple.Item2;
            // The response elements live in this namespace, and XPath needs the prefix mapped to
            // match them.
            nsmgr.AddNamespace("mms", "http://schemas.microsoft.com/LiveSearch/2008/04/XML/multimedia");

            XElement root = xDoc.Root;
            // If the response has no mms:Image element this returns null and the next line throws
            // NullReferenceException.
            XElement imageElem = root.XPathSelectElement("mms:Image", nsmgr);
            IEnumerable<XElement> imageResults = imageElem.XPathSelectElements("./mms:Results/mms:ImageResult", nsmgr);

            // Total and Offset are parsed here, but Images is a deferred Select, so each result's
            // Uri and int parsing runs only when a caller or the cache count enumerates the
            // sequence.
            ImageFinderResults bingResults = new ImageFinderResults()
            {
                TotalResultsCount = int.Parse(imageElem.XPathSelectElement("./mms:Total", nsmgr).Value),
                Offset = int.Parse(imageElem.XPathSelectElement("./mms:Offset", nsmgr).Value),
                Images = imageResults.Select(xElem =>
                             new Image()
                             {
                                ThumbnailLocation = new Uri(xElem.XPathSelectElement("./mms:Thumbnail/mms:Url", nsmgr).Value),
                                FullSizeLocation = new Uri(xElem.XPathSelectElement("./mms:MediaUrl", nsmgr).Value),
                                FullSizeWidth = int.Parse(xElem.XPathSelectElement("./mms:Width", nsmgr).Value),
                                FullSizeHeight = int.Parse(xElem.XPathSelectElement("./mms:Height", nsmgr).Value)
                             }
                         )
            };

            // Total and offset take the latest page's values while images are appended, so the
            // cached count grows toward the total that IsSearchAvailable checks.
            if (searchCache.ContainsKey(searchString))
            {
                cachedResults = searchCache[searchString];
                cachedResults.TotalResultsCount = bingResults.TotalResultsCount;
                cachedResults.Offset = bingResults.Offset;
                cachedResults.Images = cachedResults.Images.Concat(bingResults.Images);
            }
            else
            {
                searchCache[searchString] = new ImageFinderResults()
                {
                    TotalResultsCount = bingResults.TotalResultsCount,
                    Offset = bingResults.Offset,
                    Images = bingResults.Images
                };
            }

            // The cache holds its own copy of the first page, so the next page's concatenation
            // leaves the page returned here unchanged.
            return bingResults;
        }

        /// <summary>
        /// Size and safe search parameters are appended only when the matching option was imported.
        /// </summary>
        private string GetRequestUri(string searchString, int resultCount, int offset)
        {
            string imageFiltersParam = string.Empty;
            var imageSizeOption = Options.FirstOrDefault(option => option is OptionImageSize) as OptionImageSize;
            if (imageSizeOption != null)
            {
                imageFiltersParam = "&Image.Filters=Size:" + imageSizeOption.GetSearchValue();
            }

            string safeSearchParam = string.Empty;
            var safeSearchOption = Options.FirstOrDefault(option => option is OptionSafeSearch) as OptionSafeSearch;
            if (safeSearchOption != null)
            {
                safeSearchParam = "&Adult=" + safeSearchOption.GetSearchString();
            }

            var uriBuilder = new UriBuilder(
               string.Format("http://api.search.live.net/xml.aspx?AppId={0}&Sources=Image&Version=2.0&Market=en-us", AppId));
            // UriBuilder.Query returns the query with a leading '?' and its setter adds one, so
            // each step strips it first to avoid a doubled "??". The search string is escaped by
            // hand for characters that would split or change query parameters. '%' is replaced
            // first so the '%' added by later replacements is not escaped again; e.g. "Simon &
            // Garfunkel" becomes "Simon %26 Garfunkel".
            uriBuilder.Query = uriBuilder.Query.Substring(1) + "&Query=" + searchString.Replace("%", "%25").Replace("+", "%2B").Replace("&", "%26").Replace("?", "%3F").Replace("=", "%3D");
            uriBuilder.Query = uriBuilder.Query.Substring(1) + safeSearchParam;
            uriBuilder.Query = uriBuilder.Query.Substring(1) + "&Image.Count=" + resultCount;
            uriBuilder.Query = uriBuilder.Query.Substring(1) + "&Image.Offset=" + offset;
            uriBuilder.Query = uriBuilder.Query.Substring(1) + imageFiltersParam;

            return uriBuilder.Uri.AbsoluteUri;
        }

        /// <returns>Item1: xDocument, Item2: nsmgr</returns>
        private Tuple<XDocument, XmlNamespaceManager> ReadXml(string requestURI)
        {
            // The document is fully loaded before the using block disposes the reader, and the
            // namespace manager is built on that reader's name table; both are used after
            // disposal.
            using (XmlReader xmlReader = GetXmlReader(requestURI))
            {
                XDocument xDoc = GetXDocument(xmlReader);
                XmlNamespaceManager nsmgr = GetNamespaceManager(xmlReader);

                return Tuple.Create(xDoc, nsmgr);
            }
        }

        private XmlReader GetXmlReader(string requestURI)
        {
            // XmlReader.Create with a URI string fetches the response over the network, so
            // connection failures surface here as exceptions.
            return XmlReader.Create(requestURI);
        }

        private XmlNamespaceManager GetNamespaceManager(XmlReader xmlReader)
        {
            return new XmlNamespaceManager(xmlReader.NameTable);
        }

        private XDocument GetXDocument(XmlReader xmlReader)
        {
            return XDocument.Load(xmlReader);
        }
    }
}
