/*
 * Shows the month card with id 1 as a pop-up. OnShow fetches its info each time, and RefreshCom
 * fills the title, VIP exp, price and first reward. The buy button opens a voucher confirmation
 * for a paid card, which leads to SDK payment or an Active request, or claims the prize straight
 * away for a free card; the window closes right after the press. SwitchView is empty, so data
 * passed to it has no effect, and the commodity-based members read a commodity field that is set
 * nowhere in this class.
 */
using AOT;
using HotUpdate.Event;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class ShopAdvertPopWindow : DoWindow
    {
        private ShopAdvertPopComponent component;
        private CommodityInfo commodity;
        /// <summary>
        /// Stays null when GetInfo finds no card; OnMonthCardBuy returns early in that case.
        /// </summary>
        private MonthCardInfo info;

        public ShopAdvertPopWindow()
        {
            LoadViewPrefab("Shop/ShopAdvertPop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopAdvertPopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.costBtn.OnClickEvent = OnMonthCardBuy;
            // Tapping the mask closes the window like the close button.
            component.mask.OnClickEvent = Close;
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.leftTitleTxt.text = Singleton<Lang>.Ins.Get("可立即获得的宝石");
            component.rightTitleTxt.text = Singleton<Lang>.Ins.Get("每日优惠");
            component.text1.text = Singleton<Lang>.Ins.Get("可免广告获得");
            component.text2.text = Singleton<Lang>.Ins.Get("每日免费领钻石");
            component.text3.text = Singleton<Lang>.Ins.Get("免费礼物");
            component.text4.text = Singleton<Lang>.Ins.Get("免费召唤古神");
            component.text5.text = Singleton<Lang>.Ins.Get("缩短修炼时间");
            component.text6.text = Singleton<Lang>.Ins.Get("以及其他所有观看广告奖励！");
        }
        /// <summary>
        /// Reads the card on every show. If it is missing, the fields stay as they were, and the
        /// buy button does nothing.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            info = ManagedSingleton<MonthCardData>.Ins.GetInfo(1);
            if (info != null)
            {
                RefreshCom();
            }
        }
        private void RefreshCom()
        {
            // Reads BuyRewardList[0] below, so the card needs at least one reward.
            component.expValue.text = string.Format("+{0}", info.Db.PRIZE_vip_exp);
            component.costBtnTxt.text = string.Format("￥{0}", info.Db.rmb);
            component.currencyCount.text = info.BuyRewardList[0].GetNumStr();

            component.titleTxt.text = Singleton<Lang>.Ins.DBGet(info.Db.name);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon,
                         component.expIcon);
            // The cost button shows only when neither AdvPrivilege nor MonthCardAdvPrivilege is
            // set.
            GameObjectUtil.SetActive(component.costBtn.gameObject, !GlobalModule.SelfData.AdvPrivilege && !GlobalModule.SelfData.MonthCardAdvPrivilege);
            // The show is logged only while the card is not yet bought.
            if (!info.HasBuy) Singleton<BackstageModule>.Ins.Goodslog(1, info.Id, info.Db.name, info.Db.rmb, 1);
        }
        /// <summary>
        /// Does not call the base method, so whatever is passed here is ignored.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
        }
        /// <summary>
        /// Uses the second showIcon entry when the list is non-empty; otherwise it uses the item
        /// icon of the first prize type.
        /// </summary>
        private void LoadPackData()
        {
            if (commodity.config.showIcon != null && commodity.config.showIcon.Count > 0)
            {
                LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + commodity.config.showIcon[1], component.currencyIcon);
            }
            else
            {
                LoadTex2dAndSetNative(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(commodity.config.proto.Prize.Type[0]).icon, component.currencyIcon);
            }
            component.currencyCount.text = BigInt.ToString((double)commodity.config.proto.Prize.Value[0], 0, 2);

            component.expValue.text = string.Format("+{0}", commodity.config.costTypes[0][1] * GlobalModule.rmb2VipExp);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon,
                         component.expIcon);
            component.titleTxt.text = Singleton<Lang>.Ins.DBGet(commodity.config.proto.PackName);
            component.costBtnTxt.text = Singleton<Lang>.Ins.Get("￥") + commodity.config.costTypes[0][1].ToString();
            // Unlike RefreshCom, this checks only AdvPrivilege.
            GameObjectUtil.SetActive(component.costBtn.gameObject, !GlobalModule.SelfData.AdvPrivilege);
            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 1);
        }
        private void OnCommodityBuy()
        {
            if (commodity.config.costTypes == null)
            {
                LogUtil.LogError("没有配购买类型");
                return;
            }
            // Same rule as the other shop pop-ups: a single cost entry whose type is 0.
            if (commodity.config.costTypes.Count > 1 || commodity.config.costTypes[0][0] != 0)
            {
                LogUtil.LogError("特权礼包只能配人民币购买");
                return;
            }

            TipsUtils.OpenVoucherPopWindow(5, commodity.config.proto.Id, commodity.config.costTypes[0][1], 0, OnBuyContinue);
            Close();
        }
        /// <summary>
        /// A price above 0 goes through the voucher window with OnBuyContinue; a price of 0 or less
        /// requests the free prize. Both paths close the window at once, and the voucher callback
        /// can still run after that.
        /// </summary>
        private void OnMonthCardBuy()
        {
            if (info == null)
                return;
            if (info.Db.rmb > 0)
                TipsUtils.OpenVoucherPopWindow(1, info.Id, info.Db.rmb, 0, OnBuyContinue);
            else
                BaseRequester<MonthCardRequester>.Ins.FreePrizeGet(info.Id);
            Close();
        }
        private void OnBuyContinue()
        {
            // When SDKHandler.Pay returns false, the card is activated by request instead; the log
            // call runs in both cases.
            if (!SDKHandler.Pay(info.Db.rmb, 1, info.Id, "", info.Db.name)) BaseRequester<MonthCardRequester>.Ins.Active(info.Id);
            Singleton<BackstageModule>.Ins.Goodslog(1, info.Id, info.Db.name, info.Db.rmb, 2);
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers contentPanel as this window's pop area.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
