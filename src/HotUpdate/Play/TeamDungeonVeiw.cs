/*
 * Main team-dungeon view: a looping scroll list builds TeamStageItem cells from
 * TeamData.StageList, and a header shows the assist-point count against the configured maximum.
 * Each show rebinds the list and refreshes the counter, while a TeamUpSweep event rebinds only the
 * list. Two buttons open the team lobby and the assist shop windows.
 */
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TeamDungeonVeiw : UIView
    {
        private TeamDungeonComponent component;
        private LoopScrollCellList loopScroll;

        public TeamDungeonVeiw()
        {
            LoadViewPrefab("Team/TeamDungeon.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new TeamDungeonComponent(Transform);
            loopScroll = component.scrollView.GetComponent<LoopScrollCellList>();
            // Each cell the list creates gets a TeamStageItem that holds this view.
            loopScroll.SetItemLogicDelegate(() => { return new TeamStageItem(this); });
            component.teamBtn.OnClickEvent = OnBtnTeam;
            component.treasureBtn.OnClickEvent = OnBtnShop;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.treasureBtnTxt.text = Singleton<Lang>.Ins.Get("助力商店");
            component.teamBtnTxt.text = Singleton<Lang>.Ins.Get("队伍大厅");
            component.tips.text = Singleton<Lang>.Ins.Get("助力点每日获取上限：");
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zero both offsets so the view stretches to fill its parent rect.
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
            loopScroll.SetDataList(ManagedSingleton<TeamData>.Ins.StageList);
            var count = ManagedSingleton<TeamData>.Ins.AssistCount;
            // Red once the count reaches or passes the cap, dark gray otherwise; e.g. 20/20 shows
            // red and 19/20 shows gray.
            var color = count >= RoleUtils.SundryDb.maxAssistPoint ? "ED4726" : "1B1C1B";
            component.assistTxt.text =
                $"<color=#{color}>{count}/{RoleUtils.SundryDb.maxAssistPoint}</color>";
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.TeamUpSweep, Refresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.TeamUpSweep, Refresh);
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        private void Refresh()
        {
            // Only the stage list is rebound here; the assist counter keeps the text from the last
            // OnShow.
            loopScroll.SetDataList<TeamMountainDB>(ManagedSingleton<TeamData>.Ins.StageList);
        }

        private void OnBtnTeam()
        {
            Singleton<WindowManager>.Ins.Open<TeamLobbyWindow>();
        }

        private void OnBtnShop()
        {
            Singleton<WindowManager>.Ins.Open<TeamShopWindow>();
        }
    }
}
