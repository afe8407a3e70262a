namespace AlbumArtOrganizer.ImageFinder
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    using Model;

    /// <summary>
    /// Describes a source of images where a compatible ammount of information also has been provided to search
    /// by.
    /// </summary>
    public interface IImageFinder : INotifyPropertyChanged
    {
        /// <summary>
        /// Name of the image finder.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Does the image finder provide a search interface for free-form searching?
        /// </summary>
        bool IsSearchAvailable { get; set; }

        /// <summary>
        /// Album that images are being searched for
        /// </summary>
        IAlbum CurrentAlbum { get; set; }

        /// <summary>
        /// List of options for searching this image finder
        /// </summary>
        ObservableCollection<IOption> Options { get; set; }

        /// <summary>
        /// Gets the string that would be used to search this media source, for
        /// use in describing what will be searched despite whether searching for
        /// an album or using a free-form search.
        /// </summary>
        /// <param name="artistName">Name of the artist to be searched for</param>
        /// <param name="albumTitle">Title of the album to be searched for</param>
        /// <returns>A string that can be used to describe what is being searched for</returns>
        /// <example>
        /// <para>For searching Google interfaces on Bing Xml, when searching for "Goblin Cock:Spare Thunder Crack" this function
        /// would return "goblin cock"~125_1_0_0 (title weight) + "spare thunder crack"~125_0_1_0 (artist weight)</para>
        /// <para>For searching Google interfaces on Flickr, when searching for "Goblin Cock:Spare Thunder Crack" this function
        /// would return "goblin cock" "spare thunder crack"</para>
        /// </example>
        string GetSearchString(string artistName, string albumTitle);

        /// <summary>
        /// Searches for the cover art of the specified album from this image finder
        /// </summary>
        /// <param name="artistName">Name of the artist to find images for</param>
        /// <param name="albumTitle">Title of the album to find images for</param>
        /// <returns>A set of image finder results containing relevant results from the search</returns>
        IImageFinderResults FindImages(string artistName, string albumTitle);
    }
}
