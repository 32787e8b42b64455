// Stand-in for Paint in 3D (Carlos Wilkes' texture-painting plug-in), CW.Common: the touch input its pointers read, taken from Unity's Input.
using System.Collections.Generic;
using UnityEngine;

namespace CW.Common
{
    public static class CwInput
    {
        public static int GetTouchCount()
        {
            return Input.touchCount;
        }

        /// <summary>The touch's finger id, screen position and pressure, and whether it is still down.</summary>
        public static void GetTouch(int index, out int id, out Vector2 position, out float pressure, out bool set)
        {
            Touch touch = Input.GetTouch(index);
            id = touch.fingerId;
            position = touch.position;
            // Unity reports 1 where a screen doesn't measure pressure.
            pressure = 1f;
            set = touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary;
        }
    }

    public class CwInputManager : MonoBehaviour
    {
        /// <summary>A finger (or the mouse) that is down on the screen.</summary>
        public class Finger
        {
            public int Index;
            public float Pressure;
            public Vector2 ScreenPosition;
            public Vector2 StartScreenPosition;
            public bool Up;
        }

        /// <summary>Screen distances scaled to a 200 dpi reference screen.</summary>
        public static float ScaleFactor
        {
            get { return Screen.dpi > 0f ? Screen.dpi / 200f : 1f; }
        }
    }

    public static class CwHelper
    {
        public static void Destroy(Object o)
        {
            Object.Destroy(o);
        }
    }

    /// <summary>Saved paint data, kept in PlayerPrefs as base64 under its save name.</summary>
    public static class CwCommon
    {
        public static bool SaveExists(string saveName)
        {
            return PlayerPrefs.HasKey(saveName);
        }

        public static void SaveBytes(string saveName, byte[] data, bool save = true)
        {
            PlayerPrefs.SetString(saveName, System.Convert.ToBase64String(data));
            if (save)
                PlayerPrefs.Save();
        }
    }
}
