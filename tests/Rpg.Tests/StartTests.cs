using Xunit;

namespace Rpg.Tests
{
    public class StartTests
    {
        [Fact]
        public void HostSaysWhenTheStartClassIsNotBuilt()
        {
            Assert.Null(Host.Program.Start("rpg"));
        }
    }
}
