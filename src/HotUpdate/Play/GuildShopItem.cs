/*
 * Drives one purchasable row of the guild shop. SetData stores a CommodityInfo, subscribes to the
 * buy-success event and calls LoadData, which draws the purchase-limit counter, the price and the
 * prize from that info. Clicking the row runs OnBtnBuy, which checks the remaining purchases and
 * the guild currency before sending a ShopBuy request. Clicking the item background opens the
 * prize popup. buyCount and costCount are cached by LoadData and read by both the click and event
 * handlers, so SetData must run before the row is used; Clear drops the event subscription.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class GuildShopItem
    {
        private GuildShopItemComponent component;
        /// <summary>
        /// Purchases already made, taken from historyProto by LoadData; it is only updated when
        /// limitType is nonzero, but OnBtnBuy reads it whenever limitCount is nonzero.
        /// </summary>
        private int buyCount;
        /// <summary>
        /// Price read from index 1 of the first costTypes entry; for an entry {x, 50} it is 50.
        /// </summary>
        private int costCount;

        private HotUpdate.UI.BaseView view;
        private CommodityInfo info;

        /// <summary>
        /// The view is kept only to load textures through; the root S3Button buys, and the item
        /// background opens the prize popup.
        /// </summary>
        public GuildShopItem(Transform transform, HotUpdate.UI.BaseView view)
        {
            this.view = view;
            component = new GuildShopItemComponent(transform);
            component.itemBg.OnClickEvent = OnBtnOpenItemPop;
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnBtnBuy;
        }

        public void Clear()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(component.mTransform, isActive);
        }

        public void SetData(CommodityInfo info)
        {
            GameObjectUtil.SetActive(component.mTransform, true);
            // Subscribed before LoadData so a later purchase of any commodity re-evaluates this
            // row.
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
            this.info = info;
            LoadData();
        }

        private void LoadData()
        {
            // On a missing cost config this logs and returns, leaving the row's previous contents
            // and cached counts unchanged.
            if (info.config.costTypes == null)
            {
                LogUtil.LogError($"消耗类型配置错误， id={info.config.proto.Id}");
                return;
            }

            costCount = info.config.costTypes[0][1];
            bool canBuy = true;
            //限购次数
            if (info.config.limitType != 0)
            {
                component.limitTxt.SetActive(true);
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
                component.limitTxt.SetActive(false);
            }
            // 设置内容
            if (canBuy)
            {
                component.overTxt.SetActive(false);
                component.costIcon.SetActive(true);
                component.costNum.SetActive(true);
                component.mask.SetActive(false);
                component.itemIcon.Gray(false);

                view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB((int)ItemKey.Guild_Donate).icon, component.costIcon);
                // Equality counts as affordable: with GuildCost 50 and price 50 the price shows
                // normally with bgOn active, while price 51 turns it red.
                if (costCount > ManagedSingleton<GuildInfoData>.Ins.GuildCost)
                {
                    component.bgOn.SetActive(false);
                    component.costNum.text = ColorUtil.GetColorStr(BigInt.ToString(costCount), "FF0000");
                }
                else
                {
                    component.bgOn.SetActive(true);
                    component.costNum.text = BigInt.ToString(costCount);
                }
            }
            else
            {
                component.costIcon.SetActive(false);
                component.costNum.SetActive(false);
                component.bgOn.SetActive(false);
                component.overTxt.SetActive(true);
                component.mask.SetActive(true);
                component.itemIcon.Gray(true);
                component.overTxt.text = AOT.Singleton<Lang>.Ins.Get("售罄");
            }

            // 共有设置
            var giveItemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.config.prizeItemDatas[0].Id);

            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(giveItemDB.quality), component.itemBg.image);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + giveItemDB.icon, component.itemIcon);
            component.itemNum.text = info.config.prizeItemDatas[0].GetNumStr();
        }

        // 购买物品
        private void OnBtnBuy()
        {
            // The limit check comes before the currency check, so a sold-out row shows the limit
            // tip even when currency is short; each request buys quantity 1 paid in Guild_Donate.
            if (info.config.limitCount != 0 && buyCount >= info.config.limitCount)
            {
                TipsUtils.OpenLangTips("购买数量已达上限");
                return;
            }
            else if (ManagedSingleton<GuildInfoData>.Ins.GuildCost < costCount)
            {
                TipsUtils.OpenCommonItemLackTips((int)ItemKey.Guild_Donate, AOT.Singleton<Lang>.Ins.Get("{0}不足，无法购买"));
                return;
            }
            BaseRequester<ShopRequester>.Ins.ShopBuy(info.config.proto.Id, 1, (int)ItemKey.Guild_Donate);
        }

        // 购买成功
        private void OnShopBuyOk(object data)
        {
            // The event payload is cast to int and compared with this row's commodity id; a match
            // reloads the whole row from its current info.
            if ((int)data == info.config.proto.Id)
            {
                LoadData();
            }
            else
            {
                // A purchase of another commodity may have spent the shared currency, so only the
                // red price state is applied here.
                if (ManagedSingleton<GuildInfoData>.Ins.GuildCost < costCount)
                {
                    component.bgOn.SetActive(false);
                    component.costNum.text = ColorUtil.GetColorStr(BigInt.ToString(costCount), "FF0000");
                }
            }
        }

        private void OnBtnOpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(info.config.prizeItemDatas[0].Id);
        }
    }
}
