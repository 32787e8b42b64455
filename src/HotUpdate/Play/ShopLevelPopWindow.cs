/*
 * Shows a level pack from the time-limited shop. The pack is either the commodity passed in, or
 * every time-limited commodity of pop type LevelPop that has not ended and still has purchases
 * left. Several offers are listed in a bottom strip of ShopLimitItem entries sorted by end time,
 * and choosing one reloads the panel. LoadPackData lays out a horizontal row of goods and currency
 * items joined by plus signs, drawn from pooled objects, then shows either a yuan price with VIP
 * exp or an in-game currency cost, plus the purchase-limit text. Buying runs through a voucher
 * prompt and then the pay call or a shop request; the buy-ok event redraws the limit text or
 * closes.
 */
using System.Collections;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopLevelPopWindow : DoWindow
    {
        ShopLevelPopComponent component;
        CommodityInfo commodity;

        /// <summary>
        /// Offers for the strip. It is empty when one offer is shown alone, which OnCommodityBuyOk
        /// checks before closing.
        /// </summary>
        List<CommodityInfo> commodityInfos = new List<CommodityInfo>();
        List<ShopLimitItem> shopLimitItems = new List<ShopLimitItem>();

        /// <summary>
        /// These five prefabs are loaded by callback in the constructor. Each stays null until its
        /// load completes, and the pools instantiate from them.
        /// </summary>
        GameObject limitItemObj;
        GameObject currencyItemObj;
        GameObject goodsItemObj;
        GameObject addItemObj;
        GameObject layoutItemObj;

        /// <summary>
        /// Pools for the row: plus signs, currency items and goods items. They are reused by index
        /// and hidden at the start of each LoadPackData.
        /// </summary>
        List<GameObject> addImas = new List<GameObject>();
        List<ShopPackCurrencyItem> currencyItems = new List<ShopPackCurrencyItem>();
        List<ShopPackGoodsItem> goodsItems = new List<ShopPackGoodsItem>();

        /// <summary>
        /// Visible width of limitItemGroup, compared with the strip content width after layout.
        /// </summary>
        float width;

        public ShopLevelPopWindow()
        {
            LoadViewPrefab("Shop/ShopLevelPop.prefab");
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopLimitItem.prefab", (asset) =>
            {
                limitItemObj = asset;
            });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackCurrencyItem.prefab", (asset) =>
            {
                currencyItemObj = asset;
            });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackGoodsItem.prefab", (asset) =>
            {
                goodsItemObj = asset;
            });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopAndItem.prefab", (asset) =>
            {
                addItemObj = asset;
            });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackLayoutItem.prefab", (asset) =>
            {
                layoutItemObj = asset;
            });
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopLevelPopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.shopBuyBtn.OnClickEvent = OnCommodityBuy;
            width = component.limitItemGroup.GetComponent<RectTransform>().rect.width;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }

        protected override void OnHide()
        {
            base.OnHide();
            foreach (var item in shopLimitItems)
                item.Clear();
            // Goods items are cleared with OnClear; no countdown runs in this window.
            foreach (var item in goodsItems)
                item.OnClear();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                // A passed commodity is shown alone, with the strip hidden.
                commodity = data as CommodityInfo;
                GameObjectUtil.SetActive(component.botContianer, false);
                LoadPackData();
            }
            else
            {
                RefreshlimitTimeList();
                // Unlike the diamond window, a single offer goes to commodityInfos[0];
                // an empty list closes the window.
                if (commodityInfos.Count == 0)
                {
                    Close();
                }
                else if (commodityInfos.Count > 1)
                {
                    Bootstraps.Ins.StartCoroutine(LoadLimitItems());
                    GameObjectUtil.SetActive(component.botContianer, true);
                }
                else
                {
                    commodity = commodityInfos[0];
                    commodityInfos.RemoveAt(0);
                    LoadPackData();
                    GameObjectUtil.SetActive(component.botContianer, false);
                }
            }

        }

        void RefreshlimitTimeList()
        {
            commodityInfos.Clear();
            var shopInfos = ShopData.Ins.GetShopList(ShopType.LimitTime);
            if (shopInfos != null)
            {
                foreach (var item in shopInfos)
                {
                    // An offer is kept when its end time is still ahead, its pop type is LevelPop,
                    // and it has no purchase history or a history count below limitCount. For
                    // example, with a limit of 3, 2 bought stays and 3 bought drops out.
                    if (item.endTime > ServerTime.Ins.Time && item.config.shopPopType == (int)ShopPopType.LevelPop)
                    {
                        if (item.historyProto == null || item.config.limitCount > item.historyProto.Count)
                        {
                            commodityInfos.Add(item);
                        }
                    }
                }
            }
        }

        IEnumerator LoadLimitItems()
        {
            foreach (var itm in shopLimitItems)
            {
                itm.SetActive(false);
            }

            // Soonest end first; entry 0 is then selected by default.
            commodityInfos.Sort((x, y) =>
            {
                return x.endTime.CompareTo(y.endTime);
            });

            for (int i = 0; i < commodityInfos.Count; i++)
            {
                if (shopLimitItems.Count < i + 1)
                {
                    var go = GameObject.Instantiate(limitItemObj, component.content.transform);
                    var item = new ShopLimitItem(this, go.transform, component.limitItemGroup, OnSelectChange, RemoveItem);
                    shopLimitItems.Add(item);
                }
                shopLimitItems[i].SetActive(true);
                shopLimitItems[i].SetData(commodityInfos[i]);
            }
            shopLimitItems[0].SetSelected();//默认第一个选中

            var rect = component.content.transform as RectTransform;
            // Waits one frame so the layout can size the new entries. A content 800 wide in a 600
            // group is then moved to x = 100, half the overflow.
            yield return null;
            if (rect.rect.width > width)
            {
                rect.anchoredPosition = new Vector2((rect.rect.width - width) / 2, 0);
            }
        }

        private void LoadPackData()
        {
            foreach (var item in currencyItems)
                item.SetActive(false);
            foreach (var item in goodsItems)
                item.SetActive(false);
            foreach (var item in addImas)
                GameObjectUtil.SetActive(item, false);

            // Counts every item placed in the row, since each is followed by a plus sign; after
            // the loops it equals the item count.
            int addIdx = 0;//加号标识
            //商品
            if (commodity.config.shopGroup != null)
            {
                for (int i = 0; i < commodity.config.shopGroup.Count; i++)
                {
                    if (goodsItems.Count < i + 1)
                    {
                        var go = GameObject.Instantiate(goodsItemObj, component.packGroup.transform);
                        goodsItems.Add(new ShopPackGoodsItem(this, go.transform, layoutItemObj));//实例化商品
                    }
                    goodsItems[i].SetActive(true);
                    // Moving each item and then its plus sign to the end, in turn, orders the row
                    // as goods, the VIP item, then prize currencies, whatever the pooled objects'
                    // earlier order.
                    goodsItems[i].SetAsLastSibling();
                    // Each goods item also receives the pack's Prize.
                    goodsItems[i].SetData(commodity.config.shopGroup[i], commodity.config.proto.Prize);
                    LoadAddIma(addIdx++);
                }
            }

            int curIdx = 0;//货币标识
            // A nonzero PrivilegeType adds one currency item that carries only that value, with
            // type and amount set to 0.
            if (commodity.config.proto.PrivilegeType != 0)//VIP，兼容原有逻辑，通过货币种类和数量传值
            {
                if (currencyItems.Count < curIdx + 1)
                {
                    var go = GameObject.Instantiate(currencyItemObj, component.packGroup.transform);
                    currencyItems.Add(new ShopPackCurrencyItem(this, go.transform));
                }
                currencyItems[curIdx].SetActive(true);
                currencyItems[curIdx].SetAsLastSibling();
                currencyItems[curIdx].SetData(0, 0, commodity.config.proto.PrivilegeType, "");
                LoadAddIma(addIdx++);
                curIdx++;
            }

            // Prize.Type and Prize.Value are read as parallel lists, giving one currency item per
            // index.
            int i1 = commodity.config.proto.Prize.Type.Count;
            for (int i = 0; i < i1; i++)
            {
                if (currencyItems.Count < curIdx + 1)
                {
                    var go = GameObject.Instantiate(currencyItemObj, component.packGroup.transform);
                    currencyItems.Add(new ShopPackCurrencyItem(this, go.transform));
                }
                currencyItems[curIdx].SetActive(true);
                currencyItems[curIdx].SetAsLastSibling();
                currencyItems[curIdx].SetData(commodity.config.proto.Prize.Type[i], commodity.config.proto.Prize.Value[i], 0, "");
                LoadAddIma(addIdx++);
                curIdx++;
            }
            //多余的加号隐藏
            if (addIdx > 0)
            {
                // The last plus sign has nothing after it, so it is hidden.
                GameObjectUtil.SetActive(addImas[addIdx - 1], false);
            }

            // Spacing drops by 30 for each item beyond two: 2 items give 30, 3 give 0 and 4 give
            // -30, so longer rows pack tighter.
            component.packGroup.GetComponent<HorizontalLayoutGroup>().spacing = 30 - 30 * (addIdx - 2);

            // Rebuilds right away so the group size reflects the items just shown or hidden,
            // instead of waiting for the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.packGroup.GetComponent<RectTransform>());

            if (!string.IsNullOrEmpty(commodity.config.proto.Discount))
            {
                GameObjectUtil.SetActive(component.discount, true);
                component.discountTxt.text = commodity.config.proto.Discount;
            }
            else
                GameObjectUtil.SetActive(component.discount, false);
            component.titleTxt.text = Lang.Ins.DBGet(commodity.config.proto.PackName);

            // costTypes[0] holds the currency type and the price. An RMB price shows yuan and VIP
            // exp, so a price of 6 with a factor of 10 gives "+60"; any other type shows the
            // currency amount and icon.
            if (commodity.config.costTypes[0][0] == (int)RewardType.RMB)
            {
                GameObjectUtil.SetActive(component.rMBTxt, true);
                GameObjectUtil.SetActive(component.currency, false);
                GameObjectUtil.SetActive(component.exp, true);

                component.rMBTxt.text = $"{Lang.Ins.Get("￥")}{commodity.config.costTypes[0][1]}";
                component.expValue.text = $"+{commodity.config.costTypes[0][1] * GlobalModule.rmb2VipExp}";
                LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB((int)RewardType.VipExp).icon, component.expIcon, null);
            }
            else
            {
                GameObjectUtil.SetActive(component.rMBTxt, false);
                GameObjectUtil.SetActive(component.currency, true);
                GameObjectUtil.SetActive(component.exp, false);

                // CurrencyUtil maps the cost type to the item id used for both the amount string
                // and the icon; a null string becomes empty.
                var cur = CurrencyUtil.GetCurrencyCount(commodity.config.costTypes[0][0]);
                component.currencyTxt.text = BagData.Ins.GetItemValueStr(cur, commodity.config.costTypes[0][1]) ?? "";
                LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB(cur).icon, component.currencyIcon, null);
            }
            RefreshLimitTxt();
            BackstageModule.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 1);
        }

        void LoadAddIma(int addIdx)
        {
            if (addImas.Count < addIdx + 1)
            {
                var go = GameObject.Instantiate(addItemObj, component.packGroup.transform);
                addImas.Add(go.gameObject);
            }
            GameObjectUtil.SetActive(addImas[addIdx], true);
            addImas[addIdx].transform.SetAsLastSibling();
        }

        void RefreshLimitTxt()
        {
            // Remaining purchases are limitCount minus the history count, with no history counted
            // as 0, so a limit of 5 with 2 bought reads (3/5). Daily and weekly limits get their
            // own wording, and any other limit type uses the per-account text.
            int buyCount = 0;
            if (commodity.historyProto != null)
            {
                buyCount = commodity.historyProto.Count;
            }
            if (commodity.config.limitType == (int)LimitType.Day)
            {
                component.limitTxt.text = string.Format(Lang.Ins.Get("每日限购（{0}/{1}）"), commodity.config.limitCount - buyCount, commodity.config.limitCount);
            }
            else if (commodity.config.limitType == (int)LimitType.Week)
            {
                component.limitTxt.text = string.Format(Lang.Ins.Get("每周限购（{0}/{1}）"), commodity.config.limitCount - buyCount, commodity.config.limitCount);
            }
            else
            {
                component.limitTxt.text = string.Format(Lang.Ins.Get("每个账户限购（{0}/{1}）"), commodity.config.limitCount - buyCount, commodity.config.limitCount);
            }
        }

        void OnSelectChange(CommodityInfo info)
        {
            commodity = info;
            LoadPackData();
        }

        public void RemoveItem(CommodityInfo info)
        {
            // Called by a strip entry; with nothing left, the strip is not rebuilt.
            commodityInfos.Remove(info);
            if (commodityInfos.Count == 0)
            {
                return;
            }
            Bootstraps.Ins.StartCoroutine(LoadLimitItems());
        }

        private void OnCommodityBuy()
        {
            // Stops with an error log when no cost type is configured, before the voucher window
            // opens.
            if (commodity.config.costTypes == null)
            {
                LogUtil.LogError("没有配购买类型");
                return;
            }
            TipsUtils.OpenVoucherPopWindow((int)ShopType.LimitTime, commodity.config.proto.Id,
                commodity.config.costTypes[0][1], 0, OnBuyContinue);
        }

        void OnBuyContinue()
        {
            // RMB goes through SDKHandler.Pay and falls back to DebugRequester.ShopRMBBuy when Pay
            // returns false.
            if (commodity.config.costTypes[0][0] == (int)RewardType.RMB)
            {
                if (!SDKHandler.Pay(commodity.config.costTypes[0][1], (int)ShopType.LimitTime, commodity.config.proto.Id, "", commodity.config.proto.PackName))
                {
                    BaseRequester<DebugRequester>.Ins.ShopRMBBuy(commodity.config.proto.Id, 0);
                }
            }
            else
            {
                // Other currencies are checked first. If the player has too little, a tip is shown
                // and the method returns before the request and the log.
                if (!TipsUtils.CheckItemEnough(CurrencyUtil.GetCurrencyCount(commodity.config.costTypes[0][0]), commodity.config.costTypes[0][1], true, Lang.Ins.Get("{0}不足，无法购买")))
                {
                    return;
                }
                // Sends the pack id, 1 and the cost type.
                BaseRequester<ShopRequester>.Ins.ShopBuy(commodity.config.proto.Id, 1, commodity.config.costTypes[0][0]);
            }
            BackstageModule.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 2);
        }

        void OnCommodityBuyOk(object data)
        {
            // In single-offer mode, an offer whose limit has ended closes the window; otherwise
            // only the limit text is redrawn.
            if (commodityInfos.Count == 0 && commodity.IsLimitEnd)
                Close();
            else
                RefreshLimitTxt();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
