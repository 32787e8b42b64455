// Stand-in for SuperScrollView: LoopGridViewItem, an item of LoopGridView.
using UnityEngine;

namespace SuperScrollView
{
    public class LoopGridViewItem : MonoBehaviour
    {
        /// <summary>Set by the item delegate once it has set the item up.</summary>
        public bool IsInitHandlerCalled { get; set; }
    }
}
