/*
 * Lists guild rank prize rows and shows a countdown to the next Monday 00:00 in server time.
 * OnShow fills the scroll list once from GuildRankPrizeDB, updates the countdown immediately and
 * then repeats StartTime through Timer.Loop. OnHide clears that same delegate. The list's cell
 * factory creates a GuildInfoRankPrizeItem for each cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using Cysharp.Threading.Tasks;
using AOT;

namespace HotUpdate.Play
{
    public class GuildRankPrizeView : UIView
    {
        private GuildRankPrizeComponent component;
        private LoopScrollCellList rankPrizeLoopList;
        /// <summary>
        /// An empty list marks data not yet loaded; once filled it is kept across shows and not
        /// reloaded.
        /// </summary>
        private List<GuildRankPrizeDB> rankPrizeList = new List<GuildRankPrizeDB>();

        public GuildRankPrizeView()
        {
            LoadViewPrefab("Guild/GuildInfo/GuildRankPrize.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildRankPrizeComponent(Transform);
            rankPrizeLoopList = component.guildRankPrizeGroup.GetComponent<LoopScrollCellList>();
            rankPrizeLoopList.SetItemLogicDelegate(() =>
            {
                return new GuildInfoRankPrizeItem(this);
            });
        }

        protected override void DoClose()
        {
            base.DoClose();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.tipsTxt.text = Singleton<Lang>.Ins.Get("门派排名结算");
        }
        
        protected override void OnShow()
        {
            base.OnShow();
            LoadRankList();
            // Called once directly so the text is filled before the first timer tick; OnHide
            // clears this same delegate.
            StartTime();
            Timer.Loop(1, StartTime);
        }

        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(StartTime);
        }

        void LoadRankList()
        {
            if (rankPrizeList.Count == 0)
            {
                rankPrizeList = DB.GetAll<GuildRankPrizeDB>().Values.ToList();
                rankPrizeLoopList.SetDataList(rankPrizeList);
            }
        }
        
        void StartTime()
        {
            var now = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            var here = now.DayOfWeek;

            // DayOfWeek numbers Sunday as 0 and Monday as 1, so this gives the days to Monday,
            // with Monday itself moved to 7. For example, Wednesday (3) gives -2, which becomes 5.
            var offset = 1 - (int) here;
            if (offset <= 0)
            {
                offset += 7;
            }
            // Subtracting the time of day counts to midnight that Monday. For example, Wednesday
            // at 14:30:00 gives 4 days 09:30:00.
            var time = TimeSpan.FromDays(offset) - now.TimeOfDay;
            // Math.Abs on each part keeps the display free of minus signs, and the day label is a
            // fixed string, not a Lang lookup.
            component.timeTxt.text = $"{Math.Abs(time.Days)}天 {Math.Abs(time.Hours):00}:{Math.Abs(time.Minutes):00}:{Math.Abs(time.Seconds):00}";
        }
        void Countdown()
        {

        }
    }
}
