using UnityEngine;
using UnityEngine.StandIn;

namespace Rpg.Tests
{
    /// <summary>
    /// The RPG started once per test run, as the host starts it; tests that need the started
    /// program share it.
    /// </summary>
    internal static class RpgStart
    {
        private static Component start;

        public static Component Ensure()
        {
            if (start == null)
            {
                start = Host.Program.Start("rpg");
                EngineLoop.RunFrames(60);
            }
            return start;
        }

        /// <summary>Runs frames until the condition holds (false after maxFrames), letting network callbacks arrive.</summary>
        public static bool RunUntil(System.Func<bool> done, int maxFrames = 300)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done())
                {
                    return true;
                }
                EngineLoop.RunFrames(1);
                System.Threading.Thread.Sleep(5);
            }
            return done();
        }
    }
}
