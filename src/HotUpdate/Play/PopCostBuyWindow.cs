/*
 * Shows a purchase prompt. SwitchView fills the texts, amount and icon from a Data object, and
 * OnFixedLanguage sets the fixed localized labels. The go-buy button flags the shop to scroll,
 * opens it and closes this window.
 */
using System.Collections.Generic;
using UnityEngine;
using SuperScrollView;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// 重置消耗购买
    /// </summary>
    public class PopCostBuyWindow : DoWindow
    {
        PopCostBuyComponent component;

        protected override void OnInited()
        {
            base.OnInited();
            component = new PopCostBuyComponent(Transform);
        }

        public PopCostBuyWindow()
        {
            LoadViewPrefab("PopWindows/PopCostBuy.prefab");
        }

        protected override void OnShow()
        {
            // Handlers are bound on each show, before base.OnShow; the mark behind the panel and
            // the close button both close the window.
            component.resetBtn.OnClickEvent = OnGoBuy;
            component.closeBtn.OnClickEvent = Close;
            component.mark.OnClickEvent = Close;
            base.OnShow();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.resetTxt.text = Lang.Ins.Get("前往购买");
            component.nameTxt.text = Lang.Ins.Get("温馨提示");
        }

        public class Data
        {
            public string titleTxt;
            public string tipsTxt1;
            public string tipsTxt2;
            public string btnTxt;
            public string icon;
            public int itemID;
            public long num;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // data is expected to be a Data instance; num is printed with plain long formatting,
            // and the icon is loaded from the item asset prefix plus icon.
            var win = data as Data;
            component.tipsTxt.text = win.titleTxt;
            component.desTxt.text = win.tipsTxt1;
            component.tipsTxt.text = win.tipsTxt2;
            component.numTxt.text = string.Format("{0}", win.num);
            LoadTex2d(UIAssetDefine.AtLoadItem + win.icon, component.icon);
        }

        //打开商城
        void OnGoBuy()
        {
            // The flag is set before SystemId.Open, so it is already in place when the shop view
            // opens.
            ManagedSingleton<ShopData>.Ins.NeedScroll = true;
            SystemId.Open(14, 4);
            Close();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
