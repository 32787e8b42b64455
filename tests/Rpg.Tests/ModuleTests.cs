using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.Socket;
using Proto;
using StandIns;
using Xunit;

namespace Rpg.Tests
{
    public class ModuleTests
    {
        /// <summary>
        /// After the login through the stand-in: GameIniter's modules have all started, and the
        /// queued ones (ModuleInitManager) have run to the end, the guild's once the server answers
        /// its first request (no guild). With every system opened by the server (debug open, mod 1
        /// id 11), the mail module registers its responder and a mail list the server sends reaches
        /// MailData.
        /// </summary>
        [Fact]
        public void AfterLoginBothModuleListsStartAndAMailReachesMailData()
        {
            RpgServer server = RpgStart.LoggedIn();
            ModuleInitManager queue = Singleton<ModuleInitManager>.Ins;
            bool answered = false;
            Assert.True(RpgStart.RunUntil(() =>
            {
                if (!answered && server.Received.Any(r => r.ModId == GuildCMD.MOD_ID && r.MessageId == GuildCMD.C2S_GUILD_GET))
                {
                    server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_GET_ERR, 1);
                    answered = true;
                }
                return queue.IsLoadFinished;
            }, 600));
            Assert.True(ManagedSingleton<ActivityModule>.Ins.Inited && ManagedSingleton<ChatModule>.Ins.Inited);
            Assert.True(ManagedSingleton<ActivityData>.Ins.Inited);

            server.Send(RpgStart.Account, 1, 11);
            Assert.True(RpgStart.RunUntil(() => SocketModule.Ins.IsAddResponsers(MailCMD.MOD_ID)));
            var mails = new MailsProto();
            mails.Mail.Add(new MailProto { Id = 7, Type = 1, Time = 1 });
            server.Send(RpgStart.Account, MailCMD.MOD_ID, MailCMD.S2C_MAIL_GET_ALL_OK, mails, 1, false);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<MailData>.Ins.GetMailInfoById(7) != null));
        }
    }
}
