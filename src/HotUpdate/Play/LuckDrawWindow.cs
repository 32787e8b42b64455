/*
 * Shows the lottery: title, backgrounds, the 16-slot card grid, the chosen big prize, free-prize
 * progress, draw cost and a countdown to LuckDrawData.EndTime. Every view reads the LuckDrawData
 * singleton, and events raised when server data arrives trigger partial or full redraws. Some
 * event handlers are bound for the window's whole life, while others are added in OnShow and
 * removed in OnHide. OnHide also resumes the queued windows that LotteryVic paused.
 */
using HotUpdate.Event;
using HotUpdate.UIExtern;
using Proto;
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace HotUpdate.Play
{
    public class LuckDrawWindow : DoWindow
    {
        LuckDrawMainComponent component;
        LoopScrollCellList giftBagGroup;
        LoopScrollCellList activityGroup;
        /// <summary>
        /// Top-area height. 1334 is the reference screen height, and 660 is the maximum height.
        /// </summary>
        private float Hight = 458;
        private float MaxHight = 660;
        private float DefineHight = 1334;
        public LuckDrawWindow()
        {
            LoadViewPrefab("LuacDraw/LuckDrawMain.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new LuckDrawMainComponent(Transform);
            SetTopSize();
            giftBagGroup = component.giftBagGroup.GetComponent<LoopScrollCellList>();
            activityGroup = component.activityGroup.GetComponent<LoopScrollCellList>();
            giftBagGroup.SetItemLogicDelegate(() =>
            {
                return new LuckCardItem(this);
            });
            activityGroup.SetItemLogicDelegate(() =>
            {
                return new LuckPresentItem(this);
            });
            InitEventClick();
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            RefreshPresent();
        }
        public void SetTopSize()
        {
            var screenSizeY = Screen.height;
            if (screenSizeY > DefineHight)
            {
                var transform = component.topContainer.transform.GetComponent<RectTransform>();
                // Only screens taller than 1334 grow the top area. Example: a height of 1634 gives
                // 300 × 0.30843374 + 415 ≈ 507.5. The 660 cap is reached from a height of about
                // 2128.
                Hight=(screenSizeY-DefineHight)* 0.30843374f+415;
                if (Hight> MaxHight)
                {
                    Hight= MaxHight;
                }
                var a  = component.topContainer.transform.GetComponent<RectTransform>().rect;
                component.topContainer.transform.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Hight);
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.LuckDraw_Get_Data, Refresh);
            EventModule.Ins.WatchEvent(EventId.LuckDraw_Choose_Prize, SetBigPrize);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, SetCost);
            EventModule.Ins.WatchEvent(EventId.LuckDraw_Get_Free, GetRefreshFree);
            EventModule.Ins.WatchEvent(EventId.LuckDraw_Lottery_Ok, SetProgress);

        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.LuckDraw_Get_Data, Refresh);

            EventModule.Ins.RemoveEvent(EventId.LuckDraw_Choose_Prize, SetBigPrize);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, SetCost);
            EventModule.Ins.RemoveEvent(EventId.LuckDraw_Get_Free, GetRefreshFree);
            EventModule.Ins.RemoveEvent(EventId.LuckDraw_Lottery_Ok, SetProgress);
        }
        protected override void OnShow()
        {
            base.OnShow();
            Refresh();
            EventModule.Ins.WatchEvent(EventId.LuckDraw_Go_Next, GoNext);
            // With this handler, a data event runs both Refresh and refreshview while the window
            // is shown.
            EventModule.Ins.WatchEvent(EventId.LuckDraw_Get_Data, refreshview);
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.timerRingTxt.text = Lang.Ins.Get("剩余时间:");
            component.floor .text = string.Format(Lang.Ins.Get("第{0}层"), ManagedSingleton<LuckDrawData>.Ins.groupIdx+1);
        }
        public void Refresh()
        {
            // Clears the countdown before looping it again, so repeated refreshes don't stack
            // timers. The direct call fills the text before the first tick.
            Timer.Clear(StartDownTime);
            refreshview();
            SetBgImage();
            StartDownTime();
            Timer.Loop(1, StartDownTime);
        }
        public void SetBgImage()
        {
            var param = LuckDrawData.Ins.GetParam();
            // Params 3, 4 and 5 of the first floor's config name the top, middle and bottom
            // backgrounds.
            LoadTex2d(UIAssetDefine.AtLoadLuckDraw + param[3], component.topBg, null, false);
            LoadTex2d(UIAssetDefine.AtLoadLuckDraw + param[4], component.container, null, false);
            LoadTex2d(UIAssetDefine.AtLoadLuckDraw + param[5], component.bottomBg, null, false);
        }
        protected override void Close()
        {
            base.Close();
        }
        private void refreshview()
        {
            //1.设置标题名称
            component.tittleTxt.text = Lang.Ins.DBGet(LuckDrawData.Ins.GetName()); ;
            InitInterfaceInfo();
            RefreshPresent();
            SetFreePrize();
            // SetFreePrize also updates the progress bar through SetProgress.
            SetBigPrize();
            RefreshGroup();
            SetCost();
        }
        private void GoNext()
        {
            SetBigPrize();
            // Rebuilds the grid after 0.3 seconds; OnHide clears the timer if the window closes
            // first.
            Timer.Once(0.3f, RefreshGroup);
        }
        protected override void OnHide()
        {
            base.OnHide();
            giftBagGroup.Clear(true);
            Timer.Clear(RefreshGroup);
            Timer.Clear(StartDownTime);
            EventModule.Ins.RemoveEvent(EventId.LuckDraw_Go_Next, GoNext);
            EventModule.Ins.RemoveEvent(EventId.LuckDraw_Get_Data, refreshview);
            // Lets queued windows continue after LotteryVic paused them for the reward popup.
            QueueWindowModule.Ins.Resume();
            giftBagGroup.Clear(true);
        }
        /// <summary>
        /// 设置底部免费件
        /// </summary>
        private void SetFreePrize()
        {
            // Shows only the first item of the current free prize, or of the last one once all are
            // claimed.
            LuckPrizeInfo priz = LuckDrawData.Ins.GetCurFreePrize();
            LoadTex2d(UIAssetDefine.AtLoadItem + priz.Prize[0].ItemBaseDB.icon, component.FreeItemIconBgI, null, false);
            component.numTxt.text = priz.Prize[0].GetNumStr();
            LoadTex2d(UIAssetDefine.AtLoadCommon  + UIConfigure.GetQuaImg(priz.Prize[0].ItemBaseDB.quality), component.FreeItemBgI, null, false);
            if (!string.IsNullOrEmpty(priz.Prize[0].JieLevel))
            {
                GameObjectUtil.SetActive(component.quaTxt, true);
                component.quaTxt.text = UIConfigure.NumToSprite(priz.Prize[0].JieLevel, priz.Prize[0].ItemBaseDB.quality);
            }
            else
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
            }
            SetProgress();
        }
        private void SetProgress()
        {
            // Example: count 3 against a threshold of 5 gives 0.6 and hides the hint; 5 of 5 gives
            // 1 and shows it.
            float process = (float)LuckDrawData.Ins.count / LuckDrawData.Ins.GetCurFreePrizeCount();
            GameObjectUtil.SetActive(component.hD, process >= 1 ? true : false);
            // A zero threshold would make the ratio meaningless, so the bar is forced full and the
            // hint shown.
            if (LuckDrawData.Ins.GetCurFreePrizeCount() == 0)
            {
                component.progress.GetComponent<ProcessBar>().SetProcess(1);
                GameObjectUtil.SetActive(component.hD, true);
            }
            else
            {
                component.progress.GetComponent<ProcessBar>().SetProcess(process);
            }
            // When all free prizes are claimed the 99999 threshold gives a near-zero ratio. This
            // branch overrides it with "Max" and a full bar.
            if (LuckDrawData.Ins.FreeIsMax())
            {
                component.pro_Txt.text = "Max";
                component.progress.GetComponent<ProcessBar>().SetProcess(1);
                return;
            }
            component.pro_Txt.text =string.Format("{0} / {1}", LuckDrawData.Ins.count, LuckDrawData.Ins.GetCurFreePrizeCount());
        }
        private void SetBigPrize()
        {
            // With no chosen big prize, the icon is hidden and the prompt asks for a choice.
            if (LuckDrawData.Ins.BigPrize==-1)
            {
                GameObjectUtil.SetActive(component.iconBg, false);
                component.tip.text =Lang.Ins.Get("选择本层大奖");
                return;
            }
            component.tip.text = Lang.Ins.Get("更换本层大奖");
            var item = LuckDrawData.Ins.GetBigPrize();
            
            GameObjectUtil.SetActive(component.iconBg, true);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(item.Prize[0].ItemBaseDB.quality), component.iconBg.GetComponent<Image>(), null, false);
            LoadTex2d(UIAssetDefine.AtLoadItem + item.Prize[0].ItemBaseDB.icon, component.icon, null, false);
            component.icon_num.text = item.Prize[0].GetNumStr();

        }
        /// <summary>
        /// 中间图片设置
        /// </summary>
        private void InitInterfaceInfo() 
        {
            LoadTex2d(UIAssetDefine.AtLoadLuckDraw + LuckDrawData.Ins.GetItemBigBg(), component.containerBg, null, false);
        }

        /// <summary>
        /// 监听事件
        /// </summary>
        private void InitEventClick()
        {
            component.quitBtn.OnClickEvent = Close;
            component.freeItemBtn.OnClickEvent = OnClickFree;
            component.choose.OnClickEvent = OnChoose;
            // Both controls open the same big-prize choice view.
            component.chooseBtn.OnClickEvent = OnChoose;
            component.iconBg.OnClickEvent = OnTip;
            component.cost_bg_img.OnClickEvent = OnCostTip;
            component.tiphelpBtn.OnClickEvent = OnTipHelp;
        }

        /// <summary>
        /// 刷新礼包信息
        /// </summary>
        private void RefreshGroup()
        {
            component.floor .text = string.Format(Lang.Ins.Get("第{0}层"), LuckDrawData.Ins.groupIdx + 1);
            giftBagGroup.SetDataList<LuckCardInfo>(LuckDrawData.Ins.GetGroupData());
        }
        private void RefreshPresent()
        {
            // The bottom entry list for system 113 is set only when data exists; otherwise the old
            // list stays.
            if (ManagedSingleton<EntranceData>.Ins.GetBottomData(113) != null)
            {
                activityGroup.SetDataList<JumpInfo>(ManagedSingleton<EntranceData>.Ins.GetBottomData(113));
            }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        private void StartDownTime()
        {
            long nowTime = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            // Both times are in milliseconds. Once the end has passed, the text keeps its last
            // value.
            long time = LuckDrawData.Ins.EndTime - nowTime;
            if (time <= 0)
            {
                return;
            }
            // Drops the remaining milliseconds. Example: 90,061,000 ms is 90,061 s, shown as 1
            // day, 1 hour and 1 minute.
            TimeSpan ts = TimeSpan.FromSeconds((int)(time / 1000));
            component.timeTxt.text =
                Lang.Ins.Get("{0:D2}天",ts.Days) +
                Lang.Ins.Get("{0:D2}小时{1:D2}分",ts.Hours,ts.Minutes);
        }
        void OnClickFree()
        {
            if (LuckDrawData.Ins.FreeIsMax())
            {
                TipsUtils.OpenTips(Lang.Ins.Get("该奖励已领，无法重复领取"));
                return;
            }
            // Claims only when the draw count reaches the threshold; the server's reply raises the
            // event that redraws the free prize.
            if (LuckDrawData.Ins.count >= LuckDrawData.Ins.GetCurFreePrizeCount())
            {
                BaseRequester<LuckDrawRequester>.Ins.GetFreePrize(LuckDrawData.Ins.id);
            }
            else
            { 
                TipsUtils.OpenTips(Lang.Ins.Get("当前未到达条件，无法领取"));
             }
        }
        void OnChoose()
        {
            WindowManager.Ins.Open<LuckDrawChooseView>(UIRootType.PopUI);
        }
        void OnTip()
        {
            // Only reachable when a big prize is chosen, because iconBg is hidden otherwise.
            TipsUtils.OpenCommonItemPop(LuckDrawData.Ins.GetBigPrize().Prize[0].Id);
        }
        void GetRefreshFree()
        {
            SetFreePrize();
        }

        void SetCost()
        {
            var cost = CommonUtil.GetPrizeItemData(LuckDrawData.Ins.GetLuckDrawInfo().costProto)[0];
            LoadTex2d(UIAssetDefine.AtLoadItem  + cost.ItemBaseDB.icon, component.cost_icon_img, null, false);
            // Shows how many of the cost item the bag holds, not the per-draw cost.
            component.cost_num_txt.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(cost.Id).ToString();
            // Rebuilds the layout now so the cost background resizes to the new number's width in
            // the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.cost_bg_img.GetComponent<RectTransform>());
        }

        void OnCostTip()
        {
            TipsUtils.OpenCommonItemPop(CommonUtil.GetPrizeItemData(LuckDrawData.Ins.GetLuckDrawInfo().costProto)[0].Id);
        }
        public void OnTipHelp()
        {
            TipsUtils.OpenCommonRulePop(77);
        }
    }
}
