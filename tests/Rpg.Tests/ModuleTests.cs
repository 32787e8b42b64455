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
            Assert.True(QueueFinished(server));
            Assert.True(ManagedSingleton<ActivityModule>.Ins.Inited && ManagedSingleton<ChatModule>.Ins.Inited);
            Assert.True(ManagedSingleton<ActivityData>.Ins.Inited);

            server.Send(RpgStart.Account, 1, 11);
            Assert.True(RpgStart.RunUntil(() => SocketModule.Ins.IsAddResponsers(MailCMD.MOD_ID)));
            var mails = new MailsProto();
            mails.Mail.Add(new MailProto { Id = 7, Type = 1, Time = 1 });
            server.Send(RpgStart.Account, MailCMD.MOD_ID, MailCMD.S2C_MAIL_GET_ALL_OK, mails, 1, false);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<MailData>.Ins.GetMailInfoById(7) != null));
        }

        /// <summary>Runs frames until the queued modules have all started, answering the guild's first request (no guild).</summary>
        private static bool QueueFinished(RpgServer server)
        {
            bool answered = false;
            return RpgStart.RunUntil(() =>
            {
                if (!answered && server.Received.Any(r => r.ModId == GuildCMD.MOD_ID && r.MessageId == GuildCMD.C2S_GUILD_GET))
                {
                    server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_GET_ERR, 1);
                    answered = true;
                }
                return Singleton<ModuleInitManager>.Ins.IsLoadFinished;
            }, 600);
        }

        /// <summary>
        /// With every system open, server messages with the fields their handlers read reach the
        /// modules' data: the rune dungeon's info (layer 2, 3 attempts) over its table's first row,
        /// and the meridian stage 1 with its stage row.
        /// </summary>
        [Fact]
        public void ProperServerMessagesReachTheDungeonAndMeridianData()
        {
            RpgServer server = RpgStart.LoggedIn();
            Assert.True(QueueFinished(server));
            server.Send(RpgStart.Account, 1, 11);
            Assert.True(RpgStart.RunUntil(() => SocketModule.Ins.IsAddResponsers(RuneDungeonCMD.MOD_ID) && SocketModule.Ins.IsAddResponsers(MeridianCMD.MOD_ID), 600));
            server.Send(RpgStart.Account, RuneDungeonCMD.MOD_ID, RuneDungeonCMD.S2C_RUNE_DUNGEON_GET_OK, 2, 3, 0);
            var meridian = new MeridianProto { Stage = 1 };
            meridian.Level.Add(0);
            server.Send(RpgStart.Account, MeridianCMD.MOD_ID, MeridianCMD.S2C_MERIDIAN_INFO_GET_OK, meridian);
            RuneDungeonInfo rune = DungeonData.Ins.GetDungeonInfo<RuneDungeonInfo>(DungeonId.Rune);
            Assert.True(RpgStart.RunUntil(() => rune.Layer == 2 && ManagedSingleton<MeridianData>.Ins.Stage == 1));
            Assert.Equal(3, rune.times);
            Assert.Equal(1001, rune.costId);
            Assert.Equal(10, ManagedSingleton<MeridianData>.Ins.MaxLevel);
        }
    }
}
