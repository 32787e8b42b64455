/*
 * Shows the guild ranking panel with two tabs, a countdown and the player's own guild row.
 * Selecting a tab clears RankingData and requests that tab's ranking. The OnRankGetOk event then
 * fills the scroll list with GuildRankItem rows and refreshes the own-guild row from
 * CurRankingInfo. While the panel is shown, a loop timer redraws the countdown, and OnUnRegister
 * stops that timer along with the event watch.
 */
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class GuildRankView : UIView
    {
        private GuildRankComponent component;
        private ToggleGroupEX toggleGroupEX;
        private LoopScrollCellList rankLoopList;
        /// <summary>
        /// -1 means no tab is chosen; OnChildSwitch compares against this value to skip selecting
        /// the tab that is already open.
        /// </summary>
        private int curSubId = -1;
        public GuildRankView()
        {
            LoadViewPrefab("Guild/GuildInfo/GuildRank.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildRankComponent(Transform);
            // The own-guild row stays hidden and the not-ranked text shows until a ranking answer
            // arrives.
            GameObjectUtil.SetActive(component.selfEmptyTxt, true);
            GameObjectUtil.SetActive(component.selfGuildInfo, false);
            rankLoopList = component.guildRankGroup.GetComponent<LoopScrollCellList>();
            component.toggleGroup.onChildSwitch = OnChildSwitch;
            rankLoopList.SetItemLogicDelegate(() => { return new GuildRankItem(this); });
        }

        protected override void DoClose()
        {
            base.DoClose();
            ToggleGroupExtend.SetAllToggleExOff(component.toggleGroup);
            // Resetting to -1 makes the first tab count as a new choice on the next OnShow instead
            // of being skipped.
            curSubId = -1;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.tipsTxt.text = Singleton<Lang>.Ins.Get("门派排名结算");
            component.selfEmptyTxt.text = Singleton<Lang>.Ins.Get("未上榜");
            component.txt.text = Singleton<Lang>.Ins.Get("本周");
            component.Toggle2TxtT.text = Singleton<Lang>.Ins.Get("上周");
            component.level.text = Singleton<Lang>.Ins.Get("门派等级：");
        }

        protected override void OnShow()
        {
            base.OnShow();
            component.toggleGroup.childs[0].isOn = true;
            StartTime();
            // Timer.Clear in OnUnRegister stops this loop.
            Timer.Loop(1, StartTime);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.OnRankGetOk, OnRankGetOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnRankGetOk, OnRankGetOk);
            Timer.Clear(StartTime);
        }

        private void RefreshSelfGuildRank()
        {
            // A non-null CurRankingInfo is cast to RankingGuildInfo, and its Rank drives the badge
            // and the colored rank text.
            if (ManagedSingleton<HotUpdate.Play.RankingData>.Ins.CurRankingInfo != null)
            {
                GameObjectUtil.SetActive(component.selfEmptyTxt, false);
                GameObjectUtil.SetActive(component.selfGuildInfo, true);
                var d = ManagedSingleton<HotUpdate.Play.RankingData>.Ins.CurRankingInfo as RankingGuildInfo;
                component.name.text = d.name;
                component.levelTxt.text = $"{d.level}{Singleton<Lang>.Ins.Get("级")}";
                component.currencyTxt.text = BigInt.ToString(d.money);
                GangtotemDB db = DB.Get<GangtotemDB>(d.totem);
                LoadTex2d(UIAssetDefine.AtLoadGuild + db.flag, component.totem);
                LoadTex2d(UIAssetDefine.AtLoadGuild + db.icon, component.logo);
                LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(d.Rank), component.rank);
                LoadTex2d(UIAssetDefine.AtLoadItem +
                          ManagedSingleton<BagData>.Ins.GetItemBaseDB(103).icon, component.currencyIcon);
                component.rankTxt.text = $"<color={UIConfigure.GetRankingColor(d.Rank)}>{d.Rank}</color>";
            }
            else
            {
                GameObjectUtil.SetActive(component.selfEmptyTxt, true);
                GameObjectUtil.SetActive(component.selfGuildInfo, false);
            }
        }

        private void OnRankGetOk()
        {
            rankLoopList.SetDataList(ManagedSingleton<RankingData>.Ins.RankingList);
            // For an empty list, tab 0 shows the this-week message and any other tab shows the
            // last-week message.
            if (ManagedSingleton<RankingData>.Ins.RankingList.Count == 0)
            {
                component.emptyTxt.text = Singleton<Lang>.Ins.Get("暂无上周排名");
                if (curSubId == 0)
                    component.emptyTxt.text = Singleton<Lang>.Ins.Get("暂无本周排名");
            }

            RefreshSelfGuildRank();
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Selecting the open tab again does nothing, and turning a tab off does nothing
            // either.
            if (index == curSubId && isOn)
                return;
            if (isOn)
            {
                // For a new tab, RankingData is cleared, the countdown is redrawn and the guild
                // ranking is requested; the last argument is true only for the second tab, index
                // 1.
                curSubId = index;
                ManagedSingleton<RankingData>.Ins.Clear();
                StartTime();
                BaseRequester<RankingRequester>.Ins.GetTypeRank(RankingType.Guild, 1, 100, curSubId == 1);
            }
        }

        /// <summary>
        /// Shows the time left until the next Monday at 00:00 of the date taken from server time.
        /// DayOfWeek counts Sunday as 0, so chazhi is the number of days to the next Monday, and a
        /// Monday maps to 7. Wednesday 10:30:00 gives chazhi -2, raised to 5, and 5 days minus
        /// 10:30 leaves 4 days 13:30:00.
        /// </summary>
        private void StartTime()
        {
            DateTime date = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            DayOfWeek week = date.DayOfWeek;
            var chazhi = 1 - (int) week;
            if (chazhi <= 0) chazhi += 7;
            TimeSpan ts = TimeSpan.FromDays(chazhi) - date.TimeOfDay;
            component.timeTxt.text = $"{Math.Abs(ts.Days)}天 {Math.Abs(ts.Hours):00}:{Math.Abs(ts.Minutes):00}:{Math.Abs(ts.Seconds):00}";
        }
    }
}
