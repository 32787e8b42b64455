// Stand-in for Unity: Time, advanced by the frame loop a fixed step each frame.
namespace UnityEngine
{
    public static class Time
    {
        private static float frameDelta;
        private static float unscaledFrameDelta;
        private static bool inFixed;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static int frameCount { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedTime { get; private set; }

        /// <summary>Game time as the loop counts it (frames times the step): the program's clock.</summary>
        public static float realtimeSinceStartup => unscaledTime;

        public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta;
        public static float unscaledDeltaTime => unscaledFrameDelta;

        internal static void BeginFrame(float step)
        {
            frameCount++;
            unscaledFrameDelta = step;
            unscaledTime += step;
            frameDelta = System.Math.Min(step, maximumDeltaTime) * timeScale;
            time += frameDelta;
        }

        internal static void BeginFixedStep()
        {
            inFixed = true;
            fixedTime += fixedDeltaTime;
        }

        internal static void EndFixedStep() => inFixed = false;
    }
}
