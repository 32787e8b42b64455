/*
 * Shows the full-screen ring shop: the ring currency count, a countdown to the end of the GodForce
 * dungeon season, and a scrolling list of Ring shop goods. OnInited caches the GodForce dungeon
 * info and sets the list's item factory. OnShow loads the currency icon and count, restarts the
 * countdown and fills the list. A shop config update restarts the countdown and reloads the list;
 * currency events update the count only for RingItem.
 */
using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class DungeonRingShopWindow : DoWindow
    {
        private DungeonRingShopComponent component;

        private double ActTime;
        private RingDungeonInfo dungeonInfo;

        private LoopScrollCellList ShopList;
        private List<CommodityInfo> ListData;

        private Effect buttonEffect;

        public DungeonRingShopWindow()
        {
            LoadViewPrefab("Dungeon/DungeonRingShop.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new DungeonRingShopComponent(Transform);
            // Fetched once at init. The countdown reads its startTime and season config on every
            // restart.
            dungeonInfo = DungeonData.Ins.GetDungeonInfo<RingDungeonInfo>(DungeonMapType.GodForce);

            ShopList = component.shopList.GetComponent<LoopScrollCellList>();
            // Gives the loop list a factory so each visible cell gets its own DungeonRingShopItem
            // bound to this window.
            ShopList.SetItemLogicDelegate(() =>
            {
                return new DungeonRingShopItem(this);
            });
            OnIntEvent();
        }



        protected override void OnHide()
        {
            if (buttonEffect != null)
            {
                buttonEffect.Release();
                buttonEffect = null;
            }
            base.OnHide();
        }

        protected override void OnShow()
        {
            base.OnShow();
            OnShowInfo();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Shop_Config_Update, OnUpDateShopList);
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, OnUpdataCurrency);
           
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Shop_Config_Update, OnUpDateShopList);
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, OnUpdataCurrency);
        }

        private void OnIntEvent()
        {
            component.quiBtn.OnClickEvent = Close;
        }

        protected override void Close()
        {
            base.Close();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Lang.Ins.Get("戒指");
            component.timeDesTxt.text = Lang.Ins.Get("商店刷新倒计时");
            component.shopTitle.text = Lang.Ins.Get("首领商店");
        }

        private void OnShowInfo()
        {
            var path = UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB((int)CurrencyType.RingItem).icon;
            LoadTex2d(path, component.iconImg.image);
            component.iconImg.OnClickEvent = () => { OpenCurr((int)CurrencyType.RingItem); };
            OnUpdataCurrency(CurrencyType.RingItem);

            OnHandTimer();
            OnShopList();
        }

        private void OnHandTimer()
        {
            // Clears any running loop first, so repeated calls from OnShow and shop updates do not
            // stack timers.
            Timer.Clear(StartTime);
            // The season config is an "="-separated string whose third field is a day count. Parse
            // throws if there are fewer than three fields or the field is not numeric. Times are
            // in milliseconds: 30 days adds 2,592,000,000.
            long BaseSeasonTimes = long.Parse(dungeonInfo.db.BaseSeasonTimes.Split("=")[2]);
            ActTime = dungeonInfo.startTime + BaseSeasonTimes * 24 * 60 * 60 * 1000 - ServerTime.Ins.Time;
            StartTime();
            // StartTime runs once immediately so the text appears at once. The one-second loop
            // starts only if time remains.
            if (ActTime >= 0) Timer.Loop(1, StartTime);
        }

        private void OnUpdataCurrency(object d)
        {
            if ((CurrencyType)d == CurrencyType.RingItem)
            {
                component.numTxt.text = CurrencyUtil.GetCurrencyNum(CurrencyType.RingItem).ToString(2, false);
            }
        }

        /// <summary>
        /// Counts down locally by 1000 ms per tick instead of re-reading server time. Example:
        /// 90,061,000 ms left becomes 90,060,000 and shows "1天 01:01:00". At zero the loop is
        /// cleared and the last text stays.
        /// </summary>
        private void StartTime()
        {
            ActTime -= 1000;
            if (ActTime <= 0)
            {
                Timer.Clear(StartTime);
                return;
            }
            TimeSpan t = TimeSpan.FromMilliseconds(ActTime);
            component.timeTxt.text = string.Format("{0}天 {1:00}:{2:00}:{3:00}",
                Math.Abs(t.Days),
                Math.Abs(t.Hours),
                Math.Abs(t.Minutes),
                Math.Abs(t.Seconds));
        }

        private void OpenCurr(int prizeItemId)
        {
            TipsUtils.OpenCommonItemPop(prizeItemId);
        }

        private void OnShopList()
        {
            ListData = ShopData.Ins.GetShopList(ShopType.Ring);
            ShopList.SetDataList(ListData);
        }

        /// <summary>
        /// Restarts the countdown as well as reloading the list, since a config update may come
        /// with a new season.
        /// </summary>
        private void OnUpDateShopList()
        {
            OnHandTimer();
            OnShopList();
        }
    }
}
