// Stand-in for EnhancedScroller (EnhancedUI): EnhancedScrollerCellView, the base of a cell an EnhancedScroller shows.
// Built into the fishing game's assembly with the scroller (see EnhancedScroller.cs).
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        /// <summary>The index of the data the cell shows.</summary>
        public int dataIndex;

        /// <summary>The index of the cell among the laid-out cells.</summary>
        public int cellIndex;

        /// <summary>The prefab the cell was made from (cells are reused by prefab).</summary>
        internal EnhancedScrollerCellView prefab;
    }
}
