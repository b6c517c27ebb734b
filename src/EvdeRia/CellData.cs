/*
 * Holds one shop item's setting, its page type and a selection flag; a change in the flag is
 * pushed to the selectedChanged delegate.
 */
namespace EvdeRia
{


    public class CellData
    {
        public ItemSetting itemData { get; set; }

        public SelectedChangedDelegate selectedChanged;

        private bool _selected;
        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Fires only on an actual change, so assigning the same value again does nothing.
                if (_selected != value)
                {
                    _selected = value;
                    if (selectedChanged != null)
                    {
                        selectedChanged(_selected);
                    }
                }
            }
        }
        
        public PageType pageType = PageType.Player;
    }
}
