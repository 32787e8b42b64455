/*
 * Shows the daily shop as a virtualized LoopListView2 list whose rows are created on demand. The
 * Daily commodities are split by config limitType into two lists, and the list is laid out as a
 * title, a time row and the limitType 1 packs, then a second title, time row and the limitType 2
 * packs. SplitShop runs at init and again on config updates or when a commodity with shop type 5
 * activates, after which RefreshList resizes or redraws the rows. Pack rows reuse one ShopPackItem
 * delegate per pooled list item, which OnHide clears and unregisters.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopDailyView : UIView
    {
        private ShopDailyComponent component;

        private GameObject currencyItemObj;
        private GameObject goodsItemObj;
        private GameObject addItemObj;
        private GameObject layoutItemObj;

        private SuperScrollView.LoopListView2 loopList;
        private List<CommodityInfo> shop;

        /// <summary>
        /// limitType 1 commodities go to the first section and limitType 2 to the second; any other
        /// limitType is not listed.
        /// </summary>
        private List<CommodityInfo> dailyDayInfo;
        private List<CommodityInfo> dailyMonthInfo;
        public ShopDailyView()
        {
            LoadViewPrefab("Shop/ShopDaily.prefab");
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackCurrencyItem.prefab",
                asset => { currencyItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackGoodsItem.prefab", asset => { goodsItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopAndItem.prefab", asset => { addItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackLayoutItem.prefab", asset => { layoutItemObj = asset; });
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopDailyComponent(Transform);
            loopList = component.scrollView.GetComponent<SuperScrollView.LoopListView2>();
            // Starts with zero rows; RefreshList in OnShow sets the real count, and rows come from
            // OnGetItemByIndex as they scroll into view.
            loopList.InitListView(0, OnGetItemByIndex);
            // Lists are split at init and split again when the shop config updates.
            SplitShop();
        }

        private void SplitShop()
        {
            shop = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.Daily);
            dailyDayInfo = shop.Where(x => x.config.limitType != 0 && x.config.limitType == 1).ToList();
            dailyMonthInfo = shop.Where(x => x.config.limitType != 0 && x.config.limitType == 2).ToList();
        }

        protected override void OnShow()
        {
            base.OnShow();
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            RefreshList(true);

            // Logs every commodity whose limit is not yet reached, with code 5, id, pack name and
            // the second element of its first cost entry.
            foreach (var item in shop)
            {
                if (!item.IsLimit)
                {
                    BackstageModule.Ins.Goodslog(5, item.config.proto.Id, item.config.proto.PackName,
                        item.config.costTypes[0][1], 1);
                }
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Shop_Config_Update, RefreshShop);
            EventModule.Ins.WatchEvent(EventId.Shop_LimitTime_Active, OnLimitTimeActive);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Shop_Config_Update, RefreshShop);
            EventModule.Ins.RemoveEvent(EventId.Shop_LimitTime_Active, OnLimitTimeActive);
        }

        protected override void OnHide()
        {
            // Walks the pooled list item objects under content and clears and unregisters each
            // one's delegate; title rows, which get no delegate here, are skipped.
            foreach (Transform item in component.content.transform)
            {
                var content = item.GetComponent<SuperScrollView.LoopListViewItem2>();
                if (content.Delegater != null)
                {
                    content.Delegater?.OnClear();
                    content.Delegater?.OnUnRegister();
                }
            }

            base.OnHide();
        }

        private void RefreshShop()
        {
            SplitShop();
            RefreshList(false);
        }

        private void RefreshList(bool resetPos)
        {
            // The 4 covers two title rows and two time rows: 3 day packs and 2 month packs give 9
            // rows.
            var count = dailyDayInfo.Count + dailyMonthInfo.Count + 4;
            // If the count changes, the list is resized, resetting scroll only when resetPos is
            // true (on show, not on config refresh); otherwise only the visible rows are redrawn.
            if (loopList.ItemTotalCount != count) //设置列表项数目
                loopList.SetListItemCount(count, resetPos);
            else //列表项数目没有变化，则刷新当前可见项
                loopList.RefreshAllShownItem();
        }


        private SuperScrollView.LoopListViewItem2 OnGetItemByIndex(SuperScrollView.LoopListView2 listView,
            int index)
        {
            // With 3 and 2 packs: 0 title, 1 time(1), 2–4 day packs 0–2, 5 title, 6 time(2), 7–8
            // month packs 0–1; index 5 goes 4, then 3, fails the day check, and drops to 0 after
            // subtracting 3.
            if (index == 0)
            {
                return GetTitleItem(Lang.Ins.Get("每日商品"));
            }

            index -= 1;
            if (index == 0)
            {
                return GetTimeItem(1);
            }

            index -= 1;
            if (index <= dailyDayInfo.Count - 1)
            {
                return GetListViewItem(dailyDayInfo, index);
            }

            index -= dailyDayInfo.Count;

            if (index == 0)
            {
                return GetTitleItem(Lang.Ins.Get("每周商品"));
            }

            index -= 1;
            if (index == 0)
            {
                return GetTimeItem(2);
            }

            index -= 1;
            return GetListViewItem(dailyMonthInfo, index);
        }

        private SuperScrollView.LoopListViewItem2 GetListViewItem(List<CommodityInfo> ls, int index)
        {
            var info = ls[index];
            var item = loopList.NewListViewItem("ShopPackItem");
            // List items are pooled per prefab name, so a delegate is created the first time an
            // item is used and then only gets new data.
            if (item.Delegater == null)
            {
                item.Delegater = new ShopPackItem(this, currencyItemObj, goodsItemObj, addItemObj, layoutItemObj);
            }

            item.Delegater.SetData(info);
            return item;
        }

        private SuperScrollView.LoopListViewItem2 GetTitleItem(string title)
        {
            var item = loopList.NewListViewItem("ShopTitleItem");
            item.transform.Find("Txt").GetComponent<Text>().text = title;
            return item;
        }

        private SuperScrollView.LoopListViewItem2 GetTimeItem(int limitType)
        {
            var handler = loopList.NewListViewItem("ShopTimeItem");
            // Time rows also keep one ShopTimeItem delegate per pooled item and receive the
            // limitType on each fetch.
            if (handler.Delegater == null)
            {
                handler.Delegater = new ShopTimeItem();
            }

            handler.Delegater.SetData(limitType);
            return handler;
        }

        private void OnLimitTimeActive(object data)
        {
            // Only activations whose proto shop type is 5 trigger a re-split and refresh of this
            // list.
            if ((data as CommodityInfo).config.proto.ShopType == 5)
            {
                RefreshShop();
            }
        }
    }
}
