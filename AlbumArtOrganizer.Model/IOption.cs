/*
 * Contract for a titled, described option tied to a plugin name, reporting its changes.
 */
using System.ComponentModel;

namespace AlbumArtOrganizer.Model
{
    public interface IOption : INotifyPropertyChanged
    {
        string PluginName { get; }
        string Title { get; }
        string Description { get; }
    }
}
