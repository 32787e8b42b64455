/*
 * Shows one sale package. SwitchView finds the SaleDataCache for the id passed in. The window then
 * fills the title, three background images, the gift list and the bottom activity list, and runs a
 * countdown to the package end time. Data must be set by SwitchView before any refresh runs, since
 * every refresh reads it. While registered, it re-renders on SALE_GETDATAOK and refreshes the gift
 * list on SALE_FREEGETSUCC. Hiding stops the countdown and clears the gift list.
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
    /// <summary>
    /// Binds the prefab's controls by path under the window root. Each path must exist, since
    /// Transform.Find returns null for a missing child and the following call then fails.
    /// </summary>
    public class EntrancePackageComponent : ComponentBase
    {
        [HideInInspector] public S3Button quitBtn;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image topBg;
        [HideInInspector] public Image bottomBg;
        [HideInInspector] public Image viewport;
        
        [HideInInspector] public Text tittleTxt;
        [HideInInspector] public Text timerRingTxt;
        [HideInInspector] public Text timeTxt;
        [HideInInspector] public GameObject activityGroup;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject container;
        [HideInInspector] public GameObject giftBagGroup;
        [HideInInspector] public GameObject ViewportContent;
        
        public EntrancePackageComponent(Transform transform) : base(transform)
        {
            quitBtn = mTransform.Find("MainArea/BottomContainer/QuitBtn").GetComponent<S3Button>();
            bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
            topBg = mTransform.Find("MainArea/TopContainer/topBg").GetComponent<Image>();
            bottomBg = mTransform.Find("MainArea/BottomContainer/bottomBg").GetComponent<Image>();
            viewport = mTransform.Find("MainArea/BottomContainer/ActivityGroup/Viewport").GetComponent<Image>();
            tittleTxt = mTransform.Find("MainArea/TopContainer/TittleTxt").GetComponent<Text>();
            timerRingTxt = mTransform.Find("MainArea/TopContainer/TimerRingTxt").GetComponent<Text>();
            timeTxt = mTransform.Find("MainArea/TopContainer/TimeTxt").GetComponent<Text>();
            activityGroup = mTransform.Find("MainArea/BottomContainer/ActivityGroup").gameObject;
            content = mTransform.Find("MainArea/BottomContainer/ActivityGroup/Viewport/Content").gameObject;
            container = mTransform.Find("MainArea/Container").gameObject;
            giftBagGroup = mTransform.Find("MainArea/Container/GiftBagGroup").gameObject;
            ViewportContent = mTransform.Find("MainArea/Container/GiftBagGroup/Viewport/Content").gameObject;
        }
    }
    
    public class EntrancePackageWindow : DoWindow
    {
        private EntrancePackageComponent component;
        private LoopScrollCellList giftBagGroup;
        private LoopScrollCellList activityGroup;
        public SaleDataCache Data;
        private long endTime;
        public EntrancePackageWindow()
        {
            LoadViewPrefab("Entrance/EntrancePackage.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new EntrancePackageComponent(Transform);
            giftBagGroup = component.giftBagGroup.GetComponent<LoopScrollCellList>();
            activityGroup = component.activityGroup.GetComponent<LoopScrollCellList>();
            // Gift cells get GiftBagItem logic; activity cells get PresentItem, which receives
            // this window.
            giftBagGroup.SetItemLogicDelegate(() => { return new GiftBagItem(); });
            activityGroup.SetItemLogicDelegate(() => { return new PresentItem(this); });
            
            InitEventClick();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // With null data the view keeps whatever package it showed before.
            if (data != null)
            {
                // A string such as "12_34" lists candidate ids, and the first id that has a cache
                // wins.
                if (data is string str && str.Contains('_'))
                {
                    foreach (var id in str.Split('_'))
                    {
                        Data = ManagedSingleton<EntrancePackageData>.Ins.GetSaleDataCache(id.ToInt());
                        if (Data != null)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // Any other data must be a boxed int id.
                    var index = (int)data;
                    Data = ManagedSingleton<EntrancePackageData>.Ins.GetSaleDataCache(index);
                }

                // If no cache matches, the window closes instead of rendering.
                if (Data == null)
                {
                    Close();
                    return;
                }
                
                Data.SetSystemId((int)SystemId.SaleGift);
                RefreshPresent();
                refreshview();
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnRegister() {
            base.OnRegister();
            
            // Each watch is removed in OnUnRegister, so events stop reaching the window once it is
            // unregistered.
            Singleton<EventModule>.Ins.WatchEvent(EventId.SALE_GETDATAOK,refreshview);
            Singleton<EventModule>.Ins.WatchEvent(EventId.SALE_FREEGETSUCC,RefreshGiftBag);
        }
        protected override void OnUnRegister() 
        {
            base.OnUnRegister();
            
            Singleton<EventModule>.Ins.RemoveEvent(EventId.SALE_GETDATAOK,refreshview);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.SALE_FREEGETSUCC,RefreshGiftBag);
        }

        protected override void Close() {
            // EntranceModule.Data is null while the Entrance system is not opened, so the
            // open-view record is removed only when the data exists.
            if (ManagedSingleton<EntranceModule>.Ins.Data != null) {
                ManagedSingleton<EntranceModule>.Ins.Data.RemoveOpenView((int)SystemId.SaleGift);
            }
            base.Close();
        }

        protected override void OnFixedLanguage() {
            base.OnFixedLanguage();
            component.timerRingTxt.text = Singleton<Lang>.Ins.Get("剩余时间:");
        }

        private void refreshview()
        {
            InitInterfaceInfo();
            RefreshGiftBag();
            RefreshPresent();
        }

        protected override void OnHide()
        {
            base.OnHide();
            giftBagGroup.Clear();
            // Stops the countdown loop so it no longer writes to a hidden view.
            Timer.Clear(StartDownTime);
        }

        private void InitInterfaceInfo()
        {
            component.tittleTxt.text = Singleton<Lang>.Ins.DBGet(Data.GetTittle());
            // Needs at least three names in param index 3, used for the top, main and bottom
            // images in that order.
            var bg = Data.GetActivityBgIcon();
            LoadTex2d(UIAssetDefine.AtLoadNewSuitCeremony + bg[0], component.topBg);
            LoadTex2d(UIAssetDefine.AtLoadNewSuitCeremony + bg[1], component.bg);
            LoadTex2d(UIAssetDefine.AtLoadNewSuitCeremony + bg[2], component.bottomBg);
        }

        private void InitEventClick()
        {
            component.quitBtn.OnClickEvent = Close;
        }
        
        private void RefreshPresent()
        {
            // Sets the bottom list only when EntranceData has entries for this package id;
            // otherwise the previous list stays.
            if (ManagedSingleton<EntranceData>.Ins.GetBottomDataFromTimeID(Data.id)!=null)
            {
                activityGroup.SetDataList(ManagedSingleton<EntranceData>.Ins.GetBottomDataFromTimeID(Data.id));
            }
        }

        private void StartDownTime()
        {
            // endTime is compared as Unix milliseconds.
            long currentTick = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            long timeCount = (endTime - currentTick);
            // Once the time has run out, the text is left as last written.
            if (timeCount <= 0)
            {
                return;
            }

            // Converts to whole seconds. For example, 90061000 ms left gives 90061 s, which shows
            // day, hour and minute parts of 01, 01 and 01.
            TimeSpan ts = TimeSpan.FromSeconds((int)(timeCount / 1000));

            component.timeTxt.text = Singleton<Lang>.Ins.Get("{0:D2}天", ts.Days)
                                     + Singleton<Lang>.Ins.Get("{0:D2}小时{1:D2}分", ts.Hours, ts.Minutes);
        }

        private void RefreshGiftBag()
        {
            // Any running countdown is cleared before a new loop starts, so repeated refreshes on
            // sale events keep the countdown tied to the current list.
            Timer.Clear(StartDownTime);
            List<SaleInfo> infos = new List<SaleInfo>();
            infos = Data.GetSaleInfoList();
            giftBagGroup.SetDataList(infos);
            // After sorting, the countdown uses the endTime of the last sale in the list; with an
            // empty list, endTime keeps its earlier value.
            foreach (var info in infos)
            {
                endTime = info.endTime;
            }
            
            // Written once right away, so the text is current before the first loop tick.
            StartDownTime();
            Timer.Loop(1, StartDownTime);
        }
    }
}
