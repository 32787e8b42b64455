/*
 * Popup that lists the total awaken attributes. It reuses the rune search-property layout and
 * RunePropteryItem cells. On each SwitchView it turns the sums from GetPreInfosAtt into one
 * display string per attribute key and passes them to the loop scroll list. The mask is shown in
 * OnShow and hidden in OnHide, before base.OnHide runs.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class AwakenSearchPropertyView : DoWindow
    {
        private RuneSearchPropertyComponent component;
        private LoopScrollCellList propertyList;

        public AwakenSearchPropertyView()
        {
            LoadViewPrefab("Awaken/AwakenSearchProperty.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new RuneSearchPropertyComponent(Transform);
            propertyList = component.desList.GetComponent<LoopScrollCellList>();
            component.title_Txt.text = Lang.Ins.Get("觉醒属性总览");
            propertyList.SetItemLogicDelegate(() => new RunePropteryItem(this));
            InitClickEvent();
        }

        private void InitClickEvent()
        {
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_Txt.text = Lang.Ins.Get("觉醒属性总览");
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
        }

        /// <summary>
        /// The list is rebuilt from current data on every switch. The order follows the dictionary
        /// returned by GetPreInfosAtt.
        /// </summary>
        public override void SwitchView(int systemId,object data=null)
        {
            base.SwitchView(systemId, data);
              Dictionary<int, BigInt> preAttr  = ManagedSingleton<AwakenData>.Ins.GetPreInfosAtt();
                List<string> des = new List<string>();
                foreach (KeyValuePair<int, BigInt> item in preAttr)
                {
                    // Each line is the attribute name, a plus sign, and the formatted value
                    // wrapped in a colour tag.
                    string desitem = AttrUtils.GetAttrName(item.Key) + "+<color=#FF8E32>" + AttrUtils.GetAttrValueStr(item.Key, item.Value) + "</color>";
                    des.Add(desitem);
                }
            OnShowList(des);
        }
        protected override void OnRegister()
        {
            base.OnRegister();
        }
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
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }
    }
}
