using asap.core;
using Xunit;

namespace Fishing.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs the fishing game's start as the host does (game.RootCtx on a new object, then the
        /// frame loop; the game the tests share, started once, as a second start would reset the
        /// other tests' session) and checks that the start registered the tables and the UI
        /// service in the game-wide container.
        /// </summary>
        [Fact]
        public void StartRegistersTheTablesAndTheUIService()
        {
            Session.Started();

            Assert.True(Session.RunUntil(() => GContext.container.Resolve<cfg.Tables>() != null && GContext.container.Resolve<IUIService>() != null, 60));
        }
    }
}
