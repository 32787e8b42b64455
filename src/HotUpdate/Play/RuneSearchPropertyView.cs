/*
 * Popup that totals the attribute bonuses of every active rune and lists each total as one text
 * line. SwitchView builds the lines from RuneModule data and hands them to a LoopScrollCellList
 * whose cells are RunePropteryItem instances. The close button and the mask both close it, and the
 * mask is shown in OnShow and hidden in OnHide.
 */
using AOT;
using HotUpdate;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class RuneSearchPropertyView:DoWindow
    {
        public RuneSearchPropertyView()
        {
            LoadViewPrefab("Rune/RuneSearchProperty.prefab");
        }
        private RuneSearchPropertyComponent component;
        LoopScrollCellList propertyList;

        protected override void OnInited()
        {
            base.OnInited();
            component=new RuneSearchPropertyComponent(Transform);
            propertyList=component.desList.GetComponent<LoopScrollCellList>();
            component.title_Txt.text = Lang.Ins.Get("符印拥有效果总览");
            // Each list cell gets a new RunePropteryItem bound to this view.
            propertyList.SetItemLogicDelegate(() => { return new RunePropteryItem(this); });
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
            // Reapplies the title after a language change.
            component.title_Txt.text = Lang.Ins.Get("符印拥有效果总览");
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
        }
        /// <summary>
        /// data may be a boxed int or null; the value read from it is never
        /// used.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            int system = data is int ? (int)data : 0;
            Dictionary<int, BigInt> dict = new Dictionary<int, BigInt>();
            List<string> listStr = new List<string>();
            // Runes come grouped in lists, and only active runes add to the totals.
            foreach (var item in ManagedSingleton<RuneModule>.Ins.Data.GetRuneAll().Values)
            {
                for (int i = 0; i < item.Count; i++)
                {
                    if (item[i].IsActive)
                    {
                        foreach (var runeValue in item[i].db.ATTR_AttributeStruct)
                        {
                            if (dict.ContainsKey(runeValue.Key))
                            {
                                // Totals are value × level per attribute key: two active runes
                                // giving the same key 10 at levels 2 and 3 sum to 50.
                                dict[runeValue.Key] += runeValue.Value * item[i].level;
                            }
                            else
                            {
                                dict.Add(runeValue.Key, runeValue.Value * item[i].level);
                            }
                        }
                    }
                }
            }
            
            foreach (var item in dict)
            {
                // Formats each total as the attribute name followed by its value wrapped in an
                // orange rich-text color tag.
                var str = AttrUtils.GetAttrName(item.Key) + "+<color=#FF8E32>" + AttrUtils.GetAttrValueStr(item.Key, item.Value) + "</color>";
                listStr.Add(str);
            }
            OnShowList(listStr);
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
        
        void OnShowList(List<string> list)
        {
            propertyList.SetDataList(list);
        }

        /// <summary>
        /// Registers mainArea as the popup area.
        /// </summary>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }
    }
}
