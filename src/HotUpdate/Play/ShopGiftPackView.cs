/*
 * Shows the gift pack and limited-time shops as one SuperScrollView list whose rows are built on
 * demand by OnGetItemByIndex. RefreshShop reads both lists, drops limited-time commodities that
 * have ended, sizes or redraws the list, and logs exposures. The index callback maps each row to
 * either a section title or a commodity. Commodity rows keep a ShopPackItem delegate built from
 * four prefabs loaded in the constructor. A refresh runs on show, on shop config and timeout
 * events, and on activations for either shop type.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    
    public class ShopGiftPackView : UIView
    {
        
        private ShopGiftPackComponent component;
        /// <summary>
        /// Both lists are replaced on every RefreshShop, and limitTimeShop then holds only
        /// commodities whose IsLimitEnd is false.
        /// </summary>
        public List<CommodityInfo> giftShop;
        public List<CommodityInfo> limitTimeShop;
        private LoopListView2 loopList;
        private GameObject currencyItemObj;
        private GameObject goodsItemObj;
        private GameObject addItemObj;
        private GameObject layoutItemObj;
        public ShopGiftPackView()
        {
            LoadViewPrefab("Shop/ShopGiftPack.prefab");
            // The four item prefabs are assigned in callbacks and passed to every new
            // ShopPackItem.
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackCurrencyItem.prefab", asset =>
            {
                currencyItemObj = asset;
            });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackGoodsItem.prefab", asset =>
            {
                goodsItemObj = asset;
            });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopAndItem.prefab", asset =>
            {
                addItemObj = asset;
            });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackLayoutItem.prefab", asset =>
            {
                layoutItemObj = asset;
            });
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopGiftPackComponent(Transform);
            loopList = component.scrollView.GetComponent<LoopListView2>();
            // The list starts with zero rows; RefreshShop in OnShow sets the real count.
            this.loopList.InitListView(0, new System.Func<SuperScrollView.LoopListView2, int, SuperScrollView.LoopListViewItem2>(this.OnGetItemByIndex));
        }

        protected override void OnShow()
        {
            base.OnShow();
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            this.RefreshShop();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Config_Update, RefreshShop);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_LimitItem_TimeOut, RefreshShop);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_LimitTime_Active, OnLimitTimeActive);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Config_Update, RefreshShop);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_LimitItem_TimeOut, RefreshShop);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_LimitTime_Active, OnLimitTimeActive);
        }

        protected override void OnHide()
        {
            // On hide, each row under content that has a delegate clears and unregisters it; title
            // rows are created without one.
            foreach (Transform transform in component.content.transform)
            {
                var ls = transform.GetComponent<LoopListViewItem2>();
                if (ls.Delegater != null)
                {
                    ls.Delegater?.OnClear();
                    ls.Delegater?.OnUnRegister();
                }
            }
               
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
        }

        private void RefreshShop()
        {
            giftShop = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.GiftPack);
            limitTimeShop = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.LimitTime);
            if (limitTimeShop != null)
            {
                limitTimeShop = limitTimeShop.Where(x => !x.IsLimitEnd).ToList();
            }

            // Each section adds one title row. Gifts alone give the gift count + 1, and a
            // non-empty limited list adds its own count plus a second title, so 3 gifts and 2
            // limited give 3 + 2 + 2 = 7.
            int count = giftShop.Count + 1;
            if (limitTimeShop != null && limitTimeShop.Count > 0) count = giftShop.Count + limitTimeShop.Count + 2;

            // A changed count resets the list through SetListItemCount; an equal count only
            // redraws the visible rows with the new data.
            if (loopList.ItemTotalCount != count)
            {
                loopList.SetListItemCount(count, true);
            }
            else
            {
                loopList.RefreshAllShownItem();
            }

            //Log 商品曝光
            if (giftShop != null)
                foreach (var shop in giftShop)
                {
                    // Exposure is logged only for commodities whose IsLimit is false, using the
                    // first cost entry's price.
                    if (!shop.IsLimit)
                        Singleton<BackstageModule>.Ins.Goodslog(5, shop.config.proto.Id, shop.config.proto.PackName,
                            shop.config.costTypes[0][1], 1);
                }

            //Log 商品曝光
            if (limitTimeShop != null)
                foreach (var shop in limitTimeShop)
                {
                    if (!shop.IsLimit)
                        Singleton<BackstageModule>.Ins.Goodslog(5, shop.config.proto.Id, shop.config.proto.PackName,
                            shop.config.costTypes[0][1], 1);
                }
        }

        /// <summary>
        /// Maps a row index to its content. With a limited section, row 0 is the limited title and
        /// the next rows are limited commodities, followed by the gift title and the gifts;
        /// otherwise the gift title is row 0. With 2 limited and 3 gifts, index 4 becomes 3 after
        /// the first title, is past the 2 limited rows so becomes 1, and is not the gift title, so
        /// it becomes giftShop[0].
        /// </summary>
        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            if (listView == null)
                return null;
            if (index < 0)
                return null;

            if (limitTimeShop != null && limitTimeShop.Count > 0)
            {
                if (index == 0)
                {
                    return GetTitleItem(Lang.Ins.Get("限时"));
                }

                index -= 1;

                if (index <= limitTimeShop.Count - 1)
                {
                    return GetListViewItem(limitTimeShop, index);
                }

                index = index - limitTimeShop.Count;
            }

            if (index == 0)
            {
                return GetTitleItem(Lang.Ins.Get("礼包"));
            }
            index = index - 1;

            return GetListViewItem(giftShop, index);
        }

        private LoopListViewItem2 GetTitleItem(string title)
        {
            // Title rows come from the ShopTitleItem prefab and only set their Txt label.
            LoopListViewItem2 item = loopList.NewListViewItem("ShopTitleItem");
            var go = item.transform.Find("Txt").GetComponent<Text>();
            go.text = title;
            return item;
        }

        private LoopListViewItem2 GetListViewItem(List<CommodityInfo> ls, int index)
        {
            var commodity = ls[index];
            LoopListViewItem2 item = loopList.NewListViewItem("ShopPackItem");

            LoopListViewItem2 listView = item;
            // A ShopPackItem is built only when a row object has no delegate yet. Rows reused from
            // the list's pool keep theirs and only get SetData with the new commodity.
            if (listView.Delegater == null)
            {
                LoopListViewItem2 item1 = listView;
                ShopPackItem shopPackItem = new ShopPackItem(this, currencyItemObj, goodsItemObj, addItemObj, layoutItemObj);
                LoopListViewItem2Delegate loopListViewItem2Delegate = shopPackItem;
                item1.Delegater = loopListViewItem2Delegate;
            }
            item.Delegater.SetData(commodity);
            return item;
        }

        private void OnLimitTimeActive(object data)
        {
            CommodityInfo commodity = data as CommodityInfo;
            // Activations for a limited-time or gift pack commodity refresh the list; other shop
            // types are ignored.
            if (commodity.config.proto.ShopType == (int)ShopType.LimitTime || commodity.config.proto.ShopType == (int)ShopType.GiftPack)
                RefreshShop();
        }
    }
}
