using Xunit;

namespace Rpg.Tests
{
    public class StartTests
    {
        // Placeholder until the start runs through Bootstraps to the enter-game module
        // (/work/pending/RpgStartTests.cs replaces it then): the scene's AOT.Launcher is built.
        [Fact]
        public void HostCreatesTheLauncher()
        {
            Assert.NotNull(Host.Program.Start("rpg"));
        }
    }
}
