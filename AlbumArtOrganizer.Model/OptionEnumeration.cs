/*
 * Option holding a string value together with a list of allowed values.
 */
using System.Collections.Generic;

namespace AlbumArtOrganizer.Model
{
    public class OptionEnumeration : Option, IOption
    {
        public override string PluginName { get; set; }
        public override string Title { get; set; }
        public override string Description { get; set; }
        public virtual IEnumerable<string> AllowedValues { get; set; }

        private string _value;
        public virtual string Value
        {
            get { return _value; }
            set
            {
                // The setter does not check the value against AllowedValues; any string, null
                // included, is stored and announced.
                _value = value;
                OnPropertyChanged("Value");
            }
        }
    }
}
