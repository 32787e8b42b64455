/*
 * Shows a limited-time gold pack pop-up, either for the single pack passed in by the caller or for
 * the unexpired limit-time shop packs with pop type 7. When more than one such pack exists, they
 * are laid out as selectable tabs. SwitchView picks the pack, and LoadPackData fills the amount,
 * price, discount, VIP exp and countdown. OnTimeCd then ticks every second until OnHide clears it.
 * Tabs are ShopLimitItem objects pooled in shopLimitItems and reused on every rebuild; their
 * selection and removal callbacks feed OnSelectChange and RemoveItem. Buying goes through a
 * confirmation pop-up and then the SDK or a direct request, and the window closes once nothing is
 * left to sell.
 */
using System.Collections;
using System.Collections.Generic;
using AOT;
using HotUpdate.Asset;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Every handler reads component, so OnInited must have built it before SwitchView, OnHide or
    /// the buy button run.
    /// </summary>
    public class ShopSilverPopWindow : DoWindow
    {
        //窗口对象
        private ShopSilverPopComponent component;
        //商品信息
        private CommodityInfo commodity;
        //商品内容
        private List<CommodityInfo> commodityInfos = new List<CommodityInfo>();
        //特殊购买物品列表预加载
        private List<ShopLimitItem> shopLimitItems = new List<ShopLimitItem>();
        //bar对象
        private GameObject limitItemObj;
        //页签列表宽度
        private float width;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShopSilverPopWindow()
        {
            //ui加载
            LoadViewPrefab("Shop/ShopSilverPop.prefab");
            // The tab template is returned directly by the asset module and kept for
            // LoadLimitItems to clone.
            limitItemObj = Singleton<AssetModule>.Ins.Load<GameObject>("UI/Shop/Item/ShopLimitItem.prefab");
        }

        /// <summary>
        /// 窗体参数
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            //商品信息存在
            if (data != null)
            {
                // When a caller passes a pack, the shop list is not refreshed and no tabs are
                // shown. An argument that is not a CommodityInfo becomes null, and LoadPackData
                // then logs and stops.
                commodity = data as CommodityInfo;
                //隐藏下拉列表
                GameObjectUtil.SetActive(component.botContianer, false);
                //加载礼包信息
                LoadPackData();
                return;
            }
            // Rebuilds commodityInfos from the shop data on every switch that has no argument.
            RefreshlimitTimeList();
            //显示列表
            if (commodityInfos.Count > 1)
            {
                // With two or more packs, the tabs are built by a coroutine run on Bootstraps, and
                // the pack list stays whole so RemoveItem can shrink it later.
                commodity = commodityInfos[0];
                Bootstraps.Ins.StartCoroutine(LoadLimitItems());
                //显示下拉列表
                GameObjectUtil.SetActive(component.botContianer, true);
                return;
            }
            commodity = commodityInfos[0];
            // With exactly one pack, it is taken out of the list and commodityInfos is left empty.
            // That empty list is what lets OnCommodityBuyOk and OnTimeCd close the window for this
            // single pack.
            commodityInfos.RemoveAt(0);
            //加载礼包信息
            LoadPackData();
            //隐藏下拉列表
            GameObjectUtil.SetActive(component.botContianer, false);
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
        /// 窗体初始化
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();

            //窗口属性
            component = new ShopSilverPopComponent(Transform);

            //注册购买响应
            component.shopBuyBtn.OnClickEvent = OnCommodityBuy;
            //关闭按钮
            component.closeBtn.OnClickEvent = Close;
            // Width of the tab viewport, read once after the view is built. LoadLimitItems
            // compares the content width against it to centre the tabs.
            width = component.limitItemGroup.GetComponent<RectTransform>().rect.width;
        }

        /// <summary>
        /// 关闭显示
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();

            // Stops the countdown so OnTimeCd does not run while the window is hidden; each pooled
            // tab is also cleared.
            Timer.Clear(OnTimeCd);
            foreach (var shopLimitItem in shopLimitItems)
            {
                shopLimitItem.Clear();
            }
        }

        /// <summary>
        /// 多语言响应
        /// </summary>
        protected override void OnFixedLanguage()
        {
            //重载完成多语言刷新
            base.OnFixedLanguage();

            component.tipsTxt.text = Singleton<Lang>.Ins.Get("不要犹豫！这是绝无仅有的机会");
            component.silverTxt1.text = Singleton<Lang>.Ins.Get("金币！");
            component.silverTxt.text = Singleton<Lang>.Ins.Get("金币！");
            component.discountDes.text = Singleton<Lang>.Ins.Get("价值");
        }

        /// <summary>
        /// 事件注册
        /// </summary>
        protected override void OnRegister()
        {
            //事件注册
            base.OnRegister();

            // Paired with the RemoveEvent call in OnUnRegister, so the handler is only watched
            // while the window is registered.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }

        /// <summary>
        /// 事件解除
        /// </summary>
        protected override void OnUnRegister()
        {
            //事件解除
            base.OnUnRegister();

            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }

        /// <summary>
        /// 刷新限时商品
        /// </summary>
        private void RefreshlimitTimeList()
        {
            // Cleared first so that repeated switches do not pile up duplicate packs.
            commodityInfos.Clear();
            List<CommodityInfo> limitTimeList = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.LimitTime);
            if (limitTimeList != null)
            {
                // Keeps, in shop list order, only packs whose limit has not ended and whose pop
                // type is 7. A null list leaves commodityInfos empty.
                foreach (var item in limitTimeList)
                {
                    //没结束的商品加入列表
                    if (!item.IsLimitEnd && item.config.shopPopType == 7)
                    {
                        commodityInfos.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// 加载商品信息
        /// </summary>
        private void LoadPackData()
        {
            // Each check below logs and returns, leaving the labels as they were before. The
            // amount labels are filled before the cost check, so a pack with no cost types still
            // shows its amount.
            if (commodity == null)
            {
                LogUtil.LogError($"无金币礼包");
                return;
            }

            // The first prize entry must exist and have item id 2; its amount is shown in both
            // count labels.
            if (commodity.config.prizeItemDatas.Count == 0 || commodity.config.prizeItemDatas[0].Id != 2)
            {
                LogUtil.LogError($"金币礼包没有配置金币, id={commodity.config.proto.Id}");
                return;
            }

            CommonItemData commonItemData = commodity.config.prizeItemDatas[0];
            component.countTxt.text = commonItemData.GetNumStr();
            component.countTxt1.text = commonItemData.GetNumStr();

            if (commodity.config.costTypes == null)
            {
                LogUtil.LogError("没有配购买类型");
                return;
            }

            // Only cost type 0 in the first cost entry is accepted. Element 1 of that entry is the
            // price used for the label, the VIP exp and the purchase.
            if (commodity.config.costTypes[0][0] != 0)
            {
                LogUtil.LogError($"限时礼包只能配人民币, id={commodity.config.proto.Id}");
                return;
            }

            //设置金额
            component.rMBTxt.text = Singleton<Lang>.Ins.Get("￥") + commodity.config.costTypes[0][1];
            component.discountTxt.text = commodity.config.proto.Discount;
            // VIP exp is the price times rmb2VipExp; for example, a price of 30 with a factor of
            // 10 shows +300.
            component.expValue.text = $"+{commodity.config.costTypes[0][1] * GlobalModule.rmb2VipExp}";

            //加载vip图标
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon, component.expIcon);

            //有剩余时间
            if (commodity.endTime > 0 && Singleton<ServerTime>.Ins.Time < commodity.endTime)
            {
                //刷新倒计时
                OnTimeCd();
                // OnTimeCd runs once first so the label is correct before the first one-second
                // tick. Packs with endTime 0, or with an end time already past, get no countdown.
                Timer.Loop(1, OnTimeCd);
            }

            // Logged with a final argument of 1 each time a pack is shown; OnBuyContinue logs the
            // same pack with 2.
            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 1);
        }

        /// <summary>
        /// 加载单个商品信息
        /// </summary>
        private IEnumerator LoadLimitItems()
        {
            // Hides every pooled tab first, so tabs beyond the new list length stay hidden.
            foreach (var item in shopLimitItems)
            {
                item.SetActive(false);
            }

            //刷新时间
            commodityInfos.Sort((CommodityInfo x, CommodityInfo y) => (int)(x.endTime - y.endTime));

            // The sort above orders packs by endTime ascending; for example, end times 5000 and
            // 3000 compare as 2000, so the 3000 pack comes first. Tabs are then reused by index,
            // and a new one is instantiated only when the pool is shorter than the list.
            for (int i = 0; i < commodityInfos.Count; i++)
            {
                if (shopLimitItems.Count < i + 1)
                {
                    GameObject item = GameObject.Instantiate(limitItemObj, component.content.transform);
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

            // Content wider than the viewport is shifted right by half the overflow; for example,
            // content 900 with viewport 600 gives x = 150.
            if (c.rect.width > width)
            {
                c.anchoredPosition = new Vector2((c.rect.width - width) / 2, 0);
            }
        }

        /// <summary>
        /// 切换商品
        /// </summary>
        private void OnSelectChange(CommodityInfo info)
        {
            // Called by a tab when it is selected. LoadPackData then refills the labels for that
            // pack and starts its countdown.
            commodity = info;
            //加载礼包信息
            LoadPackData();
        }

        /// <summary>
        /// 购买成功移除item
        /// </summary>
        public void RemoveItem(CommodityInfo info)
        {
            // Called by a tab after a purchase. With packs left, the tabs are rebuilt; an empty
            // list leaves them as they are.
            commodityInfos.Remove(info);
            if (commodityInfos.Count == 0)
            {
                return;
            }
            Bootstraps.Ins.StartCoroutine(LoadLimitItems());
        }

        /// <summary>
        /// 商品购买
        /// </summary>
        private void OnCommodityBuy()
        {
            // An endTime of 0 means no end time. Otherwise, a pack at or past its end time is
            // refused with a tip.
            if (commodity.endTime > 0 && commodity.endTime <= Singleton<ServerTime>.Ins.Time)
            {
                TipsUtils.OpenLangTips("商品已停止出售，无法购买", null);
                return;
            }

            // The confirmation pop-up runs OnBuyContinue only when the player confirms.
            TipsUtils.OpenVoucherPopWindow(5, commodity.config.proto.Id, commodity.config.costTypes[0][1], 0, () =>
            {
                OnBuyContinue();
            });
        }

        /// <summary>
        /// 确定购买
        /// </summary>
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
                // Closes only when no listed packs remain and the current pack's limit has ended;
                // otherwise the window stays open for the remaining tabs.
                Close();
            }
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
                if (commodityInfos.Count == 0)
                {
                    Close();
                }
                return;
            }

            //转为“年月日”为单位,与当前时间做差
            System.DateTime targetTime = TimeUtil.GetDateMs(commodity.endTime);
            // Both times are converted through TimeUtil.GetDateMs, so their difference is a real
            // time span for GetDayString to format.
            System.DateTime currentTime = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            System.TimeSpan ts = targetTime - currentTime;
            component.timeTxt.text = TimeUtil.GetDayString(ts);
        }
    }
}
