/*
 * Popup for the NvShen privilege pack. It takes the commodity from SwitchView's data or, when none
 * is given, from ShopData's NvShenPrivilege commodity. LoadPackData fills icons, granted amount,
 * VIP experience and price, and hides the buy button once the player holds the privilege. Buying
 * first checks that the pack is priced by a single cost entry of type 0. It then opens the voucher
 * popup with OnBuyContinue as its continuation and closes this window at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
    public class ShopNvShenPopWindow : DoWindow
    {
        private ShopNvShenPopComponent component;
        private CommodityInfo commodity;
        public ShopNvShenPopWindow() : base()
        {
            LoadViewPrefab("Shop/ShopNvShenPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopNvShenPopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.costBtn.OnClickEvent = OnCommodityBuy;
            component.mask.OnClickEvent = Close;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("无限女娲祝福") + Singleton<Lang>.Ins.Get("礼包");
            component.text1.text = Singleton<Lang>.Ins.Get("无限女娲祝福") + Singleton<Lang>.Ins.Get("效果");
            component.text2.text = Singleton<Lang>.Ins.Get("到这种程度的话，是时候不动手启用增益效果了吧！");
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            if (data != null)
            {
                commodity = data as CommodityInfo;               
            }
            else
            {
                // Lets the popup be opened without data by looking the privilege commodity up
                // directly.
                commodity = ManagedSingleton<ShopData>.Ins.GetPrivilegeCommdity(PrivilegeType.NvShenPrivilege);
            }
            // A null commodity leaves the popup contents unfilled.
            if(commodity != null)
            {
                LoadPackData();
            }

        }

        private void LoadPackData()
        {
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + commodity.config.showIcon[0], component.icon);
            // A second showIcon entry is used as the currency icon; otherwise the icon of the
            // first prize type's item is used.
            if(commodity.config.showIcon != null && commodity.config.showIcon.Count > 1)
            {
                LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + commodity.config.showIcon[1], component.currencyIcon);
            }
            else
            {
                LoadTex2dAndSetNative(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(commodity.config.proto.Prize.Type[0]).icon, component.currencyIcon);
            }

            
            component.currencyCount.text = BigInt.ToString(commodity.config.proto.Prize.Value[0]);
            component.expValue.text = string.Format("+{0}", commodity.config.costTypes[0][1] * GlobalModule.rmb2VipExp);
            this.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon, component.expIcon);
            component.costBtnTxt.text = Singleton<Lang>.Ins.Get("￥") + commodity.config.costTypes[0][1].ToString();

            // The cost button shows only while GlobalModule.SelfData.NvShenPrivilege is false.
            GameObjectUtil.SetActive(component.costBtn.gameObject, !GlobalModule.SelfData.NvShenPrivilege);

            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 1);
        }



        private void OnCommodityBuy()
        {
            if (commodity.config.costTypes == null)
            {
                LogUtil.LogError("没有配购买类型");
                return;
            }
            // costTypes rows are [type, amount], and only a single row of type 0 is accepted. For
            // example, [[0, 30]] passes with price 30, while two rows or a nonzero type log an
            // error and stop.
            if (commodity.config.costTypes.Count > 1 || commodity.config.costTypes[0][0] != 0)
            {
                LogUtil.LogError("特权礼包只能配人民币购买");
                return;
            }

            TipsUtils.OpenVoucherPopWindow(5, commodity.config.proto.Id, commodity.config.costTypes[0][1], 0, OnBuyContinue);
            // The window closes right after opening the voucher popup; OnBuyContinue still reads
            // the commodity field later.
            Close();
        }

        private void OnBuyContinue()
        {
            bool succ = SDKHandler.Pay(commodity.config.costTypes[0][1], 5, commodity.config.proto.Id, "", commodity.config.proto.PackName);
            // If Pay returns false, the buy goes through DebugRequester.ShopRMBBuy; both paths
            // then log the commodity with 2.
            if (!succ) BaseRequester<DebugRequester>.Ins.ShopRMBBuy(commodity.config.proto.Id);
            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 2);
        }



        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }

}
