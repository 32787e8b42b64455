/*
 * Full-screen window for the rebate activity. OnInited builds the component and binds the two
 * scroll lists to their cell classes. OnShow and the InfoGetOk event call Refesh, which loads the
 * first activity record and redraws the free prize, backgrounds, countdown, tiers and entrance
 * strip. A looping timer updates the remaining time and closes the window once the activity is
 * outside its time window. The info field is set by Refesh and read by the other handlers.
 */
using System.Collections.Generic;
using System.Linq;
using HotUpdate.UI;
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class AccumulativeRebateWindow : DoWindow
    {
        public AccumulativeRebateWindow()
        {
            LoadViewPrefab("AccumulativeRebate/AccumulativeRebate.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        private AccumulativeRebateComponent component;
        private LoopScrollCellList rewardList;
        private LoopScrollCellList activityList;
        private AccumulativeRebateInfo info;
        private Effect effect;
        
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new AccumulativeRebateComponent(Transform);
            rewardList = component.giftBagGroup.GetComponent<LoopScrollCellList>();
            // Each list gets a factory so it can create logic for each cell; passing this lets
            // cells load textures through the window.
            rewardList.SetItemLogicDelegate(() => new AccumulativeRebateItem(this));
            activityList = component.activityGroup.GetComponent<LoopScrollCellList>();
            activityList.SetItemLogicDelegate(() => new AccumulativeRebateActivityItem(this));
            BindBtn();
        }
        
        protected override void OnShow()
        {
            base.OnShow();
            Refesh();
        }
        
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.desTxt.text = Singleton<Lang>.Ins.Get("达到累充数值，领取超值大礼");
        }
        
        protected override void OnHide()
        {
            base.OnHide();
            activityList.Clear(true);
            rewardList.Clear(true);
        }
        
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.AccumulativeRebate_FreePrizeGetOk,RefreshFreePrizeStatus);
            Singleton<EventModule>.Ins.WatchEvent(EventId.AccumulativeRebate_InfoGetOk,Refesh);//刷新所有
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.AccumulativeRebate_FreePrizeGetOk,RefreshFreePrizeStatus);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.AccumulativeRebate_InfoGetOk, Refesh);
        }
        
        protected override void OnRegisterHD()
        { 
            base.OnRegisterHD();
        }
        
        protected override void OnUnRegisterHD()
        {
            // Releases the same ID that Refesh registered together with component.hD, built from
            // the system, info.Id and 0.
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((int)SystemId.ACCUMULATEDCHARGE, info.Id, 0));
            base.OnUnRegisterHD();
        }
        
        //绑定按钮
        private void BindBtn()
        {
            component.quitBtn.OnClickEvent = Close;
            component.freeItem.OnClickEvent = GetFreePrize;
        }
        
        private void Refesh()
        {
            // Stops the previous free-item effect before redrawing, because DrawEffect may create
            // a new one on each run.
            if (effect != null)
            {
                effect.Stop();
                effect = null;
            }
            info = ManagedSingleton<AccumulativeRebateData>.Ins.GetFirstInfo();
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((int)SystemId.ACCUMULATEDCHARGE, info.Id, 0), component.hD.gameObject);
            component.tittleTxt.text = Singleton<Lang>.Ins.DBGet(info.ActivityName);
            LoadTex2d(UIAssetDefine.AtLoadItem + info.FreePrizeData.ItemBaseDB.icon, component.freePrizeIcon);
            LoadTex2d(UIAssetDefine.AtLoadCommon +
                      UIConfigure.GetQuaSquareImg(info.FreePrizeData.ItemBaseDB.quality), component.freeItem.GetComponent<Image>());
            component.numTxt.text = info.FreePrizeData.GetNumStr(); 
            RefreshFreePrizeStatus();
            RefreshBg();
            // The countdown text is set immediately so it is not blank before the first timer
            // tick.
            OnTimerUpdate();
            Timer.Loop(1, OnTimerUpdate);
            // Unclaimed tiers sort before claimed ones because false orders before true, then by
            // SubId. For example, tiers 1 (claimed), 2 and 3 are shown as 2, 3, 1.
            var prizeList = info.GetAllPrizeInfo()
                .OrderBy(x => x.Status).ThenBy(x => x.SubId).ToList();
            rewardList.SetDataList(prizeList);
            // The bottom strip lists entrance data for the accumulated-charge system, and the cell
            // for that system is drawn as selected.
            var activityInfoList = ManagedSingleton<EntranceData>.Ins.GetBottomData((int)SystemId.ACCUMULATEDCHARGE);
            activityList.SetDataList(activityInfoList);
            DrawEffect();
        }

        private void RefreshBg()
        {
            // Index 0 is the top background, 1 the main background and 2 the bottom background,
            // following the order of the '='-separated client parameter.
            LoadTex2d(UIAssetDefine.AtLoadAccumulativeRebate + info.AccumulativeBgList[0], component.topBg);
            LoadTex2d(UIAssetDefine.AtLoadAccumulativeRebate + info.AccumulativeBgList[1], component.bg);
            LoadTex2d(UIAssetDefine.AtLoadAccumulativeRebate + info.AccumulativeBgList[2], component.bottomBg);
        }
        
        private void RefreshFreePrizeStatus()
        {
            // The hD marker shows while the free prize is unclaimed; the Get and Mask images show
            // once it has been claimed.
            GameObjectUtil.SetActive(component.hD.gameObject, !info.FreePrizeStatus);
            GameObjectUtil.SetActive(component.get.gameObject, info.FreePrizeStatus);
            GameObjectUtil.SetActive(component.mask.gameObject, info.FreePrizeStatus);
        }

        private void OnTimerUpdate()
        {
            var targetDateTime = TimeUtil.GetDateMs(info.EndTime);
            // Expiry covers both ended and not-yet-started activities. The timer is cleared before
            // Close so it stops calling this handler.
            if (info.IsExpire)
            {
                Timer.Clear(OnTimerUpdate);
                Close();
                return;
            }
            // The remaining span is the end time minus current server time, and only whole days,
            // hours and minutes are shown, each as two digits.
            TimeSpan timeSpan = targetDateTime.Subtract(TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time));
            component.timeTxt.text = Singleton<Lang>.Ins.Get("剩余时间：") + Singleton<Lang>.Ins.Get("{0:D2}天", timeSpan.Days) + Singleton<Lang>.Ins.Get("{0:D2}小时{1:D2}分", timeSpan.Hours, timeSpan.Minutes);
        }
        
        //请求领取免费奖励
        private void GetFreePrize()
        {
            // Once the prize is claimed, tapping the free item opens the item's detail pop-up
            // instead of sending another claim.
            if (info.FreePrizeStatus)
            {
                TipsUtils.OpenCommonItemPop(info.FreePrizeData.Id);
                return;
            }
            BaseRequester<AccumulativeRebateRequester>.Ins.OnCharageRebateFreePrizeGet();
        }
        
        public void DrawEffect()
        {
            // Only items of quality 3 or higher get a background effect. It is moved to the first
            // sibling so it renders behind the item's other UI children, at 0.9 scale.
            if (info.FreePrizeData.ItemBaseDB.quality >= 3)
            {
                var effId = UIConfigure.GetItemBgEffectByQuality(info.FreePrizeData.ItemBaseDB.quality);
                effect = EffectUtils.PlayEffecting(effId, component.freeItem.transform, Vector3.zero,
                    (effect) =>
                    {
                        effect.EffTrans.SetAsFirstSibling();
                        effect.SetScale(0.9f);
                }, null);
            }
        }
    }
}
