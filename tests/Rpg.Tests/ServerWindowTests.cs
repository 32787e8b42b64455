using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.Socket;
using HotUpdate.UI;
using Proto;
using StandIns;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The windows that the game server's messages open.</summary>
    public class ServerWindowTests
    {
        /// <summary>
        /// With every system open, the server's word that the hero entered a team (9/1: a team of two on team scene
        /// 4001) opens the team stage window, whose player slots show both members; its quit button closes it and
        /// the team left (9/2) closes the team's main view.
        /// </summary>
        [Fact]
        public void EnteringATeamOpensTheStageWindowWithItsMembers()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, TeamCMD.MOD_ID);
            HeroId self = GlobalModule.SelfData.HeroId;
            server.Send(RpgStart.Account, TeamCMD.MOD_ID, TeamCMD.S2C_TEAM_ENTERED, MainViewEntryTests.TeamOfTwo());
            TeamStageWindow window = null;
            Assert.True(RpgStart.RunUntil(() => (window = Singleton<WindowManager>.Ins.Get<TeamStageWindow>())?.State == ViewState.Showed));
            string[] names = window.Transform.Find("Container/Team").GetComponentsInChildren<Text>().Where(t => t.name == "Name").Select(t => t.text).ToArray();
            Assert.Equal(new[] { "hero" + (self.Id + 1), "hero" + self.Id }, names);

            window.Transform.Find("Container/QuitBtn").GetComponent<Button>().onClick.Invoke();
            server.Send(RpgStart.Account, TeamCMD.MOD_ID, TeamCMD.S2C_TEAM_LEFT, false);
            Assert.True(RpgStart.RunUntil(() => window.State != ViewState.Showed && Singleton<ViewManager>.Ins.Get<MainTeam>()?.State != ViewState.Showed));
        }
    }
}
