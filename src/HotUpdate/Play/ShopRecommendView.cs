/*
 * Recommended shop tab built on a LoopListView2. The first row is a title, followed by one
 * ShopPackItem row per non-limited recommended commodity and one ShopStepPackItem row per step
 * commodity. Row prefabs loaded in the constructor are handed to each row's delegater, which is
 * created once per pooled list item and rebound with SetData. OnShow rebuilds both lists and the
 * row count. Shop events only re-bind rows already on screen, and OnHide clears and unregisters
 * every row delegater.
 */
using Proto;
using SuperScrollView;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class ShopRecommendView : UIView
    {
        private ShopRecommendComponent component;
        private GameObject currencyItemObj;
        private GameObject goodsItemObj;
        private GameObject stepGoodsItemObj;
        private GameObject addItemObj;
        private GameObject layoutItemObj;
        private LoopListView2 loopList;

        //数据
        private List<CommodityInfo> shop;
        private List<StepCommodityInfo> stepCommodityList;


        public ShopRecommendView() : base()
        {
            LoadViewPrefab("Shop/ShopRecommend.prefab");
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackCurrencyItem.prefab", asset => { currencyItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackGoodsItem.prefab", asset => { goodsItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopStepPackGoodsItem.prefab", asset => { stepGoodsItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopAndItem.prefab", asset => { addItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackLayoutItem.prefab", asset => { layoutItemObj = asset; });
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopRecommendComponent(Transform);
            loopList = component.scrollView.GetComponent<LoopListView2>();
            // Starts with zero rows; OnShow sets the real count.
            loopList.InitListView(0, OnGetItemByIndex);


        }

        protected override void OnShow()
        {
            base.OnShow();

            // Zero offsets make the view fill its anchors inside the parent container.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;

            shop = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.Recommend);
            // Limited commodities are left out of this list.
            shop = shop.Where(x => !x.IsLimit).ToList();
            stepCommodityList = ManagedSingleton<ShopData>.Ins.GetStepCommodityList();
            // One extra row holds the title, so 3 commodities and 2 step commodities give 6 rows.
            int count = shop.Count + stepCommodityList.Count + 1;
            // An unchanged count only re-binds visible rows; otherwise the list is resized.
            if (loopList.ItemTotalCount != count)
            {
                loopList.SetListItemCount(count, true);
            }
            else
            {
                loopList.RefreshAllShownItem();
            }

            if (ManagedSingleton<ShopData>.Ins.NeedScroll)
            {
                // NeedScroll is a one-shot request, cleared before jumping to ScrollItemIndex.
                ManagedSingleton<ShopData>.Ins.NeedScroll = false;
                loopList.MovePanelToItemIndex(ManagedSingleton<ShopData>.Ins.ScrollItemIndex, 0);
            }            

            //商店日志
            foreach (var item in shop)
            {
                // Each listed commodity is logged with 1 whenever the tab is shown.
                if (!item.IsLimit)
                    Singleton<BackstageModule>.Ins.Goodslog(5, item.config.proto.Id, item.config.proto.PackName, item.config.costTypes[0][1], 1);
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Config_Update, RefreshShop);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_LimitTime_Active, OnLimitTimeActive);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Config_Update, RefreshShop);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_LimitTime_Active, OnLimitTimeActive);
        }

        protected override void OnHide()
        {
            // Every pooled row under content has its delegater cleared and unregistered before the
            // view hides.
            foreach (Transform transform in component.content.transform)
            {
                var item = transform.GetComponent<LoopListViewItem2>();
                if (item.Delegater != null)
                {
                    item.Delegater?.OnClear();
                    item.Delegater?.OnUnRegister();
                }
            }
            base.OnHide();
        }

        private void RefreshShop()
        {
            // Re-binds shown rows only; shop and stepCommodityList are rebuilt only in OnShow.
            loopList.RefreshAllShownItem();
        }

        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            if (listView == null || index < 0) return null;
            
            if (index == 0)
            {
                var item = listView.NewListViewItem("ShopTitleItem");
                item.transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("推荐");
                return item;
            }            
                        
            // Row index shifts past the title: with 3 commodities, rows 1 to 3 map to shop[0]
            // through shop[2].
            index -= 1;
            if (index <= shop.Count - 1)
            {
                CommodityInfo commodity = shop[index];
                if (commodity == null) return null;

                LoopListViewItem2 item = listView.NewListViewItem("ShopPackItem");

                // The delegater is created once per pooled item and reused; SetData rebinds it to
                // this row's commodity.
                if (item.Delegater == null)
                {
                    item.Delegater = new ShopPackItem(this, currencyItemObj, goodsItemObj, addItemObj, layoutItemObj);
                }
                item.Delegater.SetData(commodity);
                return item;
            }
            
            
            //商店道具
            index -= shop.Count;            
            // The remaining rows index step commodities: with 3 commodities, row 4 becomes 4-1-3 =
            // 0, so stepCommodityList[0].
            StepCommodityInfo member = stepCommodityList[index];
            if (member == null) return null;

            var itemObj = listView.NewListViewItem("ShopStepPackItem");

            if (itemObj.Delegater == null)
            {
                itemObj.Delegater = new ShopStepPackItem(this, currencyItemObj, stepGoodsItemObj, addItemObj);
            }
            itemObj.Delegater.SetData(member);
            return itemObj;
        }

        private void OnLimitTimeActive(object data)
        {
            // Only activated commodities whose proto ShopType is 1 refresh this list.
            if ((data as CommodityInfo).config.proto.ShopType == 1)
            {
                RefreshShop();
            }
        }
    }
}
