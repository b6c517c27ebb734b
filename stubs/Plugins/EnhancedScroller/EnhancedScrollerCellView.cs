// Stand-in for EnhancedUI.EnhancedScroller.EnhancedScrollerCellView (EnhancedScroller plug-in): base of the game's cell views; the scroller fills in the indexes.
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        /// <summary>Views are recycled only for requests with the same identifier.</summary>
        public string cellIdentifier;
        public int cellIndex;
        public int dataIndex;
        internal bool active;

        public virtual void RefreshCellView()
        {
        }
    }
}
