/*
 * Drives one reused cell of the ring dungeon shop list for a CommodityInfo. It shows the prize
 * item's icon, quality frame and amount, the remaining purchase limit, and the price or a sold-out
 * state, and it sends a buy request when tapped. SetData sets up the prize part and then calls
 * OnShopBuyOk with the commodity's own id, which runs RefreshCom for the price and limit display.
 * While registered, the cell listens for currency changes and purchase confirmations. It refreshes
 * only when an event concerns its own cost currency or commodity id, and OnUnRegister removes both
 * handlers.
 */
namespace HotUpdate.Play
{
    using HotUpdate.Event;
    using HotUpdate.UI;
    using HotUpdate.UIExtern;
    using Pb;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 戒灵副本商店item
    /// </summary>
    public class DungeonRingShopItem : LoopScrollCellItemDelegate
    {
        Transform transform;
        /// <summary>
        /// Stored through an as-cast to DungeonRingShopWindow. It is used to load textures.
        /// </summary>
        DungeonRingShopWindow win;

        private CommodityInfo commodityInfo;

        private S3Button bg;
        private Image iconBgImg;
        private S3Button iconImg;
        private Image maskImg;
        private Image sIconImg;
        private Text priceTxt;
        private Text buyNumTxt;
        private Text numTxt;

        /// <summary>
        /// Prize item id chosen in SetData. OpenCurr also uses it for the item popup.
        /// </summary>
        private int itemId;
        //可购买颜色
        private Color canBuyColor = new Color(0.5137f, 0.2352f, 0.2274f, 1);
        //已售罄颜色
        private Color buyOverColor = new Color(0.5f, 0.22f, 0.22f, 1);

        public DungeonRingShopItem(BaseWindow basewin)
        {
            win = basewin as DungeonRingShopWindow;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            InitCom(transform);
        }

        private void InitCom(Transform transform)
        {
            this.transform = transform;
            bg = this.transform.Find("Bg").GetComponent<S3Button>();
            iconBgImg = this.transform.Find("Icon_BgImg").GetComponent<Image>();
            iconImg = this.transform.Find("IconImg").GetComponent<S3Button>();
            maskImg = this.transform.Find("MaskImg").GetComponent<Image>();
            sIconImg = this.transform.Find("sIconImg").GetComponent<Image>();
            priceTxt = this.transform.Find("PriceTxt").GetComponent<Text>();
            buyNumTxt = this.transform.Find("BuyNumTxt").GetComponent<Text>();
            numTxt = this.transform.Find("NumTxt").GetComponent<Text>();
            // Tapping the icon opens the item popup. Tapping the background runs the buy flow.
            iconImg.OnClickEvent = () => { OpenCurr(); };
            bg.OnClickEvent = OnBtnBuy;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // These two handlers are removed again in OnUnRegister, so the cell only reacts while
            // it is registered.
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
        }

