/*
 * Drives one exchange row of a shop window priced in CurrencyType.TeamUpAssistPoint. The row shows
 * the prize item, the price (in red when unaffordable), purchase limits and a sold-out state.
 * SetData subscribes to the buy-success event and loads the row, and Clear unsubscribes. The buy
 * button checks the limit and the balance locally before sending ShopBuy. The event handler
 * redraws this row when its own commodity was bought and rechecks affordability when another one
 * was.
 */
using LitJson;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 流云阁 兑换单行
    /// </summary>
    public class TeamShopItem
    {
        private TeamShopItemComponent component;
        public TeamShopItem(Transform transform, TeamShopWindow win)
        {
            this.win = win;
            component = new TeamShopItemComponent(transform);
            component.itemBg.OnClickEvent = OnBtnOpenItemPop;
            component.mTransform.GetComponent<UIExtern.S3Button>().OnClickEvent = OnBtnBuy;
        }
        TeamShopWindow win;
        /// <summary>
        /// The count already bought in the current limit period, taken from historyProto and reset
        /// to 0 on each load of a limited item.
        /// </summary>
        int buyCount;
        /// <summary>
        /// The price, read from the second value of the first cost entry.
        /// </summary>
        int costCount;
        public void Clear()
        {
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(component.mTransform, isActive);
        }
        CommodityInfo info;
        public void SetData(CommodityInfo info)
        {
            GameObjectUtil.SetActive(component.mTransform, true);
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
            this.info = info;
            LoadData();
        }
        void LoadData()
        {
            // Only configs whose first cost entry starts with type 7 are drawn. Any other config
            // logs an error and returns, leaving the row's widgets as they were.
            if (info.config.costTypes == null || info.config.costTypes[0][0] != 7)
            {
                LogUtil.LogError(string.Format("消耗类型配置错误， id={0}", info.config.proto.Id));
                return;
            }
            costCount = info.config.costTypes[0][1];

            bool isBuyMax = true;
            //限购类型
            if (info.config.limitType != 0)
            {
                GameObjectUtil.SetActive(component.limitTxt, true);
                buyCount = 0;
                if (info.historyProto != null)
                {
                    buyCount = info.historyProto.Count;
                }
                // limitType 1 uses the daily label, and any other non-zero value uses the weekly
                // one.
                string langKey = info.config.limitType == 1 ? Lang.Ins.Get("每日：{0}/{1}") : Lang.Ins.Get("每周：{0}/{1}");
                component.limitTxt.text = string.Format(langKey,
                    info.config.limitCount - buyCount, info.config.limitCount);
                // isBuyMax stays true for unlimited items and for limited ones with purchases
                // left. It turns false once buyCount reaches limitCount, which selects the
                // sold-out branch.
                if (buyCount >= info.config.limitCount)
                {
                    isBuyMax = false;
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.limitTxt, false);
            }
            //售空
    
            if (isBuyMax)
            {
                GameObjectUtil.SetActive(component.overTxt, false);
                GameObjectUtil.SetActive(component.costIcon, true);
                GameObjectUtil.SetActive(component.costNum, true);
                GameObjectUtil.SetActive(component.mask, false);
                component.itemIcon.Gray(false);

                //设置消耗图标和数量
                win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(25).icon, component.costIcon);
                
                // For example, a price of 300 with 250 points shows 300 in red (FF0000) and hides
                // bgOn; with 300 or more points the price is plain and bgOn shows.
                if (costCount > ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.TeamUpAssistPoint))
                {
                    GameObjectUtil.SetActive(component.bgOn, false);
                    component.costNum.text = ColorUtil.GetColorStr(BigInt.ToString(costCount, 0, 2, false), "FF0000");                   
                }
                else
                {
                    GameObjectUtil.SetActive(component.bgOn, true);
                    component.costNum.text = BigInt.ToString(costCount, 0, 2, false);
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
            // Only the first prize entry is displayed, and its quality picks the square frame
            // image.
            var itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.config.prizeItemDatas[0].Id);

            // 设置奖励图标和数量
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDB.quality), component.itemBg.image);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.itemIcon);
            component.itemNum.text = info.config.prizeItemDatas[0].GetNumStr();
        }
        /// <summary>
        /// 购买按钮点击
        /// </summary>
        void OnBtnBuy()
        {
            // Purchases are refused locally once buyCount reaches a non-zero limitCount.
            if(info.config.limitCount != 0 && buyCount >= info.config.limitCount)
            {
                TipsUtils.OpenLangTips("购买数量已达上限");
                return;
            }
            if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.TeamUpAssistPoint) < costCount)
            {
                // Item 25 is the same item whose icon LoadData shows as the cost icon.
                TipsUtils.OpenCommonItemLackTips(25, Lang.Ins.Get("{0}不足，无法购买"));
                return;
            }

            // Buys one unit, passing 7 as the cost type that LoadData checks. The row changes only
            // when the success event comes back.
            BaseRequester<ShopRequester>.Ins.ShopBuy(info.config.proto.Id, 1, 7);
        }
        void OnShopBuyOk(object data)
        {
            // The event data is the bought commodity id, unboxed as an int.
            if((int)data == info.config.proto.Id)
            {
                LoadData();
                return;
            }
            // Another row's purchase can lower the shared balance, so this row only re-tests
            // affordability. Only the red, unaffordable state is applied here.
            if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.TeamUpAssistPoint) < costCount)
            {
                GameObjectUtil.SetActive(component.bgOn, false);
                component.costNum.text = ColorUtil.GetColorStr(BigInt.ToString(costCount, 0, 2, false), "FF0000");
            }
        }
        /// <summary>
        /// body点击打开悬浮窗
        /// </summary>
        void OnBtnOpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(info.config.prizeItemDatas[0].Id);
        }
    }
}
