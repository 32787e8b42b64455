/*
 * Shows a main-screen team indicator with the team's mode and member count from TeamData. The
 * indicator refreshes on show and on team scene-change, member-add and member-leave events. A tap
 * opens a window chosen by match type. Without a team, both the refresh and the tap do nothing.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MainTeam : UIView
    {
        private MainTeamComponent component;
        public MainTeam()
        {
            LoadViewPrefab("Main/MainTeam.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new MainTeamComponent(Transform);
            component.team_Group.OnClickEvent = OnClickTeam;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.TeamChangeScene, RefreshTeam);
            EventModule.Ins.WatchEvent(EventId.TeamMemberAdd, RefreshTeam);
            EventModule.Ins.WatchEvent(EventId.TeamMemberLeave, RefreshTeam);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.TeamChangeScene, RefreshTeam);
            EventModule.Ins.RemoveEvent(EventId.TeamMemberAdd, RefreshTeam);
            EventModule.Ins.RemoveEvent(EventId.TeamMemberLeave, RefreshTeam);
        }

        protected override void OnShow()
        {
            base.OnShow();
            RefreshTeam();
        }

        private void RefreshTeam()
        {
            if (!TeamData.Ins.HasTeam)
            {
                // Without a team the labels keep their last text.
                return;
            }
            // Arena3V3 uses a fixed title and a count out of 3.
            if (TeamData.Ins.CurMatchType == MatchType.Arena3V3)
            {
                component.teamName_Txt.text = Lang.Ins.Get("高阶竞技场");
                component.team_Txt.text = string.Format(Lang.Ins.Get("组队中...{0}/3"), TeamData.Ins.MemberCount);
            }
            else
            {
                // Other modes look up the stage config for the team's current scene to build the
                // title from stage name and stage number.
                TeamMountainDB db = TeamData.Ins.GetLayerDBBySceneId(TeamData.Ins.SceneCfgID);

                component.teamName_Txt.text = string.Format(Lang.Ins.Get("{0}-{1}阶段"), Lang.Ins.DBGet(db.StageName), db.stage);
                // Three or more members turn on the light and color the text green (4af846); fewer
                // leave it yellow (f6eb3a). For example, 2 members shows a yellow "(2/3)".
                bool isLight = TeamData.Ins.MemberCount >= 3;
                GameObjectUtil.SetActive(component.light, isLight);
                string color = isLight ? "4af846" : "f6eb3a";
                component.team_Txt.text = "<color=#" + color + ">" + string.Format(Lang.Ins.Get("组队中...({0}/{1})"), TeamData.Ins.MemberCount, 3) + "</color>";
            }
        }

        private void OnClickTeam()
        {
            if (!TeamData.Ins.HasTeam)
            {
                return;
            }

            if (TeamData.Ins.CurMatchType == MatchType.Arena3V3)
            {
                WindowManager.Ins.Open<HighArenaChoosetPopWindow>();
            }
            else
            {
                // The scene config id is passed to the stage window.
                WindowManager.Ins.Open<TeamStageWindow>(UIRootType.UI, TeamData.Ins.SceneCfgID);
            }
        }
    }
}
