/*
 * Runs the continuous-charge window, which shows the activity title and backgrounds, a list of
 * daily gift rows, a row of activity tabs, a free-gift slot and a countdown to the activity end.
 * OnInited wires the two lists to their cell factories and the free button. OnShow fills
 * everything through refreshview and subscribes refreshview and SetFreeIcon to data events. Close
 * undoes the subscriptions and the red-dot registration, and OnHide stops the effect and the
 * countdown. All data comes from ContinuteChargeData, requests go through ChargeQueueRequester,
 * and the cells call back into this window to load textures.
 */
using System;
using System.Collections.Generic;
using AOT;
using LitJson;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Playables;
using HotUpdate.UIExtern;
using HotUpdate;
using HotUpdate.Event;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{
    /// <summary>
    /// 窗口显示
    /// </summary>
    public partial class ContinuteChargeWindow : DoWindow
    {
        private ContinuousChargingComponent component;
        private LoopScrollCellList giftBagGroup;
        private LoopScrollCellList activityGroup;
        /// <summary>
        /// Background effect on the free-gift slot; it is stopped before each redraw and on hide.
        /// </summary>
        private Effect effect;
        private DateTime countdownEndTime;
        private long startTime = 0;
        /// <summary>
        /// Activity end in Unix milliseconds, copied from ContinuteChargeData in RefreshGiftBag and
        /// read by each countdown tick.
        /// </summary>
        private long endTime = 0;
        public ContinuteChargeWindow()
        {
            //加载对应的预制体
            LoadViewPrefab("ContinuousCharging/ContinuousCharging.prefab");
        }

        /// <summary>
        /// 初始化区域
        /// </summary>
        /// <param name="areas"></param>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        /// <summary>
        /// 当系统初始化时调用
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            component=new ContinuousChargingComponent(this.Transform);
            // Gift rows use ChargeItem and activity tabs use chargeopenIcon; the factories below
            // create one per cell.
            giftBagGroup = component.giftBagGroup.GetComponent<LoopScrollCellList>();
            activityGroup = component.activityGroup.GetComponent<LoopScrollCellList>();
            component.lookBtn.OnClickEvent=OnClickFree;
            giftBagGroup.SetItemLogicDelegate(()=>
            {
                return new ChargeItem();
            });
            activityGroup.SetItemLogicDelegate(() =>
            {
                return new chargeopenIcon();
            });
            InitEventClick();
        }

        /// <summary>
        /// 从系统过来时执行
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="data"></param>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // Stores the fixed system id before the tabs are rebuilt, because each tab compares
            // its own id with it to decide the highlight.
            var feature = 108;
            ContinuteChargeData.Ins.SetSystemId(feature);
            RefreshPresent();
        }

        /// <summary>
        /// 显示View 执行Awake一次
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            // Fills the view first, then subscribes, so later data pushes redraw the whole window
            // and free-gift pushes redraw only the free slot.
            refreshview();
            //推送来的数据刷新
            EventModule.Ins.WatchEvent(EventId.CHARGE_QUEUE_GETDATAOK, refreshview);
            //免费礼包数据刷新
            EventModule.Ins.WatchEvent(EventId.CHARGE_QUEUE_GETFREEOK, SetFreeIcon);
            HDManager.Ins.RegisterHD(HDManager.GetHDID(108,33),component.hD.gameObject);
        }

        protected override void Close()
        {
            // Entrance data may not exist yet; the view's open entry is removed only when it does.
            if (EntranceModule.Ins.Data != null)
            {
                EntranceModule.Ins.Data.RemoveOpenView(97);
            }
       
            EventModule.Ins.RemoveEvent(EventId.CHARGE_QUEUE_GETDATAOK, refreshview);
            EventModule.Ins.RemoveEvent(EventId.CHARGE_QUEUE_GETFREEOK, SetFreeIcon);
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(108,33), component.hD.gameObject);
            // The base close runs last, after the subscriptions and the red-dot registration from
            // OnShow are undone.
            base.Close();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.timerRingTxt.text = Lang.Ins.Get("剩余时间:");
            component.tipTxt.text = string.Format(Lang.Ins.Get("每日连续充值{0}元，领取超值大礼"),ContinuteChargeData.Ins.RMB);
        }

        /// <summary>
        /// Order: header, gift rows with the countdown, tabs, then the free slot; this method is
        /// also the handler for the data-pushed event.
        /// </summary>
        private void refreshview()
        {
            InitInterfaceInfo();
            RefreshGiftBag();
            RefreshPresent();
            SetFreeIcon();
        }

        protected override void OnHide()
        {
            base.OnHide();
            if (effect != null)
            {
                effect.Stop();
                effect = null;
            }
            // Clears the gift list and stops the countdown loop, so nothing ticks while the window
            // is hidden.
            giftBagGroup.Clear(true);
            Timer.Clear(StartDownTime);
        }

        private void InitInterfaceInfo()
        {
            component.tittleTxt.text = Lang.Ins.DBGet(ContinuteChargeData.Ins.GetTittle());
            // Expects at least three paths: index 0 for the top background, 1 for the middle and 2
            // for the bottom.
            var url = ContinuteChargeData.Ins.GetActivityBgIcon();
            LoadTex2d(UIAssetDefine.AtLoadContinuousCharging + url[0], component.topBg);
            LoadTex2d(UIAssetDefine.AtLoadContinuousCharging + url[1], component.bg);
            LoadTex2d(UIAssetDefine.AtLoadContinuousCharging + url[2], component.bottomBg);
            component.tipTxt.text = string.Format(Lang.Ins.Get("每日连续充值{0}元，领取超值大礼"), ContinuteChargeData.Ins.RMB);
        }

        private void InitEventClick()
        {
            component.quitBtn.OnClickEvent=Close;
        }

        private void RefreshPresent()
        {
            var features = EntranceData.Ins.GetBottomData(108);
            activityGroup.SetDataList(features);
        }

        public void SortByGift()
        {
            ContinuteChargeData.Ins.SortByGift();
            // Reorders the data, then rebinds every cell in place without resetting the list.
            giftBagGroup.RefreshAllItem();
        }

        private void StartDownTime()
        {
            // Remaining time is measured against the local clock in milliseconds; at zero or below
            // the tick returns and the last text stays.
            long nowTime = DateTimeOffset.Now.ToUnixTimeMilliseconds();

            long residueTime = endTime - nowTime;
            if (residueTime <= 0)
            {
                return;
            }

            // Milliseconds are cut to whole seconds and then split; for example, 90,061,500 ms
            // left gives 90061 s, which shows as 1 day 1 hour 1 minute, and the leftover seconds
            // are not shown.
            TimeSpan time = TimeSpan.FromSeconds((int)(residueTime / 1000));
            component.timeTxt.text = Lang.Ins.Get("{0:D2}天", time.Days) + Lang.Ins.Get("{0:D2}小时{1:D2}分", time.Hours, time.Minutes);
        }
        private void RefreshGiftBag()
        {
            // Cancels any loop bound to StartDownTime before starting a new one, since refreshview
            // runs again on each data push.
            Timer.Clear(StartDownTime);
            var infos = new List<ContinuteInfo>();
            infos=ContinuteChargeData.Ins.GetSaleInfoList();
            giftBagGroup.SetDataList(infos);
            endTime = ContinuteChargeData.Ins.EndTime;
            // Ticks once now, so the text is filled before the first one-second loop call.
            StartDownTime();
            Timer.Loop(1, StartDownTime);
        }

        private void SetFreeIcon()
        {
            if (effect != null)
            {
                effect.Stop();
                effect = null;
            }
            // The previous effect is stopped first, because DrawEffect below starts a new one on
            // each call.
            var cmdata = ContinuteChargeData.Ins.GetFreeItemInfo();
            LoadTex2d(UIAssetDefine.AtLoadItem + cmdata.ItemBaseDB.icon, component.iconBg);
            component.numTxt.text = cmdata.GetNumStr();
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(cmdata.ItemBaseDB.quality), component.freeItem);
            if (!string.IsNullOrEmpty(cmdata.JieLevel))
            {
                GameObjectUtil.SetActive(component.quaTxt, true);
                component.quaTxt.text = UIConfigure.NumToSprite(cmdata.JieLevel, cmdata.ItemBaseDB.quality);
            }
            else
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
            }
            // When FreeStates is true, the mask and the got image show over the free item.
            GameObjectUtil.SetActive(component.mMask, ContinuteChargeData.Ins.FreeStates);
            GameObjectUtil.SetActive(component.mGetIma, ContinuteChargeData.Ins.FreeStates);
            DrawEffect();
        }

        private void OnClickFree()
        {
            // Only sends the request; the slot is redrawn by SetFreeIcon when the watched
            // free-gift event fires.
            BaseRequester<ChargeQueueRequester>.Ins.SaleFreeGet();
        }

        public void DrawEffect()
        {
            var cmdata = ContinuteChargeData.Ins.GetFreeItemInfo();
            var quality = cmdata.ItemBaseDB.quality;
            // Uses the same quality-3 threshold as the reward cells, but the effect is scaled to
            // 0.9 under the free-item frame.
            if (quality>=3)
            {
                var effId = UIConfigure.GetItemBgEffectByQuality(quality);
                effect = EffectUtils.PlayEffecting(effId, component.freeItem.transform, Vector3.zero, effect =>
                {
                    effect.EffTrans.SetAsFirstSibling();
                    effect.SetScale(.9f);
                });
            }
        }

    }
}
