/*
 * Passes each touch, shifted by a scaled offset, to the attached CwHitPointers. It then publishes
 * where the gesture should be followed. If there is no EventSystem, or the pointer is over a UI
 * object, the frame ends before any event is published. Otherwise the event carries the last
 * touch's position, or zero with false when there are no touches.
 */
using CW.Common;
using PaintCore;
using UnityEngine;
using UnityEngine.EventSystems;

namespace game {
    /// <summary>
    /// 输入管理
    /// </summary>
    /// 
    [RequireComponent(typeof(CwHitPointers))]
    public class BrushPointerTouch : CwPointer {
        [SerializeField]
        private Vector2 offset = Vector2.zero;

        /// <summary>
        /// 偏移
        /// </summary>
        public Vector2 Offset {
            set {
                this.offset = value;
            }
            get {
                return this.offset;
            }
        }
        
        protected virtual void Update()
        {
            CwInputManager.Finger finger;
            var foundPoint = false;
            var pos = Vector2.zero;

            for (int i = 0; i < CwInput.GetTouchCount(); i++)
            {
                // Returning here also skips the remaining touches and both follow-position events
                // for this frame.
                if (EventSystem.current == null)
                {
                    return;
                }
                
                if (EventSystem.current.IsPointerOverGameObject())
                {
                    return;
                }
                
                int index; Vector2 screenPosition; float pressure; bool set;

                CwInput.GetTouch(i, out index, out screenPosition, out pressure, out set);

                // The offset is multiplied by the input scale factor, so it stays proportional
                // across screen densities.
                screenPosition += this.offset * CwInputManager.ScaleFactor;

                var found = this.GetFinger(index, screenPosition, pressure, set, out finger);

                // The last argument is true when the touch is no longer set, which lets the hit
                // pointers end that finger.
                this.cachedHitPointers.HandleFingerUpdate(finger, found, !set);

                // Later touches overwrite this, so only the last touch's position is published.
                pos = screenPosition;
                foundPoint = true;

                if (!set)
                {
                    // Frees the finger for this index once its touch is no longer set.
                    this.TryNullFinger(index);
                }
            }

            if (foundPoint)
            {
                FishingYachtAct.Publish(new EventWashingGestureFollowPositionData(pos, true));
                return;
            }

            FishingYachtAct.Publish(new EventWashingGestureFollowPositionData(pos, false));
        }
    }
}
