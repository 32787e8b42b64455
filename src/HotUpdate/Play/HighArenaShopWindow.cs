/*
 * Runs the high-arena shop window on the guild shop prefab, split into a weekly-limited section
 * and a normal section, with the balance of currency item 27 in the header. OnShow takes the
 * HighArena shop list from ShopData and fills both sections from pools of HighArenaShopItem
 * objects built from the item prefab. A shop config update refills both sections, while a change
 * to item 27 refreshes only the balance text. Hiding the window clears every pooled item, and
 * leaving the guild closes it.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HighArenaShopWindow : DoWindow
    {
        private List<CommodityInfo> guildShop;
        private List<HighArenaShopItem> dailyWeekGoodsList = new List<HighArenaShopItem>();
        private List<HighArenaShopItem> normalGoodsList = new List<HighArenaShopItem>();
        private GuildShopComponent component;
        private GameObject shopItemObj;

        public HighArenaShopWindow()
        {
            LoadViewPrefab("Guild/GuildShop/GuildShop.prefab");
            // The loaded asset is kept in shopItemObj, and every new pooled entry is instantiated
            // from it.
            LoadItemPrefab<GameObject>("UI/Guild/GuildShop/Item/GuildShopItem.prefab", asset =>
            {
                shopItemObj = asset;
            });
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            this.component = new GuildShopComponent(this.Transform);
            this.component.quiBtn.OnClickEvent = Close;
            this.component.help_Btn.OnClickEvent = () => { TipsUtils.OpenCommonRulePop(28); };
            this.component.currency.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(27);
            };
        }

        protected override void OnShow()
        {
            base.OnShow();

            guildShop = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.HighArena);
            this.LoadGoods();
            this.LoadCost();
            // Forces layout right after the goods are placed, so the content size matches the new
            // entries in the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.content.GetComponent<RectTransform>());
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Config_Update, this.OnShopHotChangeData);
            // Currency changes are watched through a dynamic event keyed by item 27; OnUnRegister
            // builds the same key to remove it.
            Singleton<EventModule>.Ins.WatchEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.CurrencyChangeEventKey, 27), this.OnGuildCostChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Config_Update, this.OnShopHotChangeData);
            Singleton<EventModule>.Ins.RemoveEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.CurrencyChangeEventKey, 27), this.OnGuildCostChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Singleton<Lang>.Ins.Get("威望商城");
            component.dailyWeekTitleTxt.text = Singleton<Lang>.Ins.Get("每周限购");
            component.normalTitleTxt.text = Singleton<Lang>.Ins.Get("一般商店");
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Clear runs on every pooled item, hidden or not, but the pools are kept for the next
            // show.
            foreach (var item in dailyWeekGoodsList)
            {
                item.Clear();
            }
            foreach (var item in normalGoodsList)
            {
                item.Clear();
            }
        }

        private void LoadGoods()
        {
            this.LoadDailyWeekGoods();
            this.LoadNormalGoods();

        }

        private void LoadCost()
        {
            this.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(27).icon, this.component.currencyIcon);
            this.component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(27);
        }
        private void LoadDailyWeekGoods()
        {
            // Every pooled entry is hidden first, and only the first targetItems.Count entries get
            // new data, so entries left over from a longer previous list stay hidden. The pool
            // grows when needed and never shrinks.
            foreach (var item in dailyWeekGoodsList)
            {
                item.SetActive(false);
            }
            // The condition reduces to limitType == 2, so the weekly section holds exactly the
            // goods with limit type 2.
            var targetItems = guildShop.Where(x => x.config.limitType != 0 && x.config.limitType == 2).ToList();
            for (int i = 0; i < targetItems.Count; i++)
            {
                // Example: with 3 pooled entries and 5 goods, indices 3 and 4 each create a new
                // entry under dailyWeekGroup.
                if (dailyWeekGoodsList.Count < i + 1)
                {
                    var newItemObj = GameObject.Instantiate(shopItemObj, this.component.dailyWeekGroup.transform);
                    dailyWeekGoodsList.Add(new HighArenaShopItem(newItemObj.transform, this));

                }

                dailyWeekGoodsList[i].SetData(targetItems[i]);
            }
        }
        private void LoadNormalGoods()
        {
            foreach (var item in normalGoodsList)
            {
                item.SetActive(false);
            }
            // This condition reduces to limitType != 2, the complement of the weekly filter, so
            // each commodity lands in exactly one section.
            var targetItems = guildShop.Where(x => x.config.limitType == 0 || x.config.limitType != 2).ToList();
            for (int i = 0; i < targetItems.Count; i++)
            {
                if (normalGoodsList.Count < i + 1)
                {
                    var newItemObj = GameObject.Instantiate(shopItemObj, this.component.normalGroup.transform);
                    normalGoodsList.Add(new HighArenaShopItem(newItemObj.transform, this));

                }

                normalGoodsList[i].SetData(targetItems[i]);
            }
            component.normalTitle.SetActive(targetItems.Count > 0);
        }

        private void OnShopHotChangeData()
        {
            LoadGoods();
        }
        private void OnGuildCostChange()
        {
            this.component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(27);
        }
    }
}
