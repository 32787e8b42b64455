/*
 * Shows the guild practice stage prize popup. OnInited wires the buttons and the list's cell
 * factory once. Every show rebuilds the list from GuildPracticeData, and each Section_Prize_Get_Ok
 * event rebuilds it again so claimed stages update. The claim-all button sends one request
 * carrying every claimable level from the data.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 门派试炼的阶段奖励弹窗：按阶段列出 TrainRoomSectionPrizeDB 的奖励（每行 GuildPracticeStageRewardItem），
    /// 可逐个领取，也可一键领取已达成且未领的阶段
    /// </summary>
    public class GuildPracticeStageRewardPop : DoWindow
    {
        private GuildPracticeStageRewardPopComponent component;
        private LoopScrollCellList recordScroll;

        public GuildPracticeStageRewardPop()
        {
            LoadViewPrefab("Guild/GuildPractice/GuildPracticeStageRewardPop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers the container child as the pop area for the window's layout.
            areas.Add(AreaType.PopArea, Transform.Find("container").GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildPracticeStageRewardPopComponent(Transform);
            recordScroll = component.record_scroll.GetComponent<LoopScrollCellList>();
            // Every cell the list creates gets its own GuildPracticeStageRewardItem logic.
            recordScroll.SetItemLogicDelegate(() => new GuildPracticeStageRewardItem());
            component.close_btn.OnClickEvent = Close;
            // Tapping the mask behind the popup closes it, just as the close button does.
            component.mask.OnClickEvent = Close;
            component.total_reward_btn.OnClickEvent = OnTotalReward;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("阶段奖励");
            component.state_txt.text = Lang.Ins.Get("阶段");
            component.hurt_txt.text = Lang.Ins.Get("门派伤害");
            component.reward_txt.text = Lang.Ins.Get("奖励");
            component.total_txt.text = Lang.Ins.Get("一键领取");
            component.award_condition_txt.text = Lang.Ins.Get("需进行一次练功房副本");
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
            Refresh();
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask, false);
            // Clearing the list on hide means each show starts from a fresh data list.
            recordScroll.Clear();
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // The watch here and the removal in OnUnRegister are paired, so a closed popup stops
            // refreshing.
            EventModule.Ins.WatchEvent(EventId.Guild_Practice_Section_Prize_Get_Ok, OnRewardGet);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Guild_Practice_Section_Prize_Get_Ok, OnRewardGet);
        }

        private void Refresh()
        {
            var data = ManagedSingleton<GuildPracticeData>.Ins;
            // Rows are sorted by ascending level, so the first stage comes first whatever the
            // dictionary order.
            recordScroll.SetDataList(data.SectionPrizeList.Values.OrderBy(x => x.level).ToList());
            // 没打过一次练功房时显示领取条件，打过后显示一键领取
            GameObjectUtil.SetActive(component.award_condition_txt, data.trainRoomUseTimes <= 0);
            GameObjectUtil.SetActive(component.total_reward_btn, data.trainRoomUseTimes > 0);
        }

        private void OnRewardGet(object data)
        {
            Refresh();
        }

        private void OnTotalReward()
        {
            var data = ManagedSingleton<GuildPracticeData>.Ins;
            // The button is hidden when there are no uses, yet this check repeats here with the
            // same tip.
            if (data.trainRoomUseTimes <= 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("需进行一次练功房副本"));
                return;
            }
            // An empty list shows a tip and sends nothing; otherwise all the levels go out in a
            // single request.
            var levels = data.GetTotalStageAwardLevel();
            if (levels.Count == 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("暂无可领取的奖励"));
                return;
            }
            BaseRequester<GuildPracticeRequester>.Ins.OnTrainRoomSectionPrizeGet(levels);
        }
    }
}
