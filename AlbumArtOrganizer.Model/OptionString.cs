/*
 * Option holding free text and announcing each assignment through PropertyChanged.
 */
namespace AlbumArtOrganizer.Model
{
    public class OptionString : Option, IOption
    {
        public override string PluginName { get; set; }
        public override string Title { get; set; }
        public override string Description { get; set; }

        private string _value;
        public virtual string Value
        {
            get { return _value; }
            set
            {
                // Every assignment raises the event, even when the new text equals the old.
                _value = value;
                OnPropertyChanged("Value");
            }
        }
    }
}
