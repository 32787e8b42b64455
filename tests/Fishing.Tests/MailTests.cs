using System.Linq;
using asap.core;
using Xunit;

namespace Fishing.Tests
{
    public class MailTests
    {
        /// <summary>
        /// At login the mail service fetches the player's mail from the game's server (a new
        /// player's: stubs/FishingServer/mails.json); the mail box shows the live mail, newest
        /// first, and leaves out mail that has expired or was deleted.
        /// </summary>
        [Fact]
        public void MailFetchedAtLoginShowsLiveMailNewestFirst()
        {
            Session.LoggedIn();
            var mail = GContext.container.Resolve<IInGameMailService>();
            // The login act opens the mail box (MailService.Init) before it asks for the fishing
            // stage; the fetch from the server may still be on its way.
            Assert.True(Session.RunUntil(() => mail.GetAllMail().Count > 0), "no mail was fetched");
            Assert.Equal(new[] { "news", "welcome" }, mail.GetAllMail().Select(m => m.Id));
        }
    }
}
