// Stand-in for Unity: Screen, a fixed portrait phone screen.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public enum FullScreenMode
    {
        ExclusiveFullScreen = 0,
        FullScreenWindow = 1,
        MaximizedWindow = 2,
        Windowed = 3
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }

        public override string ToString() => $"{width} x {height}";
    }

    public static class Screen
    {
        private static int screenWidth = 1080;
        private static int screenHeight = 1920;

        public static int width => screenWidth;
        public static int height => screenHeight;
        public static float dpi => 440f;
        /// <summary>
        /// Setting a landscape orientation leaves width and height as they are, where a Unity
        /// device would rotate and swap them.
        /// </summary>
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static Resolution currentResolution => new Resolution { width = screenWidth, height = screenHeight };
        public static Rect safeArea => new Rect(0f, 0f, screenWidth, screenHeight);
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;

    }
}
