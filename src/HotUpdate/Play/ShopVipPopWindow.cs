/*
 * Shows the VIP privilege pack pop-up, either for the pack passed in or for limit-time packs with
 * pop type 5 that are still on sale and under their purchase limit. It previews the VIP level the
 * purchase would reach and the level rewards gained on the way. LoadPackData adds the pack's paid
 * exp and bonus exp, then walks VipLevelDB levels upward from the player's current level and fills
 * pooled attribute and prize rows from the result. Several packs become ShopLimitItem tabs whose
 * callbacks drive OnSelectChange and RemoveItem. A one-second timer runs OnTimeCd, and buying goes
 * through a confirmation pop-up and then the SDK or a direct request.
 */
using System.Collections;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopVipPopWindow : DoWindow
    {
        private ShopVipPopComponent component;

        private CommodityInfo commodity;

        /// <summary>
        /// Pools of attribute rows and prize slots, each starting with the prefab's own template at
        /// index 0 and growing by cloning it.
        /// </summary>
        private List<GameObject> attrItems = new List<GameObject>();
        private List<GameObject> prizeItems = new List<GameObject>();

        //商品内容
        private List<CommodityInfo> commodityInfos = new List<CommodityInfo>();
        //特殊购买物品列表预加载
        private List<ShopLimitItem> shopLimitItems = new List<ShopLimitItem>();
        //bar对象
        private GameObject limitItemObj;
        //页签列表宽度
        private float width;

        public ShopVipPopWindow()
        {
            LoadViewPrefab("Shop/ShopVipPop.prefab");
            // limitItemObj is set only when this callback runs, and LoadLimitItems clones from it.
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopLimitItem.prefab", (asset) =>
            {
                limitItemObj = asset;
            });
        }

        protected override void OnInited()
        {
            base.OnInited();

            component = new ShopVipPopComponent(Transform);

            attrItems.Add(component.attrInfo);
            prizeItems.Add(component.prizeItem.gameObject);

            component.closeBtn.OnClickEvent = Close;
            component.shopBuyBtn.OnClickEvent = OnCommodityBuy;
            // Width of the tab viewport, read once after the view is built and used by
            // LoadLimitItems to centre wider content.
            width = component.limitItemGroup.GetComponent<RectTransform>().rect.width;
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

        protected override void OnHide()
        {
            base.OnHide();

            // Stops the countdown while the window is hidden and clears each pooled tab.
            Timer.Clear(OnTimeCd);
            foreach (var shopItem in shopLimitItems)
            {
                shopItem.Clear();
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.tipTxt2.text = Singleton<Lang>.Ins.Get("不要犹豫！这是绝无仅有的机会！");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            //商品信息存在
            if (data != null)
            {
                // A passed pack skips the shop list refresh; an argument that is not a
                // CommodityInfo becomes null.
                commodity = data as CommodityInfo;
                //隐藏下拉列表
                GameObjectUtil.SetActive(component.botContianer, false);
                //加载窗口信息
                LoadPackData();
                return;
            }

            // Rebuilds commodityInfos from the shop data on every switch that has no argument.
            RefreshlimitTimeList();

            //显示列表
            if (commodityInfos.Count > 1)
            {
                // With two or more packs, only the tabs are built here, and the pack list is kept
                // whole for RemoveItem.
                Bootstraps.Ins.StartCoroutine(LoadLimitItems());
                //显示下拉列表
                GameObjectUtil.SetActive(component.botContianer, true);
                return;
            }
            //加载窗口信息
            commodity = commodityInfos[0];
            // A single pack is taken out of the list, so commodityInfos becomes empty and
            // OnCommodityBuyOk or OnTimeCd can close the window.
            commodityInfos.RemoveAt(0);
            LoadPackData();
            //隐藏下拉列表
            GameObjectUtil.SetActive(component.botContianer, false);
        }

        /// <summary>
        /// 刷新特权礼包数据
        /// </summary>
        private void RefreshlimitTimeList()
        {
            commodityInfos.Clear();
            var limitTimeList = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.LimitTime);
            if (limitTimeList != null)
            {
                // A pack qualifies when its endTime is later than server time, its pop type is 5,
                // and it has either no purchase history or fewer purchases than limitCount. For
                // example, limitCount 3 with 2 purchases qualifies, while 3 purchases does not.
                foreach (var item in limitTimeList)
                {
                    //没结束的商品加入列表
                    if (item.endTime > Singleton<ServerTime>.Ins.Time && item.config.shopPopType == 5)
                    {
                        //没有购买记录或购买记录小于购买上限
                        if (item.historyProto == null || item.config.limitCount > item.historyProto.Count)
                        {
                            commodityInfos.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 加载单个商品信息
        /// </summary>
        private IEnumerator LoadLimitItems()
        {
            // Hides all pooled tabs so tabs beyond the new list length stay hidden.
            foreach (var item in shopLimitItems)
            {
                item.SetActive(false);
            }

            //刷新时间
            commodityInfos.Sort((CommodityInfo x, CommodityInfo y) => (int)(x.endTime - y.endTime));

            // The sort above orders packs by endTime ascending, so the earliest-ending pack gets
            // tab 0. Tabs are reused by index and instantiated only when the pool is short.
            for (int i = 0; i < commodityInfos.Count; i++)
            {
                if (shopLimitItems.Count < i + 1)
                {
                    GameObject item = Object.Instantiate(limitItemObj, component.content.transform);
                    ShopLimitItem shopItem = new ShopLimitItem(this, item.transform, component.limitItemGroup, OnSelectChange, RemoveItem);
                    shopLimitItems.Add(shopItem);
                }
                shopLimitItems[i].SetActive(true);
                shopLimitItems[i].SetData(commodityInfos[i]);
            }

            //第一个进来选中
            shopLimitItems[0].SetSelected();

            //滚动居中 两种情况一种是宽度不够一样不加，宽度够要加
            RectTransform c = component.content.transform as RectTransform;
            // Waits one frame so the layout has resized the content before its width is read.
            yield return null;

            // Wider content is shifted right by half its overflow; for example, content 900 with
            // viewport 600 gives x = 150.
            if (c.rect.width > width)
            {
                c.anchoredPosition = new Vector2((c.rect.width - width) / 2, 0);
            }
        }

        private void LoadPackData()
        {
            // Paid exp is the price times rmb2VipExp, and the pack's bonus exp is the first value
            // of its prize.
            long oriExp = commodity.config.costTypes[0][1] * GlobalModule.rmb2VipExp;
            long VipPrizeExp = commodity.config.proto.Prize.Value[0];
            long vipExp = oriExp + VipPrizeExp;
            Dictionary<int, BigInt> prizeCurrency = new Dictionary<int, BigInt>();
            Dictionary<int, int> prizeItem = new Dictionary<int, int>();

            // Starting at the current level's config, each time the remaining exp covers that
            // config's exp, the level rises by one, the cost is subtracted and that config's
            // rewards are added. For example, at V2 with V2 exp 100 and V3 exp 300, 350 exp
            // reaches V3 with 250 left. That is short of 300, so toVip is 3 and only V2's rewards
            // are counted.
            int toVip = GlobalModule.SelfData.Vip;
            VipLevelDB cfg = DB.Get<VipLevelDB>(GlobalModule.SelfData.Vip);
            while (cfg != null && vipExp >= cfg.exp)
            {
                toVip++;
                vipExp = vipExp - cfg.exp;
                if (cfg.PRIZE_CurrencyStruct != null)
                {
                    foreach (var item in cfg.PRIZE_CurrencyStruct)
                    {
                        // Rewards with the same id from several levels are summed; for example,
                        // 100 and 200 of one currency give 300.
                        if (prizeCurrency.ContainsKey(item.Key))
                        {
                            prizeCurrency[item.Key] = prizeCurrency[item.Key] + item.Value;
                        }
                        else
                        {
                            prizeCurrency[item.Key] = item.Value;
                        }
                    }
                }
                if (cfg.PRIZE_ItemStruct != null)
                {
                    foreach (var item in cfg.PRIZE_ItemStruct)
                    {
                        if (prizeItem.ContainsKey(item.Key))
                        {
                            prizeItem[item.Key] = prizeItem[item.Key] + item.Value;
                        }
                        else
                        {
                            prizeItem[item.Key] = item.Value;
                        }
                    }
                }
                // The walk stops when no config exists for the new level, or when the remaining
                // exp falls short of its cost.
                cfg = DB.Get<VipLevelDB>(toVip);
            }

            // Labels show the current level and the level the purchase would reach.
            component.curLvTxt.text = $"V{GlobalModule.SelfData.Vip}";
            component.toLvTxt.text = $"V{toVip}";
            LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(GlobalModule.SelfData.Vip, true), component.curLvIcon);
            LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(toVip, true), component.toLvIcon);

            // The attribute lines shown are those of the target level. Rows are reused by index
            // and cloned from attrInfo only when the pool is shorter.
            List<string> attrStrList = ManagedSingleton<VipData>.Ins.GetVipAttStr(toVip);
            foreach (var item in attrItems)
            {
                GameObjectUtil.SetActive(item, false);
            }
            for (int i = 0; i < attrStrList.Count; i++)
            {
                if (attrItems.Count < i + 1)
                {
                    GameObject item = Object.Instantiate(component.attrInfo, component.attrContent.transform);
                    attrItems.Add(item);
                }

                GameObjectUtil.SetActive(attrItems[i], true);
                attrItems[i].transform.Find("AttrTxt").GetComponent<Text>().text = attrStrList[i];
            }

            // Currency prizes are listed before item prizes, each in dictionary enumeration order.
            List<CommonItemData> prizeList = new List<CommonItemData>();
            if (prizeCurrency != null)
            {
                foreach (var item in prizeCurrency)
                {
                    prizeList.Add(new CommonItemData(item.Key, item.Value, false));
                }
            }
            if (prizeItem != null)
            {
                foreach (var item in prizeItem)
                {
                    prizeList.Add(new CommonItemData(item.Key, item.Value, false));
                }
            }

            // Every pooled slot is hidden first, so slots beyond the prize count stay hidden.
            foreach (var item in prizeItems)
            {
                GameObjectUtil.SetActive(item, false);
            }

            for (int i = 0; i < prizeList.Count; i++)
            {
                if (prizeItems.Count < i + 1)
                {
                    GameObject item = Object.Instantiate(component.prizeItem.gameObject, component.prizeContent.transform);
                    prizeItems.Add(item);
                }

                GameObjectUtil.SetActive(prizeItems[i], true);
                Text countTxt = prizeItems[i].transform.Find("PrizeNum").GetComponent<Text>();
                Image iconImg = prizeItems[i].transform.Find("PrizeIcon").GetComponent<Image>();
                Image tipImg = prizeItems[i].transform.GetComponent<Image>();
                //绑定抬起
                int itemId = prizeList[i].Id;
                // The id is copied into a local inside the loop, so each slot's click handler
                // opens its own item instead of reading i later.
                prizeItems[i].GetComponent<S3Button>().OnClickEvent = () =>
                {
                    TipsUtils.OpenCommonItemPop(itemId);
                };
                // The background sprite follows the prize item's quality, and the icon follows its
                // config.
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(prizeList[i].ItemBaseDB.quality), tipImg);
                LoadTex2d(UIAssetDefine.AtLoadItem + prizeList[i].ItemBaseDB.icon, iconImg);
                countTxt.text = prizeList[i].GetNumStr();
            }

            //标题字符串包含保存的富文本
            component.titleTxt.text = Singleton<Lang>.Ins.DBGet(commodity.config.proto.PackName);
            // Paid exp and bonus exp are shown separately, both with the same exp icon.
            component.expValue.text = $"+{BigInt.ToString(oriExp, 0, 2)}";
            component.vipExpNum.text = $"+{BigInt.ToString(VipPrizeExp, 0, 2)}";
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon, component.expIcon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon, component.vipExpIcon);


            component.rMBTxt.text = Singleton<Lang>.Ins.Get("￥") + commodity.config.costTypes[0][1];
            component.titleTxt2.text = string.Format(Singleton<Lang>.Ins.Get("VIP{0}累计获得奖励"), toVip.ToString());
            // The tip text places the bonus exp and the target level into the localized format
            // string.
            component.tipTxt1.text = string.Format(Singleton<Lang>.Ins.Get("{0}点付费！立即上升到VIP{1}"), VipPrizeExp.ToString(), toVip.ToString());

            //有剩余时间
            if (commodity.endTime > 0 && commodity.endTime > Singleton<ServerTime>.Ins.Time)
            {
                //刷新倒计时
                OnTimeCd();
                // OnTimeCd runs once first so the label is filled before the first one-second
                // tick; packs with endTime 0 or already past get no countdown.
                Timer.Loop(1, OnTimeCd);
            }

            // Logged with a final argument of 1 each time a pack is shown; OnBuyContinue logs it
            // with 2.
            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 1);
        }

        private void OnCommodityBuy()
        {
            // Purchase is refused, with a logged reason, when cost types are missing, more than
            // one is configured, or the first is not type 0.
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

            // Element 1 of the first cost entry is the price passed to the confirmation pop-up,
            // which runs OnBuyContinue when confirmed.
            TipsUtils.OpenVoucherPopWindow(5, commodity.config.proto.Id, commodity.config.costTypes[0][1], 0, () =>
            {
                OnBuyContinue();
            });
        }

        private void OnBuyContinue()
        {
            //sdk购买商品
            if (!SDKHandler.Pay(commodity.config.costTypes[0][1], 5, commodity.config.proto.Id, "", commodity.config.proto.PackName))
            {
                //非sdk购买
                BaseRequester<DebugRequester>.Ins.ShopRMBBuy(commodity.config.proto.Id);
            }
            // When SDKHandler.Pay returns false, a direct RMB shop request is sent instead; this
            // log call follows either way.
            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 2);
        }


        /// <summary>
        /// 商品购买响应
        /// </summary>
        private void OnCommodityBuyOk(object data)
        {
            //售完了
            if (commodityInfos.Count == 0 && commodity.IsLimitEnd)
            {
                // Closes only when no listed packs remain and the current pack's limit has ended.
                Close();
            }
        }

        /// <summary>
        /// Area节点
        /// </summary>
        /// <param name="areas">Area容器</param>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }

        /// <summary>
        /// 切换商品
        /// </summary>
        private void OnSelectChange(CommodityInfo info)
        {
            // Called by a tab on selection, and refills every label and the countdown for that
            // pack.
            commodity = info;
            //加载礼包信息
            LoadPackData();
        }

        /// <summary>
        /// 购买成功移除item
        /// </summary>
        public void RemoveItem(CommodityInfo info)
        {
            // Called by a tab after a purchase. Remaining packs are re-laid out, while an empty
            // list leaves the tabs untouched.
            commodityInfos.Remove(info);
            if(commodityInfos.Count == 0)
            {
                return;
            }
            Bootstraps.Ins.StartCoroutine(LoadLimitItems());
        }

        /// <summary>
        /// 时间倒计时响应
        /// </summary>
        private void OnTimeCd()
        {
            // At or past the end time, the label shows zeros and the loop is cleared. The window
            // closes only if no other listed packs remain.
            if (commodity.endTime <= Singleton<ServerTime>.Ins.Time)
            {
                //刷新倒计时UI
                component.timeTxt.text = string.Format("00:00:00");

                //删除响应
                Timer.Clear(OnTimeCd);
                if (commodityInfos.Count == 0) {
                    Close();
                }
                return;
            }
            
            //转为“年月日”为单位,与当前时间做差
            System.DateTime targetTime = TimeUtil.GetDateMs(commodity.endTime);
            // Both times are converted through TimeUtil.GetDateMs, so their difference is a real
            // span for GetDayString to format.
            System.DateTime currentTime = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            System.TimeSpan ts = targetTime - currentTime;
            component.timeTxt.text = TimeUtil.GetDayString(ts);
        }
    }
}
