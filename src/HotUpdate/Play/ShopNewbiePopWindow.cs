/*
 * Popup for a single commodity passed to SwitchView. It shows the currency the commodity grants, a
 * reward item, the pack's item list, VIP experience and price. LoadPackData reads everything from
 * commodity.config: Prize.Type/Value for the currency, and shopGroup[0] and shopGroup[1] as index
 * ranges into Prize.Item. Buying goes OnCommodityBuy → voucher popup → OnBuyContinue, which starts
 * payment. The popup closes on Shop_Commodity_Buy_Ok only for limited commodities.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using Proto;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class ShopNewbiePopWindow : DoWindow
    {
        private ShopNewbiePopComponent component;
        private CommodityInfo commodity;
        /// <summary>
        /// Pool of pack item GameObjects. The prefab's own item is entry 0, copies are added when a
        /// larger pack needs them, and all are reused on later loads.
        /// </summary>
        private List<GameObject> itemObjs = new List<GameObject>();

        public ShopNewbiePopWindow() : base()
        {
            LoadViewPrefab("Shop/ShopNewbiePop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopNewbiePopComponent(Transform);
            itemObjs.Add(component.item);
            component.closeBtn.OnClickEvent = Close;
            component.shopBuyBtn.OnClickEvent = OnCommodityBuy;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.tipsTxt.text = Singleton<Lang>.Ins.Get("让冒险者能更轻松开始！");
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Without data, the previous commodity and its UI are kept as they were.
            if (data != null)
            {
                commodity = data as CommodityInfo;
                LoadPackData();
            }
        }

        private void LoadPackData()
        {
            //货币道具
            int type = commodity.config.proto.Prize.Type[0];
            // Only the first prize type/value pair is shown as the currency reward.
            long value = commodity.config.proto.Prize.Value[0];
            ItemBaseDB item = ManagedSingleton<BagData>.Ins.GetItemBaseDB(type);
            component.currencyName.text = Singleton<Lang>.Ins.DBGet(item.name);
            component.currencyCount.text = BigInt.ToString(value);
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + commodity.config.showIcon[0], component.currencyIcon);

            //奖励道具            
            ShopGroup reward = commodity.config.shopGroup[0];
            component.goodsName2.text = Singleton<Lang>.Ins.DBGet(reward.name);

            // The reward group shows just its first item, Prize.Item[startIdx].
            ItemProto proto = commodity.config.proto.Prize.Item[reward.startIdx];
            component.goodsCount.text = string.Format("x{0}", proto.Count);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(proto.Id).icon, component.goodsIcon);

            //礼包道具
            ShopGroup pack = commodity.config.shopGroup[1];
            int itemIndex = 0; //生成item的Index
            // endIdx is inclusive: startIdx 2 and endIdx 4 fill itemObjs[0], [1] and [2] from
            // Prize.Item[2], [3] and [4].
            for (int index = pack.startIdx; index <= pack.endIdx; index++)
            {
                //添加道具新增sprefab
                if (itemObjs.Count < itemIndex + 1)
                {
                    // A copy is made only when the pool has no object for this position; its scale
                    // is reset to one after instantiating under the layout.
                    var itemObj = UnityEngine.Object.Instantiate(component.item, component.itemLayout.transform);
                    itemObj.transform.localScale = UnityEngine.Vector3.one;
                    itemObjs.Add(itemObj);
                }
                //更新道具数值
                proto = commodity.config.proto.Prize.Item[index];
                GameObjectUtil.SetActive(itemObjs[itemIndex], true);
                var image = itemObjs[itemIndex].transform.Find("ItemIcon").GetComponent<Image>();
                var text = itemObjs[itemIndex].transform.Find("ItemCount").GetComponent<Text>();
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(proto.Id).icon, image);
                text.text = string.Format("x{0}", proto.Count);
                itemIndex++;
            }

            component.goodsName1.text = Singleton<Lang>.Ins.DBGet(pack.name);
            component.titleTxt.text = Singleton<Lang>.Ins.DBGet(commodity.config.proto.PackName);
            // VIP experience is price × rmb2VipExp; a price of 6 at a rate of 10 shows +60.
            // costTypes[0][1] is the price used here, in the label below and in payment.
            component.expValue.text = string.Format("+{0}", commodity.config.costTypes[0][1] * GlobalModule.rmb2VipExp);
            this.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon, component.expIcon);
            component.rMBTxt.text = Singleton<Lang>.Ins.Get("￥") + commodity.config.costTypes[0][1].ToString();

            // Logged with 1 when the pack is displayed; OnBuyContinue logs the same commodity with
            // 2.
            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 1);
        }

        private void OnCommodityBuy()
        {
            // An endTime of 0 means no end. Otherwise, an endTime at or before server time blocks
            // the purchase.
            if (commodity.endTime > 0 && commodity.endTime <= Singleton<ServerTime>.Ins.Time)
            {
                TipsUtils.OpenLangTips("商品已停止出售，无法购买");
                return;
            }

            // OnBuyContinue is passed as the voucher popup's continuation and is where payment
            // starts.
            TipsUtils.OpenVoucherPopWindow(5, commodity.config.proto.Id, commodity.config.costTypes[0][1], 0, OnBuyContinue);
        }

        private void OnBuyContinue()
        {
            bool succ = SDKHandler.Pay(commodity.config.costTypes[0][1], 5, commodity.config.proto.Id, "", commodity.config.proto.PackName);
            // When SDKHandler.Pay returns false, the purchase is sent through
            // DebugRequester.ShopRMBBuy instead.
            if (!succ) BaseRequester<DebugRequester>.Ins.ShopRMBBuy(commodity.config.proto.Id);
            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 2);
        }

        private void OnCommodityBuyOk(object data)
        {
            // Non-limited commodities leave the popup open after a successful buy.
            if (commodity.IsLimit) Close();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }

}
