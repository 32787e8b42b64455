/*
 * Shows a popup that lists the total meridian attributes. On each SwitchView it rebuilds the rows
 * from MeridianData.GetPreInfosAtt, one string per attribute with the value wrapped in an orange
 * rich-text color tag. The rows are drawn by RunePropteryItem. The close button and the mask both
 * close the window, and the mask is shown on show and hidden on hide.
 */
using System.Collections.Generic;
using UnityEngine;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class MeridianSearchPropertyView : DoWindow
    {
        private MeridianSearchPropertyComponent component;
        private LoopScrollCellList propertyList;

        public MeridianSearchPropertyView()
        {
            LoadViewPrefab("Meridian/MeridianSearchProperty.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new MeridianSearchPropertyComponent(Transform);
            propertyList = component.desList.GetComponent<LoopScrollCellList>();
            component.title_Txt.text = Lang.Ins.Get("经脉属性总览");
            propertyList.SetItemLogicDelegate(() => { return new RunePropteryItem(this); });
            
            InitClickEvent();
        }
        void InitClickEvent()
        {
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Sets the title again here so it follows a language change after initialisation.
            component.title_Txt.text = Lang.Ins.Get("经脉属性总览");
        }
        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            var dic = ManagedSingleton<MeridianData>.Ins.GetPreInfosAtt();
            List<string> infos = new List<string>();
            foreach (KeyValuePair<int, BigInt> item in dic)
            {
                // For example, an attribute named Attack whose formatted value is 120 becomes
                // "Attack+<color=#FF8E32>120</color>".
                string text = AttrUtils.GetAttrName(item.Key) + "+<color=#FF8E32>" + AttrUtils.GetAttrValueStr(item.Key, item.Value, false)+"</color>";
                infos.Add(text);
            }
            OnShowList(infos);
        }
        /// <summary>
        /// 相当于Show，窗口创建时调用一次
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
        }
        /// <summary>
        /// 相当于Hide，窗口关闭时调用一次
        /// </summary>
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }
        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask, false);
            base.OnHide();
        }

        private void OnShowList(List<string> list)
        {
            propertyList.SetDataList(list);
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers mainArea as the popup's area.
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }
    }
}
