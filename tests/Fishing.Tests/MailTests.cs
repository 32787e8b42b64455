using System.Linq;
using asap.core;
using GameCore;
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
            Assert.Equal(new[] { "news", "gift", "welcome" }, mail.GetAllMail().Select(m => m.Id));
        }
    

        /// <summary>
        /// The mail box (opened as the more-menu's mail button opens it) lists the server's mail;
        /// pressing the gift's row marks it read on the server and opens it; its claim grants its
        /// drop (50 gems), and a second claim is refused.
        /// </summary>
        [Fact]
        public void TheMailBoxReadsAMailAndClaimsItsGiftOnce()
        {
            Home.Panel();
            var mail = GContext.container.Resolve<IInGameMailService>();
            var player = GContext.container.Resolve<PlayerData>();
            Assert.True(Session.RunUntil(() => mail.GetAllMail().Count > 0), "no mail was fetched");
            Session.Run(async () => await UIManager.Instance.GetUIAsync(UITypes.FishingMailPopupPanel));
            var data = typeof(MailSlot).GetField("data", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            MailSlot[] rows = null;
            Session.RunUntil(() => (rows = UnityEngine.Object.FindObjectsOfType<MailSlot>()).Length > 0);
            Assert.Equal(3, rows.Length);
            var giftRow = rows.Single(r => ((GameMail)data.GetValue(r)).Id == "gift");
            var gift = (GameMail)data.GetValue(giftRow);

            Home.Press(giftRow, "btn", () => UnityEngine.Object.FindObjectOfType<FishingMailInfoPopupPanel>() != null);
            Assert.True(gift.IsRead);
            int gems = player.diamond;
            Home.Press(UnityEngine.Object.FindObjectOfType<FishingMailInfoPopupPanel>(), "root/btn_receive/btn_green", () => player.diamond == gems + 50);
            Assert.True(gift.HasReward);
            Home.CloseReward(1005);

            Assert.False(Session.Run(() => mail.TakeReward(gift)));
            Assert.Equal(gems + 50, player.diamond);
            Home.Press(UnityEngine.Object.FindObjectOfType<FishingMailInfoPopupPanel>(), "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.FishingMailInfoPopupPanel));
            Home.Press(UnityEngine.Object.FindObjectOfType<FishingMailPopupPanel>(), "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.FishingMailPopupPanel));
        }
    }
}
