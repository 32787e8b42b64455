using Xunit;

namespace Fishing.Tests
{
    public class StartTests
    {
        [Fact]
        public void HostSaysWhenTheStartClassIsNotBuilt()
        {
            Assert.Null(Host.Program.Start("fishing"));
        }
    }
}
