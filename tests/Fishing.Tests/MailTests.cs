using System;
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
            // The login act opens the mail box (MailService.Init) only after the realtime connection
            // has failed, so the box may not be loaded yet.
            Assert.True(Session.RunUntil(() => { try { return mail.GetAllMail().Count > 0; } catch (NullReferenceException) { return false; } }), "no mail was fetched");
            Assert.Equal(new[] { "newer", "older" }, mail.GetAllMail().Select(m => m.Id));
        }
    }
}