        public override void SetData(object info)
        {
            base.SetData(info);
            commodityInfo = info as CommodityInfo;
            // The sold-out mask is cleared for each new record. RefreshCom turns it back on only
            // in its sold-out branch.
            GameObjectUtil.SetActive(maskImg, false);
            // The prize comes from the first Item entry with its Count. Failing that, it comes
            // from the first Type entry, paired with Value[0]. If both lists are empty, itemId
            // keeps its previous value.
            if (commodityInfo.config.proto.Prize.Item.Count > 0)
            {
                itemId = commodityInfo.config.proto.Prize.Item[0].Id;
                numTxt.text = BagData.Ins.GetItemValueStr(itemId, commodityInfo.config.proto.Prize.Item[0].Count);
            }
            else if(commodityInfo.config.proto.Prize.Type.Count > 0)
            {
                itemId = commodityInfo.config.proto.Prize.Type[0];
                numTxt.text = BagData.Ins.GetItemValueStr(itemId, commodityInfo.config.proto.Prize.Value[0]);
            }
            ItemBaseDB itemDb = BagData.Ins.GetItemBaseDB(itemId);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + itemDb.icon, iconImg.image, null);
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDb.quality), iconBgImg, null);
            // Passing the commodity's own id always satisfies OnShopBuyOk's id check, so this call
            // simply forces RefreshCom.
            OnShopBuyOk(commodityInfo.config.proto.Id);
        }

        private void RefreshCom()
        {
            // bSoldOut becomes true when the limit is used up, or later when the price can't be
            // paid. It picks the background frame at the end.
            bool bSoldOut = false;
            //是否有售罄
            if (commodityInfo.config.limitType != 0)
            {
                GameObjectUtil.SetActive(buyNumTxt, true);
                // Remaining is the limit minus the history count. For example, limit 5 with 2
                // bought shows "3/5". Zero or less counts as sold out. When limitType is 0, the
                // limit text is hidden.
                int count = commodityInfo.config.limitCount;
                if (commodityInfo.historyProto != null)
                {
                    count -= commodityInfo.historyProto.Count;
                }
                buyNumTxt.text = count + "/" + commodityInfo.config.limitCount;
                if (count <= 0)
                {
                    bSoldOut = true;
                }
            }
            else
            {
                GameObjectUtil.SetActive(buyNumTxt, false);
            }
            // The price text sits at x 34 next to the currency icon and moves to 16 for the
            // sold-out label. The position is written back after both branches.
            Vector2 priceTxtVec2 = priceTxt.rectTransform.anchoredPosition;
            priceTxtVec2.x = 34;

            //是否免费
            if (commodityInfo.config.costTypes != null && !bSoldOut)
            {
                if (commodityInfo.config.costTypes.Count >= 1)
                {
                    priceTxt.text = string.Format("{0}", commodityInfo.config.costTypes[0][1]);
                    win.LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB(CurrencyUtil.GetCurrencyCount((CostType)commodityInfo.config.costTypes[0][0])).icon, sIconImg, null);
                    // bSoldOut now also means the price can't be paid. The price turns red and the
                    // icon grays, and the frame below switches like a real sell-out, but the mask
                    // stays hidden.
                    bSoldOut = !CurrencyUtil.IsFullCurrency((CostType)Convert.ToInt32(commodityInfo.config.costTypes[0][0]), commodityInfo.config.costTypes[0][1]);
                    priceTxt.color = bSoldOut ? Color.red : canBuyColor;
                    sIconImg.Gray(bSoldOut);
                    GameObjectUtil.SetActive(sIconImg, true);

                }
            }
            else
            {
                priceTxt.text = Lang.Ins.Get("售罄");
                priceTxt.color = buyOverColor;
                GameObjectUtil.SetActive(maskImg, true);
                GameObjectUtil.SetActive(sIconImg, false);

                priceTxtVec2.x = 16;
            }

            priceTxt.rectTransform.anchoredPosition = priceTxtVec2;

            // The frame file name ends in 1 when bSoldOut is set and 2 otherwise.
            win.LoadTex2d(string.Format("{0}framebg_mpxt_huowukuang{1}.png", UIAssetDefine.AtLoadCommon, bSoldOut ? 1 : 2), bg.image, null);
        }

        //打开货币来源界面
        private void OpenCurr()
        {
            TipsUtils.OpenCommonItemPop(itemId);
        }

        /// <summary>
        /// data is the currency value carried by the event. The cell refreshes only when it equals
        /// the value derived from its first cost entry, so other currency changes are ignored.
        /// </summary>
        private void OnCurrencyChange(object data)
        {
            int currencyType = (int)data;
            if (commodityInfo.config.costTypes == null || commodityInfo.config.costTypes.Count < 1)
                return;
            int costType = CurrencyUtil.GetCurrencyCount((CostType)commodityInfo.config.costTypes[0][0]);
            if (currencyType == costType)
            {
                RefreshCom();
            }
        }

        #region 事件
        private void OnBtnBuy()
        {
            // The limit is checked before the cost, so a capped item shows a tip and sends
            // nothing.
            if (commodityInfo.IsLimit)
            {
                //售罄
                TipsUtils.OpenTips(Lang.Ins.Get("物品已达购买上限"));
                return;
            }
            // With true, CheckItemEnough shows the formatted shortage message when the cost can't
            // be paid, and the purchase stops there.
            if (false == TipsUtils.CheckItemEnough(CurrencyUtil.GetCurrencyCount((CostType)commodityInfo.config.costTypes[0][0]), commodityInfo.config.costTypes[0][1], true,
                Lang.Ins.Get("{0}不足，无法购买")))
                return;
            // Requests quantity 1 of this commodity, paying with the first cost entry's type. The
            // display updates when Shop_Commodity_Buy_Ok returns this id.
            BaseRequester<ShopRequester>.Ins.ShopBuy(commodityInfo.config.proto.Id, 1,
               commodityInfo.config.costTypes[0][0], 0);
        }

        private void OnShopBuyOk(object data)
        {
            // Every registered cell receives every purchase confirmation. The id match limits the
            // refresh to the cell that sold the item.
            int mark = (int)data;
            if (mark == commodityInfo.config.proto.Id)
            {
                RefreshCom();
            }
        }
        #endregion
    }
}
