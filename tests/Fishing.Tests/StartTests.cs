using System;
using UnityEngine.StandIn;
using Xunit;

namespace Fishing.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs the fishing game's start as the host does (game.RootCtx on a new object, then the
        /// frame loop) and checks that the start registered the tables and the UI service in the
        /// game-wide container. The Fishing types are reached by name, so this test still builds
        /// while a file of the start is left out of the build.
        /// </summary>
        [Fact]
        public void StartRegistersTheTablesAndTheUIService()
        {
            var start = Host.Program.Start("fishing");
            Assert.NotNull(start);
            EngineLoop.RunFrames(60);

            var fishing = start.GetType().Assembly;
            var container = fishing.GetType("asap.core.GContext", true).GetField("container").GetValue(null);
            var resolve = container.GetType().GetMethod("Resolve", new[] { typeof(Type) });
            object Resolve(string typeName) => resolve.Invoke(container, new object[] { fishing.GetType(typeName, true) });

            Assert.NotNull(Resolve("cfg.Tables"));
            Assert.NotNull(Resolve("IUIService"));
        }
    }
}
