/*
 * Renders one goods slot of the Panacea shop and handles buying it. SetData binds a CommodityInfo,
 * starts listening for purchase success and draws the slot through LoadData. LoadData covers the
 * price from the first cost entry, the remaining purchase limit, the sold-out state, and a red
 * price when the Panacea balance is short. The buy button checks the limit and the balance locally
 * before sending a single-unit purchase request. The success event then either redraws this slot
 * or just re-checks affordability for other slots, and Clear must be called when the owning view
 * hides so that listener is dropped.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class HuiLuShopItem
    {
        /// <summary>
        /// Layout of the guild shop cell prefab, reused here for this shop.
        /// </summary>
        private GuildShopItemComponent component;
        /// <summary>
        /// Units already bought under the purchase limit; set only when the goods carry a limit
        /// type.
        /// </summary>
        private int buyCount;
        /// <summary>
        /// Price in Panacea for one unit, taken from the second value of the first cost entry.
        /// </summary>
        private int costCount;
        private UI.BaseView view;
        private CommodityInfo info;

        /// <summary>
        /// Clicking the item frame opens the prize item popup; clicking the slot's root button
        /// tries to buy.
        /// </summary>
        public HuiLuShopItem(Transform transform, UI.BaseView view)
        {
            this.view = view;
            component = new GuildShopItemComponent(transform);
            component.itemBg.OnClickEvent = OnBtnOpenItemPop;
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnBtnBuy;
        }

        public void Clear()
        {
            //清理之前移除掉监听
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(component.mTransform, isActive);
        }

        public void SetData(CommodityInfo info)
        {
            GameObjectUtil.SetActive(component.mTransform, true);
            //监听商店购买成功
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
            this.info = info;
            LoadData();
        }

        private void LoadData()
        {
            if (info.config.costTypes == null)
            {
                LogUtil.LogError($"消耗类型配置错误， id={info.config.proto.Id}");
                return;
            }

            // Only the first cost entry is read, and only its second value.
            costCount = info.config.costTypes[0][1];
            //剩余可购买数量不足，为0售罄
            bool canBuy = true;
            // A limit type of zero hides the limit text; otherwise remaining and total are shown,
            // e.g. limit 5 with 2 bought gives "3/5", and 5 bought marks the slot sold out.
            if (info.config.limitType != 0)
            {
                GameObjectUtil.SetActive(component.limitTxt, true);
                buyCount = 0;
                if (info.historyProto != null)
                {
                    buyCount = info.historyProto.Count;
                }

                component.limitTxt.text = $"{info.config.limitCount - buyCount}/{info.config.limitCount}";
                if (buyCount >= info.config.limitCount)
                {
                    canBuy = false;
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.limitTxt, false);
            }

            if (canBuy)
            {
                GameObjectUtil.SetActive(component.overTxt, false);
                GameObjectUtil.SetActive(component.costIcon, true);
                GameObjectUtil.SetActive(component.costNum, true);
                GameObjectUtil.SetActive(component.mask, false);
                component.itemIcon.Gray(false);

                view.LoadTex2d(UIAssetDefine.AtLoadItem +
                        BagData.Ins.GetItemBaseDB((int)CurrencyType.Panacea).icon,
                    component.costIcon);
                int holdCount = BagData.Ins.GetValues(CurrencyType.Panacea).ToInt();
                // The price turns red and the bgOn highlight is hidden when the balance cannot
                // cover one unit.
                if (costCount > holdCount)
                {
                    GameObjectUtil.SetActive(component.bgOn, false);
                    component.costNum.text = ColorUtil.GetColorStr(BigInt.ToString(costCount, 0, 2), "FF0000");
                }
                else
                {
                    GameObjectUtil.SetActive(component.bgOn, true);
                    component.costNum.text = BigInt.ToString(costCount, 0, 2);
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.costIcon, false);
                GameObjectUtil.SetActive(component.costNum, false);
                GameObjectUtil.SetActive(component.bgOn, false);
                GameObjectUtil.SetActive(component.overTxt, true);
                GameObjectUtil.SetActive(component.mask, true);
                component.itemIcon.Gray(true);
                component.overTxt.text = Lang.Ins.Get("售罄");
            }

            // The displayed prize is always the first prize entry; its quality picks the frame and
            // its amount text fills itemNum.
            ItemBaseDB itemBaseDB = BagData.Ins.GetItemBaseDB(info.config.prizeItemDatas[0].Id);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBaseDB.quality),
                component.itemBg.image);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.itemIcon);
            component.itemNum.text = info.config.prizeItemDatas[0].GetNumStr();
        }

        private void OnBtnBuy()
        {
            // Rejects with a tip when limitCount is nonzero and already reached, so no request is
            // sent.
            if (info.config.limitCount != 0 && buyCount >= info.config.limitCount)
            {
                TipsUtils.OpenLangTips("购买数量已达上限");
                return;
            }

            if (BagData.Ins.GetValues(CurrencyType.Panacea).ToInt() < costCount)
            {
                TipsUtils.OpenCommonItemLackTips((int)CurrencyType.Panacea, Lang.Ins.Get("{0}不足，无法购买"));
                return;
            }

            // Buys exactly one unit in the Panacea shop; the result comes back through
            // OnShopBuyOk.
            ShopRequester.Ins.ShopBuy(info.config.proto.Id, 1, (int)ShopType.Panacea);
        }

        /// <summary>
        /// 购买成功
        /// </summary>
        /// <param name="data">返回id</param>
        private void OnShopBuyOk(object data)
        {
            // The event payload is the bought commodity id; a match redraws this slot fully,
            // picking up the new history count.
            if ((int)data == info.config.proto.Id)
            {
                LoadData();
            }
            else
            {
                //检查购买消耗是否充足，不足则变红
                int holdCount = BagData.Ins.GetValues(CurrencyType.Panacea).ToInt();
                // For another slot's purchase only the red shortfall state is applied; this branch
                // never restores the normal price colour.
                if (costCount > holdCount)
                {
                    GameObjectUtil.SetActive(component.bgOn, false);
                    component.costNum.text = ColorUtil.GetColorStr(BigInt.ToString(costCount, 0, 2), "FF0000");
                }
            }
        }

        private void OnBtnOpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(info.config.prizeItemDatas[0].Id);
        }
    }
}
