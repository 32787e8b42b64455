// Stand-in for SuperScrollView as the project extended it: LoopListViewItem2Delegate, the display logic a LoopListViewItem2
// holds as its Delegater (no vendor type; written from its subclasses and callers, after the project's
// HotUpdate.UIExtern.LoopScrollCellItemDelegate, its counterpart for LoopScrollRect cells).
using UnityEngine;

namespace SuperScrollView
{
    public abstract class LoopListViewItem2Delegate
    {
        /// <summary>The item's transform, set by Initialize.</summary>
        public Transform Transform { get; private set; }

        /// <summary>The item's GameObject.</summary>
        public GameObject GameObject => Transform != null ? Transform.gameObject : null;

        /// <summary>Called once, when the logic is set on an item.</summary>
        public virtual void Initialize(Transform transform)
        {
            Transform = transform;
        }

        /// <summary>Called after Initialize, to add listeners.</summary>
        public virtual void OnRegister()
        {
        }

        /// <summary>Called by the screen that holds the list, to remove the listeners.</summary>
        public virtual void OnUnRegister()
        {
        }

        public virtual void SetData(object data)
        {
        }

        /// <summary>Called by the screen that holds the list, to drop timers and loaded things.</summary>
        public virtual void OnClear()
        {
        }
    }
}
