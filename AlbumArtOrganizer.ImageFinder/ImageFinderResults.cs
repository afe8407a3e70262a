/*
 * Gives image finders an abstract base for search results whose counts start at zero.
 */
namespace AlbumArtOrganizer.ImageFinder
{
    using System.Collections.Generic;

    using Model;

    public abstract class ImageFinderResults : IImageFinderResults
    {
        public ImageFinderResults()
        {
            // Starts with an empty list so Images can be enumerated before a finder assigns any
            // results.
            Images = new List<IImage>();
        }

        public int TotalResultsCount { get; set; }
        public int Offset { get; set; }
        public IEnumerable<IImage> Images { get; set; }
    }
}
