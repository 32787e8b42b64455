/*
 * Guild shop window. Each time it is shown, it fetches the Guild shop list from ShopData and
 * splits it into weekly-limited goods and everything else. Each group fills its own pooled list of
 * GuildShopItem rows, then the window shows the guild currency balance. Rows are cloned from the
 * item prefab loaded in the constructor and kept across shows: each load hides every pooled row,
 * then reactivates as many as needed and instantiates only the shortfall. While registered, the
 * window reloads goods on a shop config update, refreshes the balance on a currency change and
 * closes when the player leaves the guild. OnHide clears every row's buy-success subscription.
 */
using AOT;
using System.Collections.Generic;
using UnityEngine;
using HotUpdate.Event;
using UnityEngine.UI;
using System.Linq;
using HotUpdate.UIExtern;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class GuildShopWindow : DoWindow
    {
        // 每周限购商品列表
        private readonly List<GuildShopItem> dailyWeekGoodsList = new();
        // 一般商品列表
        private readonly List<GuildShopItem> normalGoodsList = new();

        private GuildShopComponent component;
        /// <summary>
        /// Assigned in the prefab load callback; LoadDailyWeekGoods and LoadNormalGoods clone it.
        /// </summary>
        private GameObject shopItemObj;
        /// <summary>
        /// Fetched in OnShow and reused by OnShopHotChangeData.
        /// </summary>
        private List<CommodityInfo> guildShop;

        public GuildShopWindow()
        {
            LoadViewPrefab("Guild/GuildShop/GuildShop.prefab");
            LoadItemPrefab<GameObject>("UI/Guild/GuildShop/Item/GuildShopItem.prefab", asset =>
            {
                shopItemObj = asset;
            });
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The window's whole RectTransform is registered as its only area, the main area.
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();

            component = new GuildShopComponent(Transform);

            component.quiBtn.OnClickEvent = Close;
            component.help_Btn.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonRulePop((int)RuleDescribeId.GUILD_SHOP);
            };
            component.currency.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop((int)ItemKey.Guild_Donate);
            };

        }

        protected override void OnShow()
        {
            base.OnShow();

            // Refetched on every show, so a reopened window reflects the current stock and
            // history.
            guildShop = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.Guild);

            LoadGoods();
            LoadCost();

            // Forces an immediate layout pass so the content size matches the rows activated in
            // this same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.content.GetComponent<RectTransform>());
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Config_Update, OnShopHotChangeData);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Cost_Change, OnGuildCostChange);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
        }
        /// <summary>
        /// Removes exactly the three handlers added in OnRegister, so each show and hide cycle
        /// leaves no duplicate listeners.
        /// </summary>
        protected override void OnUnRegister()
        {
            base.OnUnRegister();

            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Config_Update, OnShopHotChangeData);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Cost_Change, OnGuildCostChange);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);

        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.group_Txt.text = AOT.Singleton<Lang>.Ins.Get("神宝阁");
            component.dailyWeekTitleTxt.text = AOT.Singleton<Lang>.Ins.Get("每周限购");
            component.normalTitleTxt.text = AOT.Singleton<Lang>.Ins.Get("一般商店");
        }

        protected override void OnHide()
        {
            // Rows are not destroyed here, only unsubscribed; the pools are reused on the next
            // show.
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

        private void LoadGoods()
        {
            LoadDailyWeekGoods();
            LoadNormalGoods();
        }

        private void LoadCost()
        {
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB((int)ItemKey.Guild_Donate).icon, component.currencyIcon);
            // GuildCost is cast to double for BigInt.ToString; OnGuildCostChange repeats this
            // line.
            component.currencyNum.text = BigInt.ToString((double)ManagedSingleton<GuildInfoData>.Ins.GuildCost);
        }

        private void LoadDailyWeekGoods()
        {
            foreach (var item in dailyWeekGoodsList)
            {
                item.SetActive(false);
            }
            // Keeps only commodities whose limit type is DailyWeek.
            var arr = guildShop.Where(x => x.config.limitType != 0 && x.config.limitType == (int)ShopLimitType.DailyWeek).ToList();
            for (int i = 0; i < arr.Count; i++)
            {
                // Grows the pool on demand: with 3 pooled rows and 5 goods, rows 0 to 2 are reused
                // and 2 are instantiated; with 2 goods, row 2 stays hidden.
                if (dailyWeekGoodsList.Count < i + 1)
                {
                    var obj = Object.Instantiate(shopItemObj, component.dailyWeekGroup.transform);
                    dailyWeekGoodsList.Add(new GuildShopItem(obj.transform, this));
                }
                dailyWeekGoodsList[i].SetData(arr[i]);
            }
        }

        private void LoadNormalGoods()
        {
            foreach (var item in normalGoodsList)
            {
                item.SetActive(false);
            }
            // Everything that is not DailyWeek, including unlimited goods and other limit types,
            // which still show a limit counter in their rows.
            var arr = guildShop.Where(x => x.config.limitType == 0 || x.config.limitType != (int)ShopLimitType.DailyWeek).ToList();
            for (int i = 0; i < arr.Count; i++)
            {
                if (normalGoodsList.Count < i + 1)
                {
                    var obj = Object.Instantiate(shopItemObj, component.normalGroup.transform);
                    normalGoodsList.Add(new GuildShopItem(obj.transform, this));
                }
                normalGoodsList[i].SetData(arr[i]);
            }
            // The normal section title is shown only when at least one normal commodity exists.
            component.normalTitle.SetActive(arr.Count > 0);
        }


        private void OnShopHotChangeData()
        {
            // Reloads both groups from the list fetched at the last OnShow rather than fetching it
            // again.
            LoadGoods();
        }

        private void OnGuildCostChange()
        {
            component.currencyNum.text = BigInt.ToString((double)ManagedSingleton<GuildInfoData>.Ins.GuildCost);
        }
    }
}
