using Xunit;

namespace Rpg.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The scene's AOT.Launcher, created as the host does, takes its run settings from
        /// Assets/Resources/AppsRunSetting.json (which asks for asset bundles).
        /// </summary>
        [Fact]
        public void LauncherReadsItsRunSettings()
        {
            var start = Host.Program.Start("rpg");
            Assert.NotNull(start);
            object runSetting = start.GetType().GetField("runSetting").GetValue(start);
            Assert.True((bool)runSetting.GetType().GetField("isLoadFromAssetBundle").GetValue(runSetting));
        }
    }
}
