/*
 * Shows a full-screen guild ranking with two tabs, the player's own guild row, and a countdown to
 * the coming Monday. Picking a tab stores its index in curSubId, clears RankingData and sends one
 * GuildPractice rank request. When OnRankGetOk fires, the shared RankingList goes into the loop
 * list and the own-guild row is redrawn from RankingData.Ins.CurRankingInfo. The countdown is
 * computed from server time and updated by a one-second timer loop. The reward button opens a
 * prize pop, passing the guild level cached by the last refresh.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildPracticeRankWindow : DoWindow
    {
        private GuildPracticeRankComponent component;
        private ToggleGroupEX toggleGroupEX;
        private LoopScrollCellList rankLoopList;
        /// <summary>
        /// Own guild's level from the last ranking response, or 0 when the guild is not ranked; it
        /// is passed to the reward pop.
        /// </summary>
        private int level;
        /// <summary>
        /// Index of the selected tab, or -1 for none; it suppresses repeat requests for the same
        /// tab and picks the empty-list message.
        /// </summary>
        private int curSubId = -1;
        private TextOutline outLine;

        public GuildPracticeRankWindow()
        {
            LoadViewPrefab("Guild/GuildPractice/GuildPracticeRank.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new GuildPracticeRankComponent(Transform);
            // Until a ranking response arrives, the own-guild area shows the unranked text.
            GameObjectUtil.SetActive(component.selfEmptyTxt, true);
            GameObjectUtil.SetActive(component.selfGuildInfo, false);
            
            rankLoopList = component.guildRankGroup.GetComponent<LoopScrollCellList>();
            component.toggleGroup.onChildSwitch = OnChildSwitch;
            // Each cell of the loop list gets a new GuildPracticeCumulativeRankItem as its logic
            // object.
            rankLoopList.SetItemLogicDelegate(() => new GuildPracticeCumulativeRankItem());

            BindBtn();
            outLine = component.rankTxt.GetComponent<TextOutline>();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // OnHide sets curSubId back to -1, so turning the first tab on here always passes the
            // guard in OnChildSwitch and sends a fresh request each time the window is shown.
            component.toggleGroup.childs[0].isOn = true;

            StartTime();
            // The countdown is drawn once right away, then redrawn by the timer loop every second.
            Timer.Loop(1, StartTime); ;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_Txt.text = Lang.Ins.Get("门派排名");
            component.selfEmptyTxt.text = Lang.Ins.Get("未上榜");
            component.rank_settlement_txt.text = Lang.Ins.Get("排名结算");
            component.selfEmptyTxt.text = Lang.Ins.Get("未上榜");
            component.reward_txt.text = Lang.Ins.Get("排名奖励");
            component.rank_txt.text = Lang.Ins.Get("排行");
            component.guild_info_txt.text = Lang.Ins.Get("门派信息");
            component.cumulative_hurt_txt.text = Lang.Ins.Get("累计伤害");
            component.level.text = Lang.Ins.Get("门派等级：");
            component.txt.text = Lang.Ins.Get("本周");
            component.Toggle2TxtT.text = Lang.Ins.Get("上周");
        }

        protected override void OnHide()
        {
            // All toggles are turned off and the list is cleared, so the next OnShow starts with
            // no selection.
            ToggleGroupExtend.SetAllToggleExOff(component.toggleGroup);
            curSubId = -1;
            rankLoopList.Clear(true);
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.OnRankGetOk, OnRankGetOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.OnRankGetOk, OnRankGetOk);
        }

        private void RefreshSelfGuildRank()
        {
            if (RankingData.Ins.CurRankingInfo != null)
            {
                GameObjectUtil.SetActive(component.selfEmptyTxt, false);
                GameObjectUtil.SetActive(component.selfGuildInfo, true);
                var info = RankingData.Ins.CurRankingInfo as RankingGuildPracticeInfo;
                component.name.text = info.name;
                level = info.level;
                component.levelTxt.text = $"{info.level}";
                component.hurt_txt.text = info.hurt.ToString(2, false) ?? "";
                var totemDB = DB.Get<GangtotemDB>(info.totem);
                LoadTex2d(UIAssetDefine.AtLoadGuild + totemDB.flag, component.totem);
                LoadTex2d(UIAssetDefine.AtLoadGuild + totemDB.icon, component.logo);
                LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.Rank), component.rank);
                component.rankTxt.text = $"<color={UIConfigure.GetRankingColor(info.Rank)}>{info.Rank}</color>";
                outLine.ModifyOutlineColor(ColorUtil.HexToColor(UIConfigure.GetRankingOutLineColor(info.Rank)));
            }
            else
            {
                GameObjectUtil.SetActive(component.selfEmptyTxt, true);
                GameObjectUtil.SetActive(component.selfGuildInfo, false);
                level = 0;
            }
        }
        
        private void OnRankGetOk()
        {
            // The list takes the shared RankingList first; when it is empty, the message depends
            // on the tab: index 0 gets one text, any other index the other.
            rankLoopList.SetDataList(RankingData.Ins.RankingList);
            if (RankingData.Ins.RankingList.Count == 0)
            {
                component.emptyTxt.text = Lang.Ins.Get("暂无上周排名");
                if (curSubId == 0)
                {
                    component.emptyTxt.text = Lang.Ins.Get("暂无本周排名");
                }
            }
            RefreshSelfGuildRank();
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // When the tab that is already selected is turned on again, nothing is sent.
            if (index == curSubId && isOn)
                return;

            if (isOn)
            {
                curSubId = index;

                // RankingData is cleared before the request; the last argument to GetTypeRank is
                // true only for tab index 1.
                RankingData.Ins.Clear();

                StartTime();
                BaseRequester<RankingRequester>.Ins.GetTypeRank(RankingType.GuildPractice, 1, 100, curSubId == 1);
            }
        }

        private void StartTime()
        {
            var dateMs = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            var dayOfWeek = dateMs.DayOfWeek;
            var dayOfWeekInt = (int)dayOfWeek;

            // Days from today's weekday (Sunday = 0) to the next Monday, always 1 to 7. Example:
            // Wednesday (3) gives -2, plus 7 is 5; at 10:00 this gives 5 days minus 10 hours,
            // which is 4 days 14:00:00. On a Monday the offset 0 becomes 7, so the count runs to
            // the following Monday.
            var offset = 1 - dayOfWeekInt;
            if (offset <= 0) offset += 7;

            TimeSpan toNextMonday =
                TimeSpan.FromDays(offset) -
                dateMs.TimeOfDay;
            
            // Shows the localized day count, then hours, minutes and seconds padded to two digits.
            component.time_txt.text = string.Format("{0}:{1:D2}:{2:D2}:{3:D2}",Lang.Ins.Get("{0}天", Math.Abs(toNextMonday.Days)),Math.Abs(toNextMonday.Hours), Math.Abs(toNextMonday.Minutes), Math.Abs(toNextMonday.Seconds));
        }

        private void BindBtn()
        {
            component.help_Btn.OnClickEvent = OnOpenRule;
            component.goBack_Btn.OnClickEvent = Close;
            component.reward_btn.OnClickEvent = OnOpenRewardWindow;
        }

        private void OnOpenRule()
        {
            TipsUtils.OpenCommonRulePop(72);
        }

        private void OnOpenRewardWindow()
        {
            // Passes the cached level; this is 0 when the guild has no ranking entry.
            Singleton<WindowManager>.Ins.Open<GuildPracticeCumulativeHurtRankPrizePop>(UIRootType.PopUI, level);
        }
    }
}
