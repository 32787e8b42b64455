/*
 * Drives one gift-bag row in a looping scroll list. SetData takes a SaleInfo and hides the row
 * when the sale is not on sale. Otherwise it fills the nested reward list from the owning window's
 * prize map, keyed by sale sub id, and switches between a sold-out mask and a price-and-limit
 * display. The buy button routes to a free claim, to a voucher popup that continues into
 * SDKHandler.Pay, or to a gold balance check before a request. OnRegister and OnUnRegister key an
 * event subscription and an HD marker on saleData.saleSubId, so SetData must run before
 * registration.
 */
using HotUpdate.UIExtern;
using HotUpdate;
using System.Collections.Generic;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
    //礼包界面
    public class GiftBagItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Cached so SetData can show or hide the whole row.
        /// </summary>
        private Transform transform;
        
        private Text priceTxt;
        private Text headLineTxt;
        private Text limitTxt;
        private Text txt;
        private Text Discounts;
        
        /// <summary>
        /// Null until SetData runs; every click handler, the event handler and registration read
        /// it.
        /// </summary>
        private SaleInfo saleData;
        private S3Button buyBtn;

        private Image overImage;
        private Image mask;
        private Image hdImage;
        private Image Discount;

        /// <summary>
        /// Nested list of reward cells; its factory always builds GiftCellItem, which the casts in
        /// SetColor and Setdefault rely on.
        /// </summary>
        private LoopScrollCellList cellGroup;
        /// <summary>
        /// Fetched once at initialization; it supplies the prize map and texture loading for this
        /// row.
        /// </summary>
        private EntrancePackageWindow win;
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            win = Singleton<WindowManager>.Ins.Get<EntrancePackageWindow>();

            cellGroup = transform.Find("infos/CellGroup").GetComponent<LoopScrollCellList>();
            priceTxt = transform.Find("buyBtn/MoneyTxt").GetComponent<Text>();
            headLineTxt = transform.Find("HeadlineBg/HeadlineTxt").GetComponent<Text>();
            limitTxt = transform.Find("buyBtn/LimitTxt").GetComponent<Text>();
            buyBtn = transform.Find("buyBtn").GetComponent<S3Button>();
            mask = transform.Find("infos/Mask").GetComponent<Image>();
            hdImage=transform.Find("HD").GetComponent<Image>();
            overImage = transform.Find("infos/Mask/overImage").GetComponent<Image>();
            txt = transform.Find("infos/Mask/overImage/overTxt").GetComponent<Text>();
            Discount = transform.Find("Discounts").GetComponent<Image>();
            Discounts = transform.Find("Discounts/DiscountsTxt").GetComponent<Text>();
            // The overlay label is localized once here because no later code changes it.
            txt.text = Singleton<Lang>.Ins.Get("已售罄");
            // Every nested cell is a GiftCellItem, so the foreach casts below hold for all of
            // them.
            cellGroup.SetItemLogicDelegate(() =>
            {
                return new GiftCellItem();
            });
            buyBtn.OnClickEvent = OnBuyOrFreeClcik;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            
            // Both calls read saleData.saleSubId, so this throws if SetData has not yet supplied a
            // SaleInfo.
            Singleton<EventModule>.Ins.WatchEvent(EventId.SALE_FREEGETSUCC, RefreshFreeCom);
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(97, saleData.saleSubId), hdImage.transform.gameObject);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            // Releases with the sub id that saleData holds now, so it pairs with OnRegister only
            // while the same SaleInfo is still set.
            Singleton<EventModule>.Ins.RemoveEvent(EventId.SALE_FREEGETSUCC, RefreshFreeCom);
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(97, saleData.saleSubId), hdImage.transform.gameObject);
        }
        private void RefreshFreeCom(object data)
        {
            // The event payload is unboxed as an int sub id; any other payload type throws
            // InvalidCastException.
            int index = (int)data;
            if (saleData.saleSubId == index)
            {
                // Logged for every event naming this sub id, before the limit branches decide what
                // to show.
                Singleton<BackstageModule>.Ins.Goodslog(3, saleData.saleSubId, saleData.saleName, saleData.salePrice, 1);//履历
                
                // Uses hasBuyCount as it stands when the event arrives, e.g. limit 3 with 3 bought
                // gives 0 left and takes the sold-out branch.
                if (saleData.saleLimit > 0 && saleData.saleLimit - saleData.hasBuyCount <= 0)
                {
                    GameObjectUtil.SetActive(priceTxt.transform.gameObject, false);
                    SetColor();
                    GameObjectUtil.SetActive(limitTxt.transform.gameObject, false);
                    GameObjectUtil.SetActive(mask.transform.gameObject, true);
                    // Unlike the sold-out branch in SetData, this path also loads the overlay
                    // texture; the null-conditional skips the load when no window was found.
                    string png = "common_framebg_zhuantaidi.png";
                    win?.LoadTex2d(UIAssetDefine.AtLoadCommon + png, overImage);
                }
                else if (saleData.saleLimit > 0 && saleData.saleLimit - saleData.hasBuyCount > 0)
                {
                    GameObjectUtil.SetActive(priceTxt.transform.gameObject, true);
                    GameObjectUtil.SetActive(limitTxt.transform.gameObject, true);
                    // Clears the cells' overlays in case the row was shown as sold out before.
                    Setdefault();
                    // Type 1 gets the daily label through Get; every other type uses DBGet. For
                    // example, limit 5 with 2 bought gives "3/5" after the label.
                    if (saleData.saleLimitType == 1)
                        limitTxt.text = saleData.saleLimit - saleData.hasBuyCount > 0 ? Singleton<Lang>.Ins.Get("每日限购:") +
                            (saleData.saleLimit - saleData.hasBuyCount).ToString() + "/" + saleData.saleLimit.ToString() : Singleton<Lang>.Ins.Get("每日限购:") + "0" + "/" + saleData.saleLimit.ToString();
                    else
                        limitTxt.text = saleData.saleLimit - saleData.hasBuyCount > 0 ? Singleton<Lang>.Ins.DBGet("限购:") +
                            (saleData.saleLimit - saleData.hasBuyCount).ToString() + "/" + saleData.saleLimit.ToString() : Singleton<Lang>.Ins.DBGet("限购:") + "0" + "/" + saleData.saleLimit.ToString();
                }
                else if (saleData.saleLimit == 0)
                {
                    // A limit of 0 means no purchase cap here, so only the limit label is hidden
                    // and the rest of the row is left as it is.
                    GameObjectUtil.SetActive(limitTxt.transform.gameObject, false);
                }
            }
        }

        /// <summary>
        /// Turns on the overlay in every reward cell to mark the bag sold out.
        /// </summary>
        private void SetColor()
        {
            foreach (GiftCellItem giftItem in cellGroup.GetAllCellItemDelegate())
            {
                giftItem.SetColor();
            }
        }
        
        /// <summary>
        /// Turns the reward overlays off again for a bag that can still be bought.
        /// </summary>
        private void Setdefault()
        {
            foreach (GiftCellItem giftItem in cellGroup.GetAllCellItemDelegate())
            {
                giftItem.Setdefault();
            }
        }
        /// <summary>
        /// 购买免费 点击
        /// </summary>
        private void OnBuyOrFreeClcik()
        {
            // A free claim takes priority over any price the sale also carries.
            if (saleData.saleFree > 0)
            {
                FreeGetClick();
            }
            else
            {
                OnBuyClcik();
            }
        }
        private void OnBuyClcik()
        {
            if (saleData.saleSell)
            {
                // A limit of 0 counts as unlimited; otherwise at least one purchase must remain,
                // e.g. limit 2 with 1 bought proceeds.
                if (saleData.saleLimit == 0 || saleData.saleLimit - saleData.hasBuyCount > 0)
                {
                    // A positive salePrice means real-money payment. The purchase then continues
                    // only if the popup calls back OnBuyContinue.
                    if(saleData.salePrice>0)//是否消耗的是充值货币
                    {
                        TipsUtils.OpenVoucherPopWindow(3, saleData.saleSubId, saleData.salePrice,0,OnBuyContinue);
                    }
                    else
                    {
                        //消耗钻石代币等价格
                        int costItemId = CurrencyUtil.GetCurrencyCount(CostType.Gold);
                        // The gold balance is a BigInt and is compared directly with saleCurrency.
                        BigInt katonCount = ManagedSingleton<BagData>.Ins.GetValues(costItemId);
                        if (katonCount < saleData.saleCurrency)
                        {
                            // The lack tip shows the item id with a localized insufficient-funds
                            // template.
                            TipsUtils.OpenCommonItemLackTips(costItemId, Singleton<Lang>.Ins.Get("{0}不足，无法购买"));
                        }
                        else
                        {
                            // Sent only once the balance covers saleCurrency.
                            BaseRequester<SaleGiftRequester>.Ins.SaleFreeGet(saleData.saleId, saleData.saleSubId);
                        }
                    }
                }
                else
                {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("商品已售罄"));
                }
            }
            else
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("商品停止出售,无法购买"));
            }
        }

        private void OnBuyContinue()
        {
            // When Pay returns false, the purchase falls back to a BuySale request; either way the
            // log call below runs.
            if (!SDKHandler.Pay(saleData.salePrice, 3, saleData.saleSubId, "", saleData.saleName))
            {
                BaseRequester<DebugRequester>.Ins.BuySale(saleData.saleId, saleData.saleSubId);
            }
            Singleton<BackstageModule>.Ins.Goodslog(3, saleData.saleSubId, saleData.saleName, saleData.salePrice, 2);
        }

        /// <summary>
        /// Checks saleFree again, so a direct call without a free sale shows the sold-out tip.
        /// </summary>
        private void FreeGetClick()
        {
            if (saleData.saleFree > 0)
            {
                BaseRequester<SaleGiftRequester>.Ins.SaleFreeGet(saleData.saleId, saleData.saleSubId);
            }
            else
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("商品已售罄"));
            }
        }

        public override void SetData(object data)
        {
            // The as-cast yields null for any other payload, and the next line would then throw.
            saleData = data as SaleInfo;
            if (saleData.saleSell)
            {
                GameObjectUtil.SetActive(transform.gameObject, true);
                // The indexer throws KeyNotFoundException if the window's prize map has no entry
                // for this sub id.
                Dictionary<int, List<CommonItemData>> dictionary = win.Data.GetPrizeInfo();
                cellGroup.SetDataList(dictionary[saleData.saleSubId]);
                headLineTxt.text = Singleton<Lang>.Ins.DBGet(saleData.saleName);

                // Count is tested first so that parmes[5] is read only when at least six entries
                // exist. The discount badge appears only for a non-empty sixth entry.
                if (saleData.parmes.Count<6 || saleData.parmes[5]==""||saleData.parmes[5]==null)
                {
                    GameObjectUtil.SetActive(Discount, false);
                }
                else 
                {
                    GameObjectUtil.SetActive(Discount, true);
                    Discounts.text = saleData.parmes[5];
                }

                // This sold-out branch does not load the overlay texture that RefreshFreeCom
                // loads.
                if (saleData.saleLimit > 0 && saleData.saleLimit - saleData.hasBuyCount <= 0)
                {
                    GameObjectUtil.SetActive(priceTxt.transform.gameObject, false);
                    SetColor();
                    GameObjectUtil.SetActive(limitTxt.transform.gameObject, false);
                    GameObjectUtil.SetActive(mask.transform.gameObject, true);
                }
                else
                {
                    // Every element is reset explicitly because this row may have shown a sold-out
                    // sale before.
                    GameObjectUtil.SetActive(mask.transform.gameObject, false);
                    GameObjectUtil.SetActive(priceTxt.transform.gameObject, true);
                    GameObjectUtil.SetActive(limitTxt.transform.gameObject, true);
                    Setdefault();
                    // Price order is salePrice, then saleCurrency, then free. For example, price 0
                    // and currency 300 gives the currency text at size 28.
                    if (saleData.salePrice > 0)
                    {
                        priceTxt.fontSize = 36;
                        priceTxt.text = saleData.salePrice.ToString() + Singleton<Lang>.Ins.Get("元");
                    }
                    else if (saleData.saleCurrency > 0)
                    {
                        priceTxt.fontSize = 28;
                        priceTxt.text = saleData.saleCurrency.ToString() + Singleton<Lang>.Ins.Get("钻石");
                    }
                    else
                    {
                        priceTxt.fontSize = 36;
                        priceTxt.text = Singleton<Lang>.Ins.Get("免费");
                    }

                    // Only limit types 1 and 0 get a label. Any other type, or a limit of 0, hides
                    // it. For example, type 0 with limit 5 and 2 bought shows "3/5".
                    if (saleData.saleLimit > 0 && saleData.saleLimitType == 1)
                        limitTxt.text = saleData.saleLimit - saleData.hasBuyCount > 0 ? Singleton<Lang>.Ins.Get("每日限购:") +
                            (saleData.saleLimit - saleData.hasBuyCount).ToString() + "/" + saleData.saleLimit.ToString() : Singleton<Lang>.Ins.Get("每日限购:") + "0" + "/" + saleData.saleLimit.ToString();
                    else if (saleData.saleLimit > 0 && saleData.saleLimitType == 0)
                        limitTxt.text = saleData.saleLimit - saleData.hasBuyCount > 0 ? Singleton<Lang>.Ins.Get("限购:") +
                            (saleData.saleLimit - saleData.hasBuyCount).ToString() + "/" + saleData.saleLimit.ToString() : Singleton<Lang>.Ins.Get("限购:") + "0" + "/" + saleData.saleLimit.ToString();
                    else
                        GameObjectUtil.SetActive(limitTxt.transform.gameObject, false);
                }
            }
            else
            {
                // A sale that is not selling hides the row but leaves the rest of its view
                // untouched.
                GameObjectUtil.SetActive(transform.gameObject, false);
            }
        }
    }
}
