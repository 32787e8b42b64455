// Stand-in for SuperScrollView: LoopListViewItem2, an item of LoopListView2, with the project's addition to it: the
// Delegater, the item's display logic (see LoopListViewItem2Delegate), bound to the item when set.
using UnityEngine;

namespace SuperScrollView
{
    public class LoopListViewItem2 : MonoBehaviour
    {
        private LoopListViewItem2Delegate delegater;

        /// <summary>The item's display logic; setting one initializes it on this item's transform and registers it.</summary>
        public LoopListViewItem2Delegate Delegater
        {
            get => delegater;
            set
            {
                delegater = value;
                if (value != null)
                {
                    value.Initialize(transform);
                    value.OnRegister();
                }
            }
        }
    }
}
