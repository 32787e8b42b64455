/*
 * Shows the offline reward: the time accumulated, capped in hours by a config value, the prize
 * list, and buttons to claim normally or through an advert. Refresh pulls time and prizes from
 * OfflineRewardModule on each show. The claim result comes back as events: success greys both
 * claim buttons, and failure restores them. Closing advances the enter-game sequence before the
 * base close runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    // 离线挂机
    public class OfflineRewardWindow : DoWindow
    {
        private OfflineRewardComponent component;
        private LoopScrollCellList rewardList;

        public OfflineRewardWindow()
        {
            Disposable = true;
            LoadViewPrefab("OfflineReward/OfflineReward.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new OfflineRewardComponent(Transform);
            BindBtn();
            rewardList = component.reward_Grp.GetComponent<LoopScrollCellList>();
            rewardList.SetItemLogicDelegate(() => new OfflineRewardItem(this));
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Lang.Ins.Get("离线奖励");
            component.getBtnTxt.text = Lang.Ins.Get("立即领取");
            component.adGetBtnTxt.text = Lang.Ins.Get("多领一点");
            component.double_Txt.GetComponent<Text>().text = Lang.Ins.Get("我要加倍");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.OfflineReward_PrizeGetOk, OnGetPrizeOk);
            EventModule.Ins.WatchEvent(EventId.OfflienReward_PrizeGetErr, OnGetPrizeErr);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.OfflineReward_PrizeGetOk, OnGetPrizeOk);
            EventModule.Ins.RemoveEvent(EventId.OfflienReward_PrizeGetErr, OnGetPrizeErr);
        }

        protected override void OnShow()
        {
            base.OnShow();
            Refresh();
        }

        protected override void DoClose()
        {
            // Runs before base.DoClose, so the next enter-game step starts as this window goes
            // away.
            GameStateModule.Ins.NextEnterGameTriggerLogic();
            base.DoClose();
        }

        private void Refresh()
        {
            ManagedSingleton<OfflineRewardModule>.Ins.GetData(out var time, out var prizes);
            // time is in milliseconds.
            var tempData = TimeSpan.FromMilliseconds(time);
            // Its intValue is the hour cap used for both the shown time and the warning text.
            var db = DB.Get<SundryClientDB>(82);
            double hours = tempData.TotalHours;
            var minutes = tempData.Minutes;
            // Under one hour, 0 hours are shown with the minutes part. At or above the cap, the
            // cap is shown with 0 minutes. Otherwise whole hours plus minutes are shown. For
            // example, 5,400,000 ms gives TotalHours 1.5 and Minutes 30, shown as 1 hour 30
            // minutes.
            if (hours < 1)
            {
                hours = 0;
            }
            else if (hours >= db.intValue)
            {
                hours = db.intValue;
                minutes = 0;
            }
            else
            {
                hours = Math.Floor(hours);
            }

            component.time_Txt.text = String.Format(Lang.Ins.Get("累积{0}小时{1}分"), hours, minutes);
            component.warn_Txt.text = String.Format(Lang.Ins.Get("离线奖励最多可累积至{0}小时"), db.intValue);
            // ToList gives the cell list its own List instance rather than the module's list.
            rewardList.SetDataList(prizes.ToList());
        }

        private void BindBtn()
        {
            component.adGet_Btn.OnClickEvent = OnClickADBtn;
            component.get_Btn.OnClickEvent = OnClickGetBtn;
            component.double_Txt.OnClickEvent = OnClickADBtn;
        }

        private void OnClickADBtn()
        {
            var advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoByType(AdvertType.OfflineReward);
            // A maxCount of 0 skips the limit check. Otherwise no advert starts once useCount
            // reaches maxCount.
            if (advertInfo.maxCount != 0 && advertInfo.maxCount <= advertInfo.useCount)
            {
                TipsUtils.OpenLangTips("今日广告次数已用尽，请明日再来");
                return;
            }
            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(advertInfo.id);
        }

        private void OnClickGetBtn()
        {
            // Sends the claim with no local change; the buttons update in OnGetPrizeOk or
            // OnGetPrizeErr.
            BaseRequester<MiscRequester>.Ins.GetOffLineReward();
        }

        private void OnGetPrizeOk()
        {
            component.get_Btn.SetGray(true);
            component.adGet_Btn.SetGray(true);
        }

        private void OnGetPrizeErr()
        {
            component.get_Btn.SetDefault();
            component.adGet_Btn.SetDefault();
        }
    }
}
