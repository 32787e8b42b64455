/*
 * Shows a pop-up with the player's season record: best section, stars, fight count, win rate and
 * past battles. OnShow asks the server for arena info, and the HighArena_GetData reply runs
 * Refresh, which fills the panels from Arena3V3Data in three steps. The window's area and list
 * view are wired in OnInited, and the event is watched only between OnRegister and OnUnRegister.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HotUpdate.Event;
using AOT;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class HighArenaRecordPopWindow : DoWindow
    {
        private HightArenaRecordComponent component;
        private GameObject gridItemObj;
        private LoopScrollCellList giftBagGroup;
        private int curQuality = 0;

        public HighArenaRecordPopWindow() : base()
        {
            this.LoadViewPrefab("HighArena/HightArenaRecord.prefab");
        }


        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Reads component, so OnInited must already have built it.
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new HightArenaRecordComponent(Transform);
            component.mask_btn.OnClickEvent = Close;
            component.close.OnClickEvent = Close;
            giftBagGroup = component.record.GetComponent<LoopScrollCellList>();
            // Each row of the record list is a HighArenaRecordItem that receives this window.
            giftBagGroup.SetItemLogicDelegate(() =>
            {
                return new HighArenaRecordItem(this);
            });
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Nothing is filled here. The panels are drawn when the reply raises HighArena_GetData
            // and Refresh runs.
            BaseRequester<Arena3V3Requester>.Ins.ReqArenaInfo();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.HighArena_GetData, Refresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_GetData, Refresh);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("赛季战报");
            component.count.text = Lang.Ins.Get("总场数:");
            component.vic.text = Lang.Ins.Get("胜 率:");
            component.tip.text = Lang.Ins.Get("本赛季未参与比赛");
        }

        protected void Refresh()
        {
            SetMyData();
            SetStars();
            SetRecord();
        }

        private void SetMyData()
        {
            var showDB = ManagedSingleton<Arena3V3Data>.Ins.GetMyMaxSectionDB();

            LoadTex2d(UIAssetDefine.AtLoadHighArena + showDB.imageName, component.icon);
            LoadTex2d(UIAssetDefine.AtLoadHighArena + UIConfigure.GetLevelBg(showDB.section), component.levelbg);
            LoadTex2d(UIAssetDefine.AtLoadHighArena + showDB.subImageName, component.level);
            // FightRate is used as a 0 to 1 fill amount. The percentage text truncates it, so
            // 0.456 shows "45%".
            component.value.fillAmount = ManagedSingleton<Arena3V3Data>.Ins.FightRate;
            component.counttxt.text = String.Format(Lang.Ins.Get("{0}场"), ManagedSingleton<Arena3V3Data>.Ins.AllFightCount);
            // With no fights played, the win rate shows "-" instead of 0%.
            if (ManagedSingleton<Arena3V3Data>.Ins.AllFightCount == 0)
            {
                component.victxt.text = "-";
            }
            else
            {
                component.victxt.text = ((int)(ManagedSingleton<Arena3V3Data>.Ins.FightRate * 100)).ToString() + "%";
            }
            // At the top section, the level background and stars are hidden and the win points are
            // shown instead. Otherwise the points text is cleared.
            if (ManagedSingleton<Arena3V3Data>.Ins.IsMaxSecton(showDB))
            {
                GameObjectUtil.SetActive(component.levelbg, false);
                GameObjectUtil.SetActive(component.stars, false);
                component.ponit.text = string.Format(Lang.Ins.Get("{0}胜点"), ManagedSingleton<Arena3V3Data>.Ins.MaxWinPoint);
            }
            else
            {
                GameObjectUtil.SetActive(component.levelbg, true);
                GameObjectUtil.SetActive(component.stars, true);
                component.ponit.text = "";
            }
        }

        private void SetStars()
        {
            var myStar = ManagedSingleton<Arena3V3Data>.Ins.GetMyMaxSectionDB().star;
            var maxStar = ManagedSingleton<Arena3V3Data>.Ins.MaxStar;

            // The stars object is expected to have five children, indexed 0 to 4.
            var allStar = component.stars.transform.childCount;

            // The star count of the best section picks which slots are used: 5 uses all slots, 4
            // hides the middle one (index 2), and 3 uses only the middle three (indexes 1 to 3).
            // Any other count leaves the stars unchanged.
            if (myStar == 5)
            {
                List<int> info = new List<int>() { 0, 1, 2, 3, 4 };
                ManagedSingleton<Arena3V3Data>.Ins.ShowStars(info, component.stars.transform, maxStar);
            }
            else if (myStar == 4)
            {
                List<int> info = new List<int>() { 0, 1, 3, 4 };
                GameObjectUtil.SetActive(component.stars.transform.GetChild(2), false);
                ManagedSingleton<Arena3V3Data>.Ins.ShowStars(info, component.stars.transform, maxStar);
            }
            else if (myStar == 3)
            {
                List<int> info = new List<int>() { 1, 2, 3 };
                GameObjectUtil.SetActive(component.stars.transform.GetChild(0), false);
                GameObjectUtil.SetActive(component.stars.transform.GetChild(4), false);
                ManagedSingleton<Arena3V3Data>.Ins.ShowStars(info, component.stars.transform, maxStar);
            }
        }

        private void SetRecord()
        {
            if (ManagedSingleton<Arena3V3Data>.Ins.recordDataList != null)
            {
                // The stored list is copied before Reverse, so Arena3V3Data's own order stays
                // unchanged while the view shows it back to front.
                List<Arena3V3RecordData> infoList = new List<Arena3V3RecordData>(ManagedSingleton<Arena3V3Data>.Ins.recordDataList);
                infoList.Reverse();
                giftBagGroup.SetDataList(infoList);
            }

            // The "not taken part" tip shows when the list is null or empty. A null list also
            // leaves the view with whatever it held before.
            GameObjectUtil.SetActive(component.tip, ManagedSingleton<Arena3V3Data>.Ins.recordDataList == null || ManagedSingleton<Arena3V3Data>.Ins.recordDataList.Count == 0);
        }
    }
}
