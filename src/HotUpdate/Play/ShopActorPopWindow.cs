/*
 * Shows a pop-up for time-limited actor packs, fed either by one CommodityInfo passed to
 * SwitchView or, when none is passed, by every limited-time commodity of pop type 4 that has not
 * ended and still has purchases left. With several candidates, a row of ShopLimitItem entries is
 * built in a coroutine, and their selection and removal callbacks lead back into LoadPackData and
 * RemoveItem. LoadPackData fills the actor art, pack name, price and a row of goods and currency
 * items with separator objects between them. Item prefabs are loaded in the constructor, and the
 * instances made from them are kept in pools that are hidden and reused, never destroyed. Buying
 * opens a voucher confirmation, then pays through the SDK or falls back to a direct request; on
 * the buy-ok event the window closes once no candidate remains and the shown commodity's limit has
 * ended.
 */
using AOT;
using HotUpdate.Event;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class ShopActorPopWindow : DoWindow
    {
        private ShopActorPopComponent component;
        private CommodityInfo commodity;
        private GameObject limitItemObj;
        private GameObject currencyItemObj;
        private GameObject goodsItemObj;
        private GameObject addItemObj;
        private GameObject layoutItemObj;
        /// <summary>
        /// Candidate commodities for the limit list; in the single-candidate case it is emptied
        /// again, which lets OnCommodityBuyOk close the window.
        /// </summary>
        private List<CommodityInfo> commodityInfos = new List<CommodityInfo>();
        /// <summary>
        /// The four pools below only ever grow; entries past the ones in use are hidden, not
        /// removed.
        /// </summary>
        private List<ShopLimitItem> shopLimitItems = new List<ShopLimitItem>();
        private List<GameObject> addImas = new List<GameObject>();
        private List<ShopPackCurrencyItem> currencyItems = new List<ShopPackCurrencyItem>();
        private List<ShopPackGoodsItem> goodsItems = new List<ShopPackGoodsItem>();
        /// <summary>
        /// Width of limitItemGroup, read once in OnInited; content wider than this is shifted by
        /// half the overflow in LoadLimitItems.
        /// </summary>
        private float width;

        /// <summary>
        /// The item prefab fields are only set when each load callback runs; LoadPackData and
        /// LoadLimitItems instantiate from them and so need those loads to have finished first.
        /// </summary>
        public ShopActorPopWindow()
        {
            LoadViewPrefab("Shop/ShopActorPop.prefab");
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopLimitItem.prefab", asset =>
            {
                limitItemObj = asset;
            });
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
            component = new ShopActorPopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.shopBuyBtn.OnClickEvent = OnCommodityBuy;
            // Read here, after the view exists, so later shows reuse the same measured width.
            width = component.limitItemGroup.GetComponent<RectTransform>().rect.width;
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // Paired with the RemoveEvent in OnUnRegister so the same handler is added and
            // removed.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Limit items get Clear and goods items get OnClear; currency items and separators are
            // only hidden on the next LoadPackData.
            foreach (var limitItem in shopLimitItems)
            {
                limitItem.Clear();
            }
            foreach (var item in goodsItems)
            {
                item.OnClear();
            }
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.tipsTxt.text = Singleton<Lang>.Ins.Get("我还能变得更强！");
        }
        /// <summary>
        /// A passed commodity is shown directly with the list hidden. Otherwise the filtered list
        /// decides: two or more build the list, exactly one is shown directly, and none loads
        /// nothing and leaves botContianer as it was.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Cleared first so a commodity passed in as data leaves the list empty for the buy-ok
            // close check.
            commodityInfos.Clear();
            if (data != null)
            {
                commodity = data as CommodityInfo;
                GameObjectUtil.SetActive(component.botContianer, false);
                LoadPackData();
            }
            else
            {
                RefreshlimitTimeList();
                if (commodityInfos.Count > 1)
                {
                    // Run as a coroutine on Bootstraps because LoadLimitItems waits one frame
                    // before it measures the content.
                    Bootstraps.Ins.StartCoroutine(LoadLimitItems());
                    GameObjectUtil.SetActive(component.botContianer, true);
                }
                else if (commodityInfos.Count == 1)
                {
                    commodity = commodityInfos[0];
                    // Taking the only candidate out of the list empties it, so OnCommodityBuyOk
                    // can close the window after the purchase.
                    commodityInfos.RemoveAt(0);
                    LoadPackData();
                    GameObjectUtil.SetActive(component.botContianer, false);
                }
            }
        }
        /// <summary>
        /// Keeps a commodity when its endTime is after the server time, its pop type is 4, and
        /// either it has no purchase history or fewer purchases than limitCount. Example: with
        /// limitCount 3, a history count of 2 is kept and a count of 3 is dropped.
        /// </summary>
        private void RefreshlimitTimeList()
        {
            commodityInfos.Clear();
            var shopList = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.LimitTime);
            if (shopList != null)
            {
                foreach (var commodity in shopList)
                {
                    if (commodity.endTime > Singleton<ServerTime>.Ins.Time && commodity.config.shopPopType == 4)
                    {
                        if (commodity.historyProto == null || commodity.config.limitCount > commodity.historyProto.Count)
                        {
                            commodityInfos.Add(commodity);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the current commodity. All pooled items are hidden first, then goods entries, an
        /// optional privilege entry and one currency entry per prize type are appended in that
        /// order. Each is followed by a separator, and SetAsLastSibling keeps their order in
        /// packGroup the same as the order they are appended.
        /// </summary>
        private void LoadPackData()
        {
            // The actor comes from GetActorId, which may follow a chain of prerequisite commodity
            // configs.
            var tempActorInfo = ManagedSingleton<ActorData>.Ins.GetActorByActorId(
                GetActorId(commodity.config));
            component.qualityTxt.text = UIConfigure.GetSpriteByQua(tempActorInfo.db.quality);
            component.actorName.text = "<color=#f7d152>" + "-" + "</color>" +
                                       Singleton<Lang>.Ins.DBGet(tempActorInfo.db.name);
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + tempActorInfo.db.shopShow, component.actorIma);
            component.titleTxt.text = Singleton<Lang>.Ins.DBGet(commodity.config.proto.PackName);
            foreach (var temp in currencyItems) temp.SetActive(false);
            foreach (var temp in goodsItems) temp.SetActive(false);
            foreach (var temp in addImas) GameObjectUtil.SetActive(temp, false);
            // Counts the entries shown so far; each entry turns on the separator with the same
            // index right after itself.
            int addIdx = 0;
            if (commodity.config.shopGroup != null)
            {
                for (int i = 0; i < commodity.config.shopGroup.Count; i++)
                {
                    // Pool grows by one only when index i has no item yet, so reopening with fewer
                    // groups reuses existing items.
                    if (goodsItems.Count < i + 1)
                    {
                        var obj = GameObject.Instantiate(goodsItemObj, component.packGroup.transform);
                        goodsItems.Add(new ShopPackGoodsItem(this, obj.transform, layoutItemObj));
                    }
                    goodsItems[i].SetActive(true);
                    goodsItems[i].SetAsLastSibling();
                    goodsItems[i].SetData(commodity.config.shopGroup[i], commodity.config.proto.Prize);
                    LoadAddIma(addIdx++);
                }
            }
            // Next free slot in currencyItems; the privilege item takes slot 0, so prize
            // currencies start at 1 when it is present.
            int index = 0;
            if (commodity.config.proto.PrivilegeType != 0)
            {
                if (currencyItems.Count < 1)
                {
                    var obj = GameObject.Instantiate(currencyItemObj, component.packGroup.transform);
                    currencyItems.Add(new ShopPackCurrencyItem(this, obj.transform));
                }
                currencyItems[0].SetActive(true);
                currencyItems[0].SetAsLastSibling();
                // Called with zero type and value and the privilege type; prize entries below pass
                // the reverse.
                currencyItems[0].SetData(0, 0, commodity.config.proto.PrivilegeType);
                LoadAddIma(addIdx++);
                index++;
            }
            // Type and Value are read with the same index, so Value needs at least as many entries
            // as Type.
            int prizeTypeCount = commodity.config.proto.Prize.Type.Count;
            for (int i = 0; i < prizeTypeCount; i++)
            {
                if (currencyItems.Count < index + 1)
                {
                    var obj = GameObject.Instantiate(currencyItemObj, component.packGroup.transform);
                    currencyItems.Add(new ShopPackCurrencyItem(this, obj.transform));
                }
                currencyItems[index].SetActive(true);
                currencyItems[index].SetAsLastSibling();
                currencyItems[index].SetData(commodity.config.proto.Prize.Type[i], commodity.config.proto.Prize.Value[i], 0);
                LoadAddIma(addIdx++);
                index++;
            }
            // Hides the separator after the last entry, leaving separators only between entries.
            if (addIdx > 0)
            {
                GameObjectUtil.SetActive(addImas[addIdx - 1], false);
            }

            //间距微调
            var spacingLayout = component.packGroup.GetComponent<HorizontalLayoutGroup>();
            // Spacing drops by 30 for each entry past two. Example: 1 entry gives 60, 2 give 30, 3
            // give 0, 4 give -30.
            spacingLayout.spacing = 30 - 30 * (addIdx - 2);
            // Rebuilds now so the new spacing and order are applied in this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.packGroup.GetComponent<RectTransform>());

            // costTypes[0][1] is the price used for display, payment and logging. Example: a price
            // of 30 with rmb2VipExp 10 shows "+300".
            component.expValue.text = string.Format("+{0}", commodity.config.costTypes[0][1] * GlobalModule.rmb2VipExp);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon,
                         component.expIcon);
            component.rMBTxt.text = Singleton<Lang>.Ins.Get("￥") + commodity.config.costTypes[0][1].ToString();
            // Logged each time a pack is shown; OnBuyContinue makes the same call with 2 as the
            // last argument.
            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 1);
        }
        /// <summary>
        /// Resolves recursively. Actor conditions give their parameter as the actor id, BuyShop
        /// conditions look up the referenced config and resolve that one, and anything else gives
        /// 1001. Example: A is BuyShop pointing at B, and B is Actor with 2005, so A resolves to
        /// 2005.
        /// </summary>
        private int GetActorId(CommodityConfig config)
        {
            if (config.conditionType == BuyConditionType.Actor)
            {
                return config.conditionParams;
            }
            else if (config.conditionType == BuyConditionType.BuyShop)
            {
                var preConfig = ManagedSingleton<ShopData>.Ins.GetCommodityConfigById(config.conditionParams);
                return GetActorId(preConfig);
            }
            else
            {
                return 1001;
            }
        }
        /// <summary>
        /// Makes sure separator addIdx exists, turns it on and moves it after the entry just
        /// appended.
        /// </summary>
        private void LoadAddIma(int addIdx)
        {
            if (addImas.Count < addIdx + 1)
            {
                var andObj = GameObject.Instantiate(addItemObj, component.packGroup.transform);
                addImas.Add(andObj.gameObject);
            }
            GameObjectUtil.SetActive(addImas[addIdx], true);
            addImas[addIdx].transform.SetAsLastSibling();
        }
        /// <summary>
        /// Hides every pooled limit item, sorts the candidates so the soonest-ending comes first,
        /// and fills and shows one item per candidate. It then selects the first one and waits a
        /// frame so the layout has the content's new width. When that width is larger than the
        /// viewport, the content is shifted by half the difference. Example: content 1200 and width
        /// 800 put x at 200.
        /// </summary>
        private IEnumerator LoadLimitItems()
        {
            foreach (var temp in shopLimitItems) temp.SetActive(false);
            //排序
            commodityInfos.Sort((x, y) =>
            {
                // The endTime difference is cast to int to give the sort order.
                return (int)(x.endTime - y.endTime);
            });
            for (int i = 0; i < commodityInfos.Count; i++)
            {
                if (shopLimitItems.Count < i + 1)
                {
                    GameObject obj = GameObject.Instantiate(limitItemObj, component.content.transform);
                    ShopLimitItem shopLimitItem = new ShopLimitItem(this, obj.transform, component.limitItemGroup,
                                                                    OnSelectChange, RemoveItem);
                    shopLimitItems.Add(shopLimitItem);
                }
                shopLimitItems[i].SetActive(true);
                shopLimitItems[i].SetData(commodityInfos[i]);
            }
            // Indexes the first pooled item, which exists because the callers only run this with
            // at least one candidate.
            shopLimitItems[0].SetSelected();
            var rect = component.content.transform as RectTransform;
            yield return null;
            if (rect.rect.width > width)
            {
                rect.anchoredPosition = new Vector2((rect.rect.width - width) / 2, 0);
            }
        }

        /// <summary>
        /// Only a single cost entry of type 0 is accepted; anything else logs an error and buys
        /// nothing. OnBuyContinue runs only if the voucher window calls it back.
        /// </summary>
        private void OnCommodityBuy()
        {
            if (commodity.config.costTypes == null)
            {
                LogUtil.LogError("没有配购买类型");
                return;
            }
            if (commodity.config.costTypes.Count > 1 || commodity.config.costTypes[0][0] != 0)
            {
                LogUtil.LogError("特权礼包只能配人民币购买");
                return;
            }
            TipsUtils.OpenVoucherPopWindow(5, commodity.config.proto.Id, commodity.config.costTypes[0][1], 0, OnBuyContinue);
        }
        private void OnBuyContinue()
        {
            // When SDKHandler.Pay returns false, the purchase goes straight to ShopRMBBuy; the log
            // call runs in both cases.
            if (!SDKHandler.Pay(commodity.config.costTypes[0][1], 5, commodity.config.proto.Id, "", commodity.config.proto.PackName)) BaseRequester<DebugRequester>.Ins.ShopRMBBuy(commodity.config.proto.Id);
            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 2);
        }
        private void OnCommodityBuyOk(object data)
        {
            // Closes only when the list is empty (a passed-in or single commodity, or all entries
            // removed) and the shown commodity's limit has ended.
            if (commodityInfos.Count == 0 && commodity.IsLimitEnd) Close();
        }
        private void OnSelectChange(CommodityInfo info)
        {
            commodity = info;
            LoadPackData();
        }
        /// <summary>
        /// Handed to each ShopLimitItem. It drops the entry and rebuilds the list; when the last
        /// entry goes, the list is left as it was.
        /// </summary>
        public void RemoveItem(CommodityInfo info)
        {
            commodityInfos.Remove(info);
            if (commodityInfos.Count == 0)
            {
                return;
            }
            Bootstraps.Ins.StartCoroutine(LoadLimitItems());
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers contentPanel as this window's pop area.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
