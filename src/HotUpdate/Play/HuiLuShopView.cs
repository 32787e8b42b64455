/*
 * Shows the Panacea shop as two sections, weekly-limited goods and ordinary goods, plus the
 * player's Panacea balance. The constructor loads the view prefab and the shared shop cell prefab.
 * OnShow fetches the Panacea shop list and fills both sections from pools of HuiLuShopItem that
 * grow as needed and are reused across shows. Shop configuration updates redraw the goods and
 * currency changes redraw the balance. OnHide tells every pooled item to drop its purchase
 * listener, which SetData adds again on the next show.
 */
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using AOT;

namespace HotUpdate.Play
{
    public class HuiLuShopView : UIView
    {
        private HuiLuShopComponent component;
        /// <summary>
        /// Cell template assigned by the load callback; both sections instantiate it, so it must be
        /// set before goods are laid out.
        /// </summary>
        private GameObject shopItemObj;
        private List<CommodityInfo> commodityInfos;
        /// <summary>
        /// Pools kept across shows; cells past the current list length stay hidden.
        /// </summary>
        private List<HuiLuShopItem> dailyWeekGoodsList = new List<HuiLuShopItem>();
        private List<HuiLuShopItem> normalGoodsList = new List<HuiLuShopItem>();

        public HuiLuShopView()
        {
            LoadViewPrefab("HuiLu/HuiLuShop.prefab");
            LoadItemPrefab<GameObject>("UI/Guild/GuildShop/Item/GuildShopItem.prefab", (asset) =>
            {
                shopItemObj = asset;
            });
        }

        protected override void OnHide()
        {
            base.OnHide();
            foreach (var item in dailyWeekGoodsList)
            {
                item.Clear();
            }

            foreach (var item in normalGoodsList)
            {
                item.Clear();
            }
        }
    
        protected override void OnInited()
        {
            base.OnInited();
            component = new HuiLuShopComponent(Transform);
            component.help_Btn.OnClickEvent = () => { TipsUtils.OpenCommonRulePop(28); };
        }
        
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Lang.Ins.Get("藏宝阁");
            component.dailyWeekTitleTxt.text = Lang.Ins.Get("每周限购");
            component.normalTitleTxt.text = Lang.Ins.Get("一般商店");
        }
    
        protected override void OnRegister()
        {
            base.OnRegister();
            
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Config_Update, OnShopHotChangeData);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }
    
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Config_Update, OnShopHotChangeData);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }
    
        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets stretch the view to fill its parent.
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
            commodityInfos = ShopData.Ins.GetShopList(ShopType.Panacea);
            LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB((int)CurrencyType.Panacea).icon,
                component.currencyIcon);
            LoadGoods();
            LoadCost();
            
            // Forces the layout groups to resize now, so newly activated cells are placed in the
            // same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.content.GetComponent<RectTransform>());
        }

        private void LoadGoods()
        {
            LoadDailyWeekGoods();
            LoadNormalGoods();
        }

        private void LoadCost()
        {
            component.currencyNum.text = BagData.Ins.GetValues(CurrencyType.Panacea).ToString(2);
        }

        private void LoadDailyWeekGoods()
        {
            // Hides every pooled cell first; SetData reactivates only the ones that receive goods.
            foreach (var item in dailyWeekGoodsList)
            {
                item.SetActive(false);
            }
            
            // Same as limitType == 2; together with the normal filter, every commodity falls into
            // exactly one section.
            var list = commodityInfos.Where(x => x.config.limitType != 0 && x.config.limitType == 2).ToList();
            for (var i = 0; i < list.Count; i++)
            {
                // Grows the pool by one cell whenever index i has no cell yet; e.g. 3 existing
                // cells and 5 goods create two more.
                if (dailyWeekGoodsList.Count < i + 1)
                {
                    var itemObj = GameObject.Instantiate(shopItemObj, component.dailyWeekGroup.transform);
                    dailyWeekGoodsList.Add(new HuiLuShopItem(itemObj.transform, this));
                }
                dailyWeekGoodsList[i].SetData(list[i]);
            }
        }

        private void LoadNormalGoods()
        {
            foreach (var item in normalGoodsList)
            {
                item.SetActive(false);
            }
            
            // Equivalent to limitType != 2, the complement of the weekly filter.
            var list = commodityInfos.Where(x => x.config.limitType == 0 || x.config.limitType != 2).ToList();
            for (var i = 0; i < list.Count; i++)
            {
                if (normalGoodsList.Count < i + 1)
                {
                    var itemObj = GameObject.Instantiate(shopItemObj, component.normalGroup.transform);
                    normalGoodsList.Add(new HuiLuShopItem(itemObj.transform, this));
                }
                normalGoodsList[i].SetData(list[i]);
            }
            
            // The normal section title is hidden when there are no normal goods; the weekly title
            // is left as it is.
            GameObjectUtil.SetActive(component.normalTitle, list.Count > 0);
        }

        /// <summary>
        /// 商店数据改变
        /// </summary>
        private void OnShopHotChangeData()
        {
            // Redraws from commodityInfos as fetched in OnShow; ShopData is not queried again
            // here.
            LoadGoods();
        }
        
        private void OnCurrencyChange(object data)
        {
            // The payload is the changed currency type id; only Panacea changes touch the balance
            // text.
            var s = (int)data;
            if (s == (int)CurrencyType.Panacea)
                LoadCost();
        }
    }
}
