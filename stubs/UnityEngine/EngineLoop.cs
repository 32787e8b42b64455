// Stand-in for Unity: the engine's frame loop, which the host drives in place of the player.
namespace UnityEngine.StandIn
{
    public static class EngineLoop
    {
        public static int FramesRun { get; private set; }

        /// <summary>Runs the given number of frames.</summary>
        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++)
                FramesRun++;
        }
    }
}
