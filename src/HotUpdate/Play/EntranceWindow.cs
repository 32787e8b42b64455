/*
 * Shows the full-screen entrance panel. The title and three background images come from the first
 * entrance icon record, and the list shows the main gift panel entries. It refreshes when shown
 * and on each Entrance_Get_All while visible. Hiding stops that listening and asks EntranceData to
 * close all windows.
 */
using AOT;
using HotUpdate.Event;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// Binds the prefab controls by path; a missing path makes the lookup fail when the window is
    /// first initialized.
    /// </summary>
    public class EntranceComponent : ComponentBase
    {
        [HideInInspector] public S3Button info;
        [HideInInspector] public S3Button quitBtn;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image timeBg;
        [HideInInspector] public Image bootomBg;
        [HideInInspector] public Image TopContainerBgI;
        [HideInInspector] public Text tittleTxt;
        [HideInInspector] public Text themeTxt;
        [HideInInspector] public Text desTxt;
        [HideInInspector] public Text hintTxt;
        [HideInInspector] public Text timeTxt;
        [HideInInspector] public GameObject entranceGroup;
        [HideInInspector] public GameObject entranceItem;
        [HideInInspector] public GameObject content;

        public EntranceComponent(Transform transform) : base(transform)
        {
            info = mTransform.Find("MainArea/BottomContainer/EntranceGroup/EntranceItem/info").GetComponent<S3Button>();
            quitBtn = mTransform.Find("MainArea/BottomContainer/BootomBg/QuitBtn").GetComponent<S3Button>();
            bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
            timeBg = mTransform.Find("MainArea/BottomContainer/EntranceGroup/EntranceItem/info/TimeBg").GetComponent<Image>();
            bootomBg = mTransform.Find("MainArea/BottomContainer/BootomBg").GetComponent<Image>();
            TopContainerBgI = mTransform.Find("MainArea/TopContainer/Bg").GetComponent<Image>();
            tittleTxt = mTransform.Find("MainArea/TopContainer/TittleTxt").GetComponent<Text>();
            themeTxt = mTransform.Find("MainArea/BottomContainer/EntranceGroup/EntranceItem/info/ThemeTxt").GetComponent<Text>();
            desTxt = mTransform.Find("MainArea/BottomContainer/EntranceGroup/EntranceItem/info/DesTxt").GetComponent<Text>();
            hintTxt = mTransform.Find("MainArea/BottomContainer/EntranceGroup/EntranceItem/info/TimeBg/HintTxt").GetComponent<Text>();
            timeTxt = mTransform.Find("MainArea/BottomContainer/EntranceGroup/EntranceItem/info/TimeBg/TimeTxt").GetComponent<Text>();
            entranceGroup = mTransform.Find("MainArea/BottomContainer/EntranceGroup").gameObject;
            entranceItem = mTransform.Find("MainArea/BottomContainer/EntranceGroup/EntranceItem").gameObject;
            content = mTransform.Find("MainArea/BottomContainer/EntranceGroup/Viewport/Content").gameObject;
        }
    }

    public class EntranceWindow : DoWindow
    {
        private EntranceComponent component;
        private LoopScrollCellList activtiyGroup;

        public EntranceWindow()
        {
            IsFullScreen = true;
            LoadViewPrefab("Entrance/Entrance.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new EntranceComponent(Transform);
            activtiyGroup = component.entranceGroup.GetComponent<LoopScrollCellList>();
            // Each list cell is driven by a new EntranceItem.
            activtiyGroup.SetItemLogicDelegate(() => { return new EntranceItem(); });
            InitEvents();
        }

        protected override void OnHide()
        {
            base.OnHide();
            
            // Reads the data through EntranceModule, which hands it out only while the Entrance
            // system is opened.
            ManagedSingleton<EntranceModule>.Ins.Data.CloseWindowAll();
            
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Entrance_Get_All, Refresh);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Refreshes before watching, so the panel shows current data at once and later
            // Entrance_Get_All replies update it; OnHide removes the watch.
            Refresh();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Entrance_Get_All, Refresh);
        }

        private void Refresh()
        {
            ShowTittleAndBground();
            RefreshActivtiyInfo();
        }

        private void InitEvents()
        {
            component.quitBtn.OnClickEvent = Close;
        }

        private void ShowTittleAndBground()
        {
            EntranceIconsProto iconsProto = ManagedSingleton<EntranceData>.Ins.iconsProto;
            // Without icon data, the title and backgrounds are left unchanged.
            if (iconsProto != null&& iconsProto.EntranceProto.Count>0)
            {
                // Only the first icon record is used.
                EntranceIconProto EntranceProto = iconsProto.EntranceProto[0];
                component.tittleTxt.text = Singleton<Lang>.Ins.DBGet(EntranceProto.AdName);

                // AdRes must hold at least three '='-separated names, used for the top, main
                // background and bottom images in that order. Unlike in the package window, the
                // parts are not trimmed.
                var str = EntranceProto.AdRes.Split('=');
                LoadTex2d(UIAssetDefine.AtLoadNewSuitCeremony + str[0], component.TopContainerBgI);
                LoadTex2d(UIAssetDefine.AtLoadNewSuitCeremony + str[1], component.bg);
                LoadTex2d(UIAssetDefine.AtLoadNewSuitCeremony + str[2], component.bootomBg);
            }                           
        }

        private void RefreshActivtiyInfo()
        {
            // The cells are rebuilt from EntranceData.GetMainGiftPanel on every refresh.
            activtiyGroup.SetDataList(ManagedSingleton<EntranceData>.Ins.GetMainGiftPanel());
        }
    }
}
