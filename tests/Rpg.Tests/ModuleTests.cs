using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.Socket;
using Google.Protobuf;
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
        /// its first request (no guild).
        /// </summary>
        [Fact]
        public void AfterLoginBothModuleListsStart()
        {
            MainViewEntryTests.Started();
            Assert.True(RpgStart.RunUntil(() => Singleton<ModuleInitManager>.Ins.IsLoadFinished, 600));
            Assert.True(ManagedSingleton<ActivityModule>.Ins.Inited && ManagedSingleton<ChatModule>.Ins.Inited);
            Assert.True(ManagedSingleton<ActivityData>.Ins.Inited);
        }

        /// <summary>
        /// With every system open, a team snapshot the server sends (9/49: the hero in a team of two on team
        /// scene 4001, stage 1 layer 1) reaches TeamData, and leaving (9/2) clears it; a guild snapshot (22/8: the
        /// hero leading a guild of two, its lottery, practice and wine fields) reaches GuildInfoData, and
        /// being put out (22/26) clears it.
        /// </summary>
        [Fact]
        public void ATeamAndAGuildTheServerSendsReachTheirData()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, TeamCMD.MOD_ID);
            HeroId self = GlobalModule.SelfData.HeroId;
            server.Send(RpgStart.Account, TeamCMD.MOD_ID, TeamCMD.S2C_TEAM_INFO_OK, MainViewEntryTests.TeamOfTwo());
            TeamData teamData = ManagedSingleton<TeamData>.Ins;
            Assert.True(RpgStart.RunUntil(() => teamData.TeamID == 5));
            Assert.True(!teamData.IsLeader && teamData.SceneCfgID == 4001 && teamData.GetMember(self) != null);
            server.Send(RpgStart.Account, TeamCMD.MOD_ID, TeamCMD.S2C_TEAM_LEFT, false);
            Assert.True(RpgStart.RunUntil(() => teamData.MemberList[0] == null && !teamData.HasTeam));

            var guild = new GuildProto { Id = new GuildIdProto { PlatformID = self.PlatformId, ServerID = self.ServerId, GuildID = 7 }, Name = ByteString.CopyFromUtf8("guild"), Level = 1, TrainRoomHurt = new BigIntProto() };
            guild.Member.Add(new GuildMemberProto { HeroProfile = MainViewEntryTests.Profile(self.Id), Position = 1, TrainRoomDailyHurt = new BigIntProto() });
            guild.Member.Add(new GuildMemberProto { HeroProfile = MainViewEntryTests.Profile(self.Id + 1), TrainRoomDailyHurt = new BigIntProto() });
            // the snapshot, then the lottery (pool money, draws, prize, no boxes, no draws' info), practice
            // (times, challenges, best hurt), wine (drinks, one slot), no guardian stats
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_GET_OK, guild, 0L, 0, false, 0, 0, 3, 1, 100L, 0, 0, 1, 1, 10L, false, 0);
            GuildInfoData guildData = ManagedSingleton<GuildInfoData>.Ins;
            Assert.True(RpgStart.RunUntil(() => guildData.ID != null));
            Assert.True(guildData.Name == "guild" && guildData.MenberCount == 2 && guildData.Leader == guildData.MGuildMemberInfo
                && ManagedSingleton<GuildWineData>.Ins.GuildWineArr[0].attr == 10);
            server.Send(RpgStart.Account, GuildCMD.MOD_ID, GuildCMD.S2C_GUILD_BE_KICKED_OUT, "leader");
            Assert.True(RpgStart.RunUntil(() => guildData.ID == null && guildData.MGuildMemberInfo == null));
        }

        /// <summary>
        /// With every system open, server messages with the fields their handlers read reach the
        /// modules' data: the rune dungeon's info (layer 2, 3 attempts) over its table's first row,
        /// and the meridian stage 1 with its stage row.
        /// </summary>
        [Fact]
        public void ProperServerMessagesReachTheDungeonAndMeridianData()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600, RuneDungeonCMD.MOD_ID, MeridianCMD.MOD_ID);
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

        /// <summary>
        /// With every system open, the server's online gift info (81/0: two minutes online, gift 0 claimed)
        /// lights the online gift's red dot at once for gift 1 (one minute, its table row), which that
        /// online time has reached; gift 2 (an hour) is not yet due.
        /// </summary>
        [Fact]
        public void TheOnlineGiftInfoLightsTheRedDotOfAGiftItsTimeReached()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600, 81);
            server.Send(RpgStart.Account, 81, 0, new OnlineGiftDataProto { OnlineTime = 120000, Status = ByteString.CopyFrom(1) });
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<OnLineGiftData>.Ins.PreviousOnLineTime == 120000));
            Assert.True(Singleton<HDManager>.Ins.GetState(HDManager.GetHDID(107, 107, 1)));
            Assert.False(Singleton<HDManager>.Ins.GetState(HDManager.GetHDID(107, 107, 2)));
            Assert.True(Singleton<HDManager>.Ins.GetState(HDManager.GetHDID(107)));
        }
    }
}
