using UnityEngine.StandIn;
using Xunit;

namespace Fishing.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The start's table load: Tables.Init loads every table from Assets/ through Addressables
        /// on the frame loop and reports its progress up to 1.
        /// </summary>
        [Fact]
        public void TablesLoadEveryTableFromAssets()
        {
            float progress = 0f;
            var task = cfg.Tables.Init(p => progress = p);
            for (int i = 0; i < 100 && !task.IsCompleted; i++)
                EngineLoop.RunFrame();
            Assert.True(task.IsCompletedSuccessfully, task.Exception?.ToString());
            Assert.Equal(1f, progress);
        }
    }
}
