/*
 * Assist-point shop. On each show it reads the TeamDungeon list from ShopData, fills a reusable
 * pool of TeamShopItem views and shows the balance of item 25, whose icon also sits in the
 * currency button. A currency-change event refreshes the balance only for item 25. A shop-config
 * event rebuilds the goods from the stored list. The item template is loaded in the constructor
 * through a callback.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TeamShopWindow : DoWindow
    {
        private TeamShopComponent component;
        private GameObject shopItemObj;
        private List<TeamShopItem> goodsList = new List<TeamShopItem>();
        /// <summary>
        /// Goods for the current opening, replaced on each OnShow.
        /// </summary>
        private List<CommodityInfo> TeamShop;

        public TeamShopWindow()
        {
            LoadViewPrefab("Team/TeamShop.prefab");
            // shopItemObj is set when the load callback runs; LoadGoods instantiates from it when
            // it creates a view.
            LoadItemPrefab<GameObject>("UI/Guild/GuildShop/Item/GuildShopItem.prefab", (asset) => { shopItemObj = asset; });
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new TeamShopComponent(Transform);
            component.quiBtn.OnClickEvent = Close;
            // Help opens common rule pop 91, and the currency button opens the item pop for item
            // 25.
            component.help_Btn.OnClickEvent = () => { TipsUtils.OpenCommonRulePop(91); };
            component.currency.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(25); };
        }


        protected override void OnShow()
        {
            base.OnShow();
            TeamShop = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.TeamDungeon);
            LoadGoods();
            LoadCost();
            
            // Rebuild the layout now so the content size matches the goods just filled.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.content.GetComponent<RectTransform>());
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Shop_Config_Update, OnShopHotChangeData);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Shop_Config_Update, OnShopHotChangeData);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Singleton<Lang>.Ins.Get("助力商店");
            component.titleTxt.text = Singleton<Lang>.Ins.Get("助力商店");
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Clear each pooled item on hide; the views stay in the pool for the next opening.
            foreach (var item in goodsList)
            {
                item.Clear();
            }
        }

        private void LoadCost()
        {
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(25).icon, component.currencyIcon); 
            component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(25);
        }

        private void LoadGoods()
        {
            // Hide every view, then grow the pool only when a good has no view yet: with 3 pooled
            // views and 5 goods, indices 3 and 4 get new views.
            foreach (var item in goodsList)
            {
                item.SetActive(false);
            }
            for (int i = 0; i < TeamShop.Count; i++)
            {
                if (goodsList.Count < i + 1)
                {
                    var parent = Object.Instantiate(shopItemObj, component.group.transform);
                    goodsList.Add(new TeamShopItem(parent.transform, this));
                }
                goodsList[i].SetData(TeamShop[i]);
            }
        }
        
        /// <summary>
        /// Reuses TeamShop as read in OnShow; the list is not fetched again here.
        /// </summary>
        private void OnShopHotChangeData()
        {
            LoadGoods();
        }

        private void OnCurrencyChange(object data)
        {
            // The payload is the changed item id; other currencies are ignored.
            if ((int)data == 25)
            {
                component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(25);
            }
        }
    }
}
