/*
 * Popup offering one advert reward. SwitchView receives a Data and fills in the description, the
 * prize count, the remaining views and the prize icon. Confirming closes the popup and then asks
 * AdvertModule to play the advert, using the advert id, dungeonOp and layer from that same Data.
 * OnInited builds the component, so it has to run before SwitchView writes into it.
 */
using AOT;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AdvertisingPop : DoWindow
    {
        /// <summary>
        /// Payload the caller passes to SwitchView: the display text, the prize item and count, the
        /// advert counters, and the dungeonOp and layer values that are forwarded to WatchAdvert.
        /// </summary>
        public class Data
        {
            public string text;
            public int prizeId;
            public int prizeNum;
            public AdvertInfo advertInfo;
            public int dungeonOp;
            public int layer;
        }

        AdvertisingPopComponent component;
        Data data;

        public AdvertisingPop()
        {
            LoadViewPrefab("Common/AdvertisingPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new AdvertisingPopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;

            component.btn.OnClickEvent = OnBtnConfirm;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.nameTxt.text = Singleton<Lang>.Ins.Get("观看广告");
            component.text.text = Singleton<Lang>.Ins.Get("确认");
        }


        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // The cast uses as, so any object that is not an AdvertisingPop.Data leaves this.data
            // null, and the lines below dereference it without a check.
            this.data = data as AdvertisingPop.Data;


            component.desTxt.text = this.data.text;
            component.prizeNum.text = $"{this.data.prizeNum}";
            // Shows the remaining views over the total, so maxCount 5 and useCount 2 display
            // "3/5".
            component.num.text = (this.data.advertInfo.maxCount - this.data.advertInfo.useCount).ToString() + "/" + this.data.advertInfo.maxCount.ToString();
            // The icon path is the item-asset prefix followed by the prize item's configured icon
            // name from BagData.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(this.data.prizeId).icon, component.prizeIcon);
        }

        private void OnBtnConfirm()
        {
            // The popup closes first, and the Data fields are read afterwards to start the advert.
            Close();

            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(data.advertInfo.id, data.dungeonOp, data.layer);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
