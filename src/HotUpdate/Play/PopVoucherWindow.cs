/*
 * Offers to pay for a product either with vouchers or with money. SwitchView takes a Data holding
 * the price, the product ids and a money-purchase callback. From these it works out the vouchers
 * needed, using a ratio read once from SundryDB record 1 in OnInited, and fills the labels. The
 * voucher button checks the bag balance, sends a voucher purchase request and closes. The money
 * button closes and then runs the stored callback. The mask and the close button only close the
 * window.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Socket;
using SuperScrollView;
using UnityEngine;

namespace HotUpdate.Play
{
    public class PopVoucherWindow: DoWindow
    {
        private PopVoucherComponent component;
        private Action buyCallback;

        /// <summary>
        /// Loaded in OnInited, so it must be set before SwitchView computes curVoucher.
        /// </summary>
        private float voucherRato;
        private int curMoney;
        private int curVoucher;//当前所需的代金券
        private Data curData;

        public PopVoucherWindow()
        {
            LoadViewPrefab("PopWindows/PopVoucher.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }

        public override void SwitchView(int systemId, object data = null)
        {
           
            // With null data, the previous values and labels stay as they were.
            if (data == null)
                return;
            
            Data realData = data as Data;
            curData = realData;
            curMoney = realData.RMB;
            // Rounded up. For example, RMB 30 with ratio 0.33 gives 9.9, which becomes 10
            // vouchers.
            curVoucher= Mathf.CeilToInt(curMoney * voucherRato);
            
            component.money_btn_txt.text = "￥"+ curMoney.ToString();
            component.cost_txt.text=Lang.Ins.Get("当前剩余代金券：{0}", ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.Voucher));
            component.cur_txt.text = Lang.Ins.Get("本次购买消耗代金券：{0}", curVoucher);
            
            buyCallback = realData.buyAC;
        }

        
        protected override void OnInited()
        {
            base.OnInited();

            component = new PopVoucherComponent(Transform);
            voucherRato = DB.Get<SundryDB>(1).voucherRaTio;
            BindBtn();
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask, false);
            // Cleared on hide, so OnVoucherBtn can only use it while the window is shown.
            curData = null;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("提示");
            component.tip_txt.text = Lang.Ins.Get("该商品可优先使用代金券");
            component.voucher_btn_txt.text = Lang.Ins.Get("代金券购买");

        }


        private void BindBtn()
        {
            component.mask.OnClickEvent = Close;
            component.close_Btn.OnClickEvent = Close;
            component.voucher_btn.OnClickEvent = OnVoucherBtn;
            component.money_btn.OnClickEvent = OnMoneyBtn;
        }

        private void OnVoucherBtn()
        {
            BigInt curVoucherCount = ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Voucher);

            // Two separate tips: one when the player holds no vouchers at all, another when the
            // player holds fewer than curVoucher.
            if (curVoucherCount <= 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前未拥有代金券，无法购买"));
                return;
            }

            if (curVoucherCount < curVoucher)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前代金券不足，无法购买"));
                return;
            }
            
            // The price is sent as RMB times 100, so 30 is sent as 3000.
            BaseRequester<MiscRequester>.Ins.OnVoucherBuy(curData.buyType,curData.buyId, curData.RMB*100, AppData.childQId.ToString(), curData.itemId);
            
            Close();
        }

        private void OnMoneyBtn()
        {
            // The callback is copied to a local and run only after Close, so this window is
            // already closing when the money purchase begins.
            Action callback = buyCallback;
            
            Close();

            callback?.Invoke();
        }

        public class Data
        {
            public int buyType;//购买类型
            public int buyId;//对应的商品Id
            public int RMB;//价值(原价)
            public int itemId;//购买商品id
            public Action buyAC;//外界传入RMB购买回调
        }
    }
}
