/*
 * Describes the results of an image search as a total count, an offset and the returned images.
 */
namespace AlbumArtOrganizer.ImageFinder
{
    using System.Collections.Generic;

    using Model;

    public interface IImageFinderResults
    {
        int TotalResultsCount { get; set; }
        int Offset { get; set; }
        IEnumerable<IImage> Images { get; set; }
    }
}
