/*
 * Drives one tile of the currency shop list, filled either from a PayDB top-up entry or from a
 * CommodityInfo shop entry. Each SetData overload clears the other source's field, so the event
 * handlers can tell which kind the tile shows. Filling sets the icon, background, amount, bonus
 * badge, VIP-exp hint and price, and binds the tile's S3Button click to the matching purchase
 * path. While shown, the tile watches buy-ok and pay-success events, and a matching event re-runs
 * SetData to redraw it.
 */
using AOT;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;

using SuperScrollView;

using System;

using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    // 商店唯一物品
    public class ShopCurrencyItem 
    {
        /// <summary>
        /// View wrapper built from the tile transform; every visual change goes through its fields.
        /// </summary>
        private ShopCurrencyItemComponent component;
        /// <summary>
        /// Set only by SetData(CommodityInfo) and cleared by SetData(PayDB). Non-null means the
        /// tile shows a shop commodity, which OnUnRegister, OnShopBuyOk, OnBtnBuy and OnBuyContinue
        /// rely on.
        /// </summary>
        private CommodityInfo commodityInfo;
        /// <summary>
        /// Counterpart of commodityInfo for top-up entries; OnPaySuccess only refreshes the tile
        /// while this is set.
        /// </summary>
        private PayDB payDb;

        /// <summary>
        /// Owning view, used to load textures into the tile's images.
        /// </summary>
        private BaseView win;
        public ShopCurrencyItem(Transform transform,BaseView win)
        {
            this.win = win;
            component = new ShopCurrencyItemComponent(transform);
        }

        public void OnRegister()
        {
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Pay_Success, OnPaySuccess);
        }

        public void OnUnRegister()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Pay_Success, OnPaySuccess);

            // Only SetData(CommodityInfo) registers the hD object. The release is therefore
            // skipped for top-up tiles, whose commodityInfo is null.
            if (commodityInfo != null)
            {
                Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((int)HDType.Currency, commodityInfo.id));
            }
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(component.mTransform, isActive);

            // Event watching follows visibility, so a hidden tile does not react to purchases.
            if (isActive)
            {
                OnRegister();
            }
            else
            {
                OnUnRegister(); 
            }
        }

        public void SetParent(Transform parent)
        {
            component.mTransform.SetParent(parent);
            // Transform.SetParent keeps the world transform by default, which can leave a non-unit
            // scale or a non-zero z under the new parent. Both are reset so the tile lies flat at
            // its prefab size.
            component.mTransform.localScale = Vector3.one;
            Vector3 localPos = component.mTransform.localPosition;
            localPos.z = 0;
            component.mTransform.localPosition = localPos;
        }

        public void SetData(PayDB payDb)
        {
            // Clearing commodityInfo makes OnShopBuyOk ignore this tile and OnUnRegister skip the
            // release, while payDb becomes the key OnPaySuccess matches against.
            commodityInfo = null;
            this.payDb = payDb;
            // The ad image, the currency-cost group and the hD object belong to commodity tiles
            // and are hidden here; the price text is shown instead.
            GameObjectUtil.SetActive(component.advertIma, false);
            GameObjectUtil.SetActive(component.cost, false);
            GameObjectUtil.SetActive(component.hD.gameObject, false);
            GameObjectUtil.SetActive(component.priceTxt, true);
            component.itemIcon.Gray(false);

            win.LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + payDb.showIcon, component.itemIcon);
            win.LoadTex2d(UIAssetDefine.AtLoadShop + payDb.background, component.bg);
            component.countTxt.text = BigInt.ToNumberStr(payDb.rechargeGold);
            // Bonus badge, chosen in order. If the recharge amount is not in
            // GlobalModule.chargeRmd and a first-charge bonus exists, that bonus is shown with the
            // discount text from Lang.DBGet. Otherwise a positive freeGold is shown with the gift
            // label. With neither, the badge is hidden. Example: firstChargeFreeGold 60 with an
            // amount absent from the list shows "+60".
            if (!GlobalModule.chargeRmd.Contains(payDb.rechargeAmount) && payDb.firstChargeFreeGold>0)
            {
                GameObjectUtil.SetActive(component.discounts, true);
                GameObjectUtil.SetActive(component.addCurrency, true);
                component.addValue.text = string.Format("+{0}", payDb.firstChargeFreeGold);
                component.discountsTxt.text = Singleton<Lang>.Ins.DBGet(payDb.discount);
                win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon, component.addCurrencyIcon);
                // The bonus text length changes, so the group's layout is rebuilt at once rather
                // than on Unity's next layout pass, keeping icon and text aligned in this frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(component.addCurrency.GetComponent<RectTransform>());
            }
            else if (payDb.freeGold > 0)
            {
                GameObjectUtil.SetActive(component.discounts, true);
                GameObjectUtil.SetActive(component.addCurrency, true);
                component.addValue.text = string.Format("+{0}", payDb.freeGold);
                component.discountsTxt.text = Singleton<Lang>.Ins.Get("赠送");
                win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon, component.addCurrencyIcon);
                LayoutRebuilder.ForceRebuildLayoutImmediate(component.addCurrency.GetComponent<RectTransform>());
            }
            else
            {
                GameObjectUtil.SetActive(component.discounts, false);
            }
            GameObjectUtil.SetActive(component.exp, true);
            // VIP exp is the recharge amount times GlobalModule.rmb2VipExp; for example, amount 30
            // at rate 10 shows "+300".
            component.expValue.text = string.Format("+{0}", payDb.rechargeAmount * GlobalModule.rmb2VipExp);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon, component.expIcon);
            component.priceTxt.text = string.Format("{0}{1}", Singleton<Lang>.Ins.Get("￥"), payDb.rechargeAmount);
            // The click first opens the voucher pop-up, and only its callback starts payment. If
            // SDKHandler.Pay returns false, DebugRequester.Pay is sent with the amount instead.
            // Goodslog is called with 1 when the tile is filled and with 2 when a payment is
            // started.
            component.mTransform.GetComponent<S3Button>().OnClickEvent = () =>
            {
                // 提示
                TipsUtils.OpenVoucherPopWindow(0, payDb.id, payDb.rechargeAmount, 0, ()=> 
                {
                    if (!SDKHandler.Pay(payDb.rechargeAmount, 0, payDb.id, "", payDb.commodityName))
                    {
                        BaseRequester<DebugRequester>.Ins.Pay(payDb.rechargeAmount);
                    }
                    Singleton<BackstageModule>.Ins.Goodslog(0, payDb.id, payDb.commodityName, payDb.rechargeAmount, 2);
                }); 
            };
            Singleton<BackstageModule>.Ins.Goodslog(0, payDb.id, payDb.commodityName, payDb.rechargeAmount, 1);
        }

        public void SetData(CommodityInfo info)
        {
            // The hD object is registered under an id built from the currency shop type and the
            // commodity id; OnUnRegister releases the same id.
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((int)HDType.Currency, info.id), component.hD.gameObject);
            commodityInfo = info;
            payDb = null;

            int itemId = 0;
            long itemCount = 0;
            // The displayed prize is the first entry of the Type/Value lists when Type has
            // entries, otherwise the first entry of Item.
            if (info.config.proto.Prize.Type.Count > 0)
            {
                itemId = info.config.proto.Prize.Type[0];
                itemCount = info.config.proto.Prize.Value[0];
            }
            else
            {
                itemId = info.config.proto.Prize.Item[0].Id;
                itemCount = info.config.proto.Prize.Item[0].Count;
            }

            // costTypes[0] is read as a [type, amount] pair. For a non-zero type, the player's
            // balance of that currency is compared with the amount. When the balance is short (for
            // example 40 against a price of 100), a plain frame background replaces the configured
            // one.
            if (info.config.costTypes[0][0] != 0)
            {
                int firstCurrencyType = CurrencyUtil.GetCurrencyCount(info.config.costTypes[0][0]);
                long currencyValue = ManagedSingleton<BagData>.Ins.GetValues(firstCurrencyType).ToLong();
                if (currencyValue < info.config.costTypes[0][1])
                {
                    win.LoadTex2d(UIAssetDefine.AtLoadShop + "frame_shangdian_wupindibai.png", component.bg);
                }
                else
                {
                    win.LoadTex2d(UIAssetDefine.AtLoadShop + info.config.proto.Background, component.bg);
                }
            }
            else
            {
                win.LoadTex2d(UIAssetDefine.AtLoadShop + info.config.proto.Background, component.bg);
            }
            // A configured showIcon takes precedence over the prize item's own icon.
            if (info.config.showIcon != null)
            {
                win.LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + info.config.showIcon[0], component.itemIcon);
            }
            else
            {
                win.LoadTex2dAndSetNative(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId).icon, component.itemIcon);
            }
            component.countTxt.text = BigInt.ToNumberStr(itemCount);

            if (string.IsNullOrEmpty(info.config.proto.Discount))
            {
                GameObjectUtil.SetActive(component.discounts, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.discounts, false);
                GameObjectUtil.SetActive(component.addCurrency, false);
                component.discountsTxt.text = info.config.proto.Discount;
            }
            GameObjectUtil.SetActive(component.advertIma, false);

            
            int curCount = 0;
            // Items with a free quota show remaining/total; FreeCount 3 with a history count of 1
            // ends the text in "2/3". Once the count reaches the quota, the icon is grayed and
            // clicks only show a tip. A missing history counts as zero uses.
            if (info.config.proto.FreeCount > 0)
            {
                if (info.historyProto != null)
                {
                    curCount = info.historyProto.Count;
                }
                GameObjectUtil.SetActive(component.priceTxt, true);
                GameObjectUtil.SetActive(component.advertIma, false);
                GameObjectUtil.SetActive(component.cost, false);
                if (curCount < info.config.proto.FreeCount)
                {
                    component.itemIcon.Gray(false);
                    component.priceTxt.text = Singleton<Lang>.Ins.Get("免费") + string.Format("{0}/{1}", info.config.proto.FreeCount - curCount, info.config.proto.FreeCount);
                    component.mTransform.GetComponent<S3Button>().OnClickEvent = () =>
                    {
                        // Free claims go straight to ShopBuy with count 1 and the first cost type.
                        BaseRequester<ShopRequester>.Ins.ShopBuy(info.config.proto.Id, 1, info.config.costTypes[0][0], 0);
                    };
                }
                else
                {
                    component.itemIcon.Gray(true);
                    component.priceTxt.text = Singleton<Lang>.Ins.Get("已售罄");
                    component.mTransform.GetComponent<S3Button>().OnClickEvent = () =>
                    {
                        TipsUtils.OpenTips("已售罄");
                    };
                }
            }
            else
            {
                component.itemIcon.Gray(false);
                // For paid items, a non-zero cost type shows the currency icon and amount in the
                // cost group. Type 0 instead shows the amount as price text with the currency
                // symbol.
                if (info.config.costTypes[0][0] != 0)
                {
                    GameObjectUtil.SetActive(component.cost, true);
                    GameObjectUtil.SetActive(component.priceTxt, false);

                    int firstCurrencyType = CurrencyUtil.GetCurrencyCount(info.config.costTypes[0][0]);
                    win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(firstCurrencyType).icon, component.costIma);
                    component.costTxt.text= BigInt.ToNumberStr(info.config.costTypes[0][1]);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(component.cost.GetComponent<RectTransform>());
                }
                else
                {
                    GameObjectUtil.SetActive(component.cost, false);
                    GameObjectUtil.SetActive(component.priceTxt, true);
                    component.priceTxt.text = string.Format("{0}{1}", Singleton<Lang>.Ins.Get("￥"), info.config.costTypes[0][1]);
                }
                // The click captures the id, type and amount of the first cost entry; OnBtnBuy
                // then chooses between real-money payment and an in-game currency purchase.
                component.mTransform.GetComponent<S3Button>().OnClickEvent = () => { OnBtnBuy(info.config.proto.Id, info.config.costTypes[0][0], info.config.costTypes[0][1]); };
                // Goodslog with 1 is sent only for commodities that are not limited.
                if (!commodityInfo.IsLimit)
                {
                    Singleton<BackstageModule>.Ins.Goodslog(5, commodityInfo.config.proto.Id, commodityInfo.config.proto.PackName, commodityInfo.config.costTypes[0][1], 1);
                }
            }

            // Prizes that already include VIP exp hide the exp hint. Otherwise the first cost
            // entry with type 0 supplies it as amount times rmb2VipExp, and with no such entry the
            // hint is hidden.
            if (info.config.proto.Prize != null && info.config.proto.Prize.Type != null && info.config.proto.Prize.Type.Contains((int)CurrencyType.VipExp))
            {
                GameObjectUtil.SetActive(component.exp, false);
                return;
            }
            for (int i = 0; i < info.config.costTypes.Count; i++)
            {
                if (info.config.costTypes[i][0] == 0)
                {
                    GameObjectUtil.SetActive(component.exp, true);
                    component.expValue.text = string.Format("+{0}", info.config.costTypes[i][1] * GlobalModule.rmb2VipExp);
                    win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon, component.expIcon);
                    return;
                }
            }
            GameObjectUtil.SetActive(component.exp, false);
        }

        /// <summary>
        /// For real money, prizes containing VIP exp skip the voucher pop-up and pay at once; other
        /// items open the pop-up with OnBuyContinue as its callback. Other cost types check the bag
        /// balance first: with 50 owned and a price of 80, a lack tip opens and no request is sent.
        /// </summary>
        private void OnBtnBuy(int id, int type, int count)
        {
            CostType costType = (CostType)type;
            if (costType == CostType.RMB)
            {
                if (commodityInfo.config.proto.Prize != null && commodityInfo.config.proto.Prize.Type != null && commodityInfo.config.proto.Prize.Type.Contains((int)CurrencyType.VipExp))
                {
                    OnBuyContinue();
                    return;
                }
                TipsUtils.OpenVoucherPopWindow((int)ShopType.Currency, commodityInfo.config.proto.Id, commodityInfo.config.costTypes[0][1], 0, OnBuyContinue);
                return;
            }
            int itemType = CurrencyUtil.GetCurrencyCount(costType);

            long itemCount = ManagedSingleton<BagData>.Ins.GetValues(itemType).ToLong();
            if (itemCount < count)
            {
                TipsUtils.OpenCommonItemLackTips(itemType, Singleton<Lang>.Ins.Get("{0}不足，无法购买"));
                return;
            }

            BaseRequester<ShopRequester>.Ins.ShopBuy(id, 1, type, 0);
        }

        /// <summary>
        /// Reads the price and id from commodityInfo rather than from arguments, so it must run
        /// only after SetData(CommodityInfo). A false result from SDKHandler.Pay falls back to
        /// DebugRequester.ShopRMBBuy, and Goodslog is then sent with 2.
        /// </summary>
        private void OnBuyContinue()
        {
            if (!SDKHandler.Pay(commodityInfo.config.costTypes[0][1],(int)ShopType.Currency, commodityInfo.config.proto.Id, "", commodityInfo.config.proto.PackName))
            {
                BaseRequester<DebugRequester>.Ins.ShopRMBBuy(commodityInfo.config.proto.Id, 0);
            }
            Singleton<BackstageModule>.Ins.Goodslog(5, commodityInfo.config.proto.Id, commodityInfo.config.proto.PackName, commodityInfo.config.costTypes[0][1], 2);
        }

        /// <summary>
        /// The event data is cast to int and compared with the commodity id, so only the bought
        /// tile redraws with its new free count or balance.
        /// </summary>
        private void OnShopBuyOk(object data)
        {
            if (commodityInfo != null)
            {
                if ((int)data == commodityInfo.id)
                {
                    SetData(commodityInfo);
                }
            }
        }

        /// <summary>
        /// Redraws the top-up tile when the paid BuyData id matches its entry, so the bonus badge
        /// is checked again against GlobalModule.chargeRmd.
        /// </summary>
        private void OnPaySuccess(object data)
        {
            if (payDb != null)
            {
                if ((data as BuyData).Id == payDb.id)
                {
                    SetData(payDb);
                }
            }
        }
    }

}
