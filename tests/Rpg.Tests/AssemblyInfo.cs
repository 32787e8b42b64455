using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// The engine stand-in is one frame loop per process: the tests take turns on it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// The login test logs out and in again, which ends the game session the other tests share: it runs last.
[assembly: TestCollectionOrderer("Rpg.Tests.LoginTestsLast", "Rpg.Tests")]

namespace Rpg.Tests
{
    public class LoginTestsLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName.Contains(nameof(LoginTests))).ThenBy(c => c.DisplayName);
        }
    }
}
