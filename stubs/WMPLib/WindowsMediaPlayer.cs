// Stand-in for Windows Media Player's COM library (WMPLib), which these machines lack: only what
// the Windows Media Player scanner calls. Its library is a tab-separated text file named by the
// environment variable WMP_LIBRARY: the first line names the attributes, each further line is one
// media item; with no variable or no file the library is empty. See the README's stand-ins section.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WMPLib
{
    public interface IWMPMedia
    {
        string getItemInfo(string bstrItemName);
    }

    public interface IWMPPlaylist
    {
        int count { get; }
        IWMPMedia this[int lIndex] { get; }
    }

    public interface IWMPMediaCollection
    {
        IWMPPlaylist getAll();
    }

    public class WindowsMediaPlayer
    {
        public IWMPMediaCollection mediaCollection
        {
            get { return new MediaCollection(Environment.GetEnvironmentVariable("WMP_LIBRARY")); }
        }

        private class MediaCollection : IWMPMediaCollection, IWMPPlaylist
        {
            private readonly List<Media> _items = new List<Media>();

            public MediaCollection(string path)
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    return;
                }

                string[] lines = File.ReadAllLines(path);
                string[] names = lines.Length > 0 ? lines[0].Split('\t') : new string[0];
                foreach (string line in lines.Skip(1).Where(line => line.Length > 0))
                {
                    string[] values = line.Split('\t');
                    var media = new Media();
                    for (int i = 0; i < names.Length && i < values.Length; i++)
                    {
                        media.Attributes[names[i]] = values[i];
                    }
                    _items.Add(media);
                }
            }

            public IWMPPlaylist getAll()
            {
                return this;
            }

            public int count
            {
                get { return _items.Count; }
            }

            public IWMPMedia this[int lIndex]
            {
                get { return _items[lIndex]; }
            }
        }

        private class Media : IWMPMedia
        {
            public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();

            public string getItemInfo(string bstrItemName)
            {
                // As the player does, an attribute the item lacks gives an empty string.
                string value;
                return Attributes.TryGetValue(bstrItemName, out value) ? value : "";
            }
        }
    }
}
