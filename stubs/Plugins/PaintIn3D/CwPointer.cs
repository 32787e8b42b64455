// Stand-in for Paint in 3D (Carlos Wilkes' texture-painting plug-in), PaintCore: pointers that turn fingers into paint hits. Rendering is plain here: hits paint nothing.
using System.Collections.Generic;
using CW.Common;
using UnityEngine;

namespace PaintCore
{
    public class CwPointer : MonoBehaviour
    {
        [System.NonSerialized]
        protected CwHitPointers cachedHitPointers;

        private readonly List<CwInputManager.Finger> fingers = new List<CwInputManager.Finger>();

        protected virtual void OnEnable()
        {
            cachedHitPointers = GetComponent<CwHitPointers>();
        }

        /// <summary>
        /// Updates the finger with this index, making it when it is new and still down.
        /// Returns true when the finger went down on this call.
        /// </summary>
        protected bool GetFinger(int index, Vector2 screenPosition, float pressure, bool set, out CwInputManager.Finger finger)
        {
            finger = fingers.Find(f => f.Index == index);
            bool down = false;
            if (finger == null)
            {
                finger = new CwInputManager.Finger { Index = index, StartScreenPosition = screenPosition };
                if (set)
                {
                    fingers.Add(finger);
                    down = true;
                }
            }
            finger.ScreenPosition = screenPosition;
            finger.Pressure = pressure;
            finger.Up = !set;
            return down;
        }

        protected void TryNullFinger(int index)
        {
            fingers.RemoveAll(f => f.Index == index);
        }
    }

    public class CwHitPointers : MonoBehaviour
    {
        /// <summary>Would cast the finger into the scene and paint where it lands; nothing is drawn here.</summary>
        public void HandleFingerUpdate(CwInputManager.Finger finger, bool down, bool up)
        {
        }
    }
}
