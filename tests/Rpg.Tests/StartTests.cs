using System;
using System.Reflection;
using Xunit;

namespace Rpg.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs the RPG's start as the host does (the scene's objects and AOT.Launcher, then the
        /// frame loop) and checks that Bootstraps' asset callback initialised the enter-game module.
        /// The RPG types are reached by name, so this test still builds while a file of the start
        /// is left out of the build.
        /// </summary>
        [Fact]
        public void StartInitialisesTheEnterGameModule()
        {
            var start = RpgStart.Ensure();
            Assert.NotNull(start);

            var rpg = start.GetType().Assembly;
            Type module = rpg.GetType("HotUpdate.Play.EnterGameModule", true);
            Type singleton = rpg.GetType("AOT.Singleton`1", true).MakeGenericType(module);
            object ins = singleton.GetProperty("Ins", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            Assert.True((bool)singleton.GetProperty("Inited").GetValue(ins));
        }
    }
}
