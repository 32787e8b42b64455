// Stand-in for Unity: the cursor, vibration, the on-screen keyboard, the clipboard and the microphone (this device has none).
namespace UnityEngine
{
    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }

    public class TouchScreenKeyboard
    {
        public static bool isSupported => false;
        public static Rect area => new Rect(0f, 0f, 0f, 0f);
    }

    public class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public static class Microphone
    {
        public static string[] devices => new string[0];

        /// <summary>No microphone here: nothing is recorded.</summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) => null;

        public static void End(string deviceName)
        {
        }

        public static bool IsRecording(string deviceName) => false;
    }
}
