namespace AlbumArtOrganizer.ImageFinder
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Model;

    /// <summary>
    /// Describes a source of images where a compatible ammount of information has been provided by
    /// the library client to search.
    /// </summary>
    public abstract class ImageFinder : IImageFinder
    {
        /// <summary>
        /// Name of the image finder.
        /// </summary>
        public abstract string Name { get; set; }

        /// <summary>
        /// Does the image finder provide a search interface for free-form searching?
        /// </summary>
        public abstract bool IsSearchAvailable { get; set; }

        /// <summary>
        /// Album that images are being searched for
        /// </summary>
        public abstract IAlbum CurrentAlbum { get; set; }

        /// <summary>
        /// List of options for searching this image finder
        /// </summary>
        public abstract ObservableCollection<IOption> Options { get; set; }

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
        public abstract string GetSearchString(string artistName, string albumTitle);

        /// <summary>
        /// Searches for the cover art of the specified album from this image finder
        /// </summary>
        /// <param name="artistName">Name of the artist to find images for</param>
        /// <param name="albumTitle">Title of the album to find images for</param>
        /// <returns>A set of image finder results containing relevant results from the search</returns>
        public abstract IImageFinderResults FindImages(string artistName, string albumTitle);
        #region INotifyPropertyChanged Implementation
        /// <summary>
        /// An event that triggers whenever a value changes in this image finder class.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises an event to let subscribers know that a value has been updated.
        /// </summary>
        /// <param name="propertyName">Property that was updated</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Reading the event once, copying it to a local, then invoking avoids a race where the
            // last subscriber detaches between the check and the call. As written, the field is
            // read twice.
            if (this.PropertyChanged != null)
            {
                // The sender is always this finder, so one handler attached to several finders can
                // tell which one changed. The name passed must match a real property for data
                // binding to update.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
