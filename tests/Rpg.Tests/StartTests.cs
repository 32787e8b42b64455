using System.Reflection;
using UnityEngine.StandIn;
using Xunit;

namespace Rpg.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs the RPG's start the way the host does (the scene's AOT.Launcher, then frames) and
        /// checks that Bootstraps' asset callback initialised the enter-game module.
        /// </summary>
        [Fact]
        public void StartInitialisesTheEnterGameModule()
        {
            var start = Host.Program.Start("rpg");
            Assert.NotNull(start);
            EngineLoop.RunFrames(30);

            Assembly rpg = start.GetType().Assembly;
            var module = rpg.GetType("HotUpdate.Play.EnterGameModule");
            Assert.True(module != null, "HotUpdate.Play.EnterGameModule is not in the Rpg build");
            var singleton = rpg.GetType("AOT.Singleton`1").MakeGenericType(module);
            object ins = singleton.GetProperty("Ins").GetValue(null);
            Assert.True((bool)singleton.GetProperty("Inited").GetValue(ins), "the enter-game module was not initialised");
        }
    }
}
