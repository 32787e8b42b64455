using System.Linq;
using asap.core;
using Xunit;

namespace Fishing.Tests
{
    public class MailTests
    {
        /// <summary>
        /// At login the mail service fetches the player's mail from the game's server; the mail box
        /// shows the live mail, newest first, and leaves out mail that has expired or was deleted.
        /// </summary>
        [Fact]
        public void MailFetchedAtLoginShowsLiveMailNewestFirst()
        {
            Session.LoggedIn();
            var mail = GContext.container.Resolve<IInGameMailService>();
            Assert.True(Session.RunUntil(() => mail.GetAllMail().Count > 0, 300), "no mail was fetched");
            Assert.Equal(new[] { "newer", "older" }, mail.GetAllMail().Select(m => m.Id));
        }
    }
}
