/*
 * Team lobby: a bottom list shows every stage from TeamData, and a second list shows the teams for
 * the selected stage. On each show it picks the highest stage the player's meridian stage allows,
 * binds the stage list with that selection and requests that stage's team list. The TeamListGetOk
 * event then fills the team list from TeamData. Clicking another stage checks its meridian
 * requirement, updates the selection and label, and sends a new request.
 */
using Proto;
using AOT;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TeamLobbyWindow : DoWindow
    {
        private TeamLobbyComponent component;
        private NormalLoopScrollCellList stageGroup;
        private LoopScrollCellList teamGroup;
        /// <summary>
        /// Index and record of the selected stage; if no stage qualifies in InitData, both keep
        /// their values from before.
        /// </summary>
        private int curStageIdx;
        private TeamMountainDB curStageDb;

        public TeamLobbyWindow()
        {
            LoadViewPrefab("Team/TeamLobby.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new TeamLobbyComponent(Transform);

            stageGroup = component.botGroup.GetComponent<NormalLoopScrollCellList>();
            stageGroup.SetItemLogicDelegate(() => { return new TeamLobbyStageItem(this); });
            stageGroup.SetItemClickCallback(OnStageItemClick);
            teamGroup = component.groupList.GetComponent<LoopScrollCellList>();
            teamGroup.SetItemLogicDelegate(() => { return new TeamTeamItem(this); });
            component.closeBtn.OnClickEvent = Close;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.TeamListGetOk, LoadTeamList);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.TeamListGetOk, LoadTeamList);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("队伍大厅");
            component.noList.text = Singleton<Lang>.Ins.Get("当前未有可加入队伍");
        }

        protected override void OnShow()
        {
            base.OnShow();
            InitData();
            LoadCom();
            LoadStageList();
            Send();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        
        private void LoadCom()
        {
        }

        private void InitData()
        {
            // Walk the stages in list order and stop at the first whose minimum is above the
            // player's meridian stage; the last one passed is selected. E.g. minimums 1, 3, 5 with
            // player stage 4 select index 1.
            for (int i = 0, length = ManagedSingleton<TeamData>.Ins.StageList.Count; i < length; i++)
            {
                if (ManagedSingleton<MeridianData>.Ins.Stage < ManagedSingleton<TeamData>.Ins.StageList[i].minMeridianStage)
                {
                    break;
                }
                curStageIdx = i;
                curStageDb = ManagedSingleton<TeamData>.Ins.StageList[i];
            }
        }

        private void LoadStageList()
        {
            // Bind the stages along with the selected index, then mark that index as selected.
            stageGroup.OnlySetData(ManagedSingleton<TeamData>.Ins.StageList, curStageIdx);
            stageGroup.SetSelectedId(curStageIdx, false);
        }

        private void LoadTeamList()
        {
            teamGroup.SetDataList(ManagedSingleton<TeamData>.Ins.TeamClientProtos);
        }

        private void Send()
        {
            // With no selected stage, no team-list request is sent.
            if (curStageDb != null)
            {
                BaseRequester<TeamUpRequester>.Ins.OnTeamUpTeamList(curStageDb.stage);
            }
        }

        private void OnStageItemClick(LoopScrollCellItem item)
        {
            // Clicking the stage that is already selected does nothing.
            if (item.CellIdx != curStageIdx)
            {
                TeamMountainDB data = item.Data as TeamMountainDB;
                if (data != null)
                {
                    // A locked stage only shows a tip naming the required meridian stage, and the
                    // selection stays as it was.
                    if (ManagedSingleton<MeridianData>.Ins.Stage < data.minMeridianStage)
                    {
                        TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("需达到{0}经脉阶段"), data.minMeridianStage));
                        return;
                    }
                    
                    curStageDb = data;
                    curStageIdx = item.CellIdx;
                    // The label joins the localized stage name and its stage number.
                    component.layerTxt.text = string.Format(Singleton<Lang>.Ins.Get("{0}-{1}阶段"), Singleton<Lang>.Ins.DBGet(curStageDb.StageName), curStageDb.stage);
                    Send();
                }
            }
        }
    }
}
