/*
 * Popup that lists the effects a source grants. SwitchView takes a title and a map from attribute
 * id to value, removes entries whose value is not positive, sorts the rest by id, and gives the
 * list one formatted line per attribute. The list's cells are AttributeOverviewItem instances. A
 * mask is activated on show and deactivated on hide, and clicking either the mask or the close
 * button closes the popup.
 */
using AOT;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AttributeOverviewPopView : DoWindow
    {
        AttributeOverviewPopComponent component;
        LoopScrollCellList DesList;

        public class Data
        {
            public string title;
            public Dictionary<int, BigInt> attributes;
        }
        public AttributeOverviewPopView()
        {
            LoadViewPrefab("Common/AttributeOverviewPop.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Null data leaves the title and list as they were from the previous call.
            if (data != null)
            {
                var temp = data as Data;
                component.title_Txt.text = Singleton<Lang>.Ins.Get(temp.title) + " " + Singleton<Lang>.Ins.Get("拥有效果总览");
                // The keys are copied to an array so entries can be removed during the loop. The
                // removal changes the caller's own dictionary.
                foreach (int key in temp.attributes.Keys.ToArray())
                {
                    if (temp.attributes[key] <= 0)
                    {
                        temp.attributes.Remove(key);
                    }
                }
                // The caller's map is replaced with one built from key-sorted pairs, so keys 7 and
                // 3 are inserted as 3 then 7.
                var result = from pair in temp.attributes orderby pair.Key select pair;
                temp.attributes = result.ToDictionary(p => p.Key, o => o.Value);
               
                // Each line is the attribute name followed by its formatted value wrapped in an
                // orange rich-text color tag.
                DesList.SetDataList(
                    (from pair in temp.attributes
                     select AttrUtils.GetAttrName(pair.Key) + "<color=#FF7200>" + AttrUtils.GetAttrValueStr(pair.Key, pair.Value) + "</color>").ToList());
            }
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new AttributeOverviewPopComponent(Transform);
            DesList = component.desList.GetComponent<LoopScrollCellList>();
            // Registers a factory, so the list creates a new AttributeOverviewItem for each cell
            // it needs.
            DesList.SetItemLogicDelegate(
                () =>
                {
                    return new AttributeOverviewItem();
                });
            OnIntEvent();
        }
        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
        }
        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask, false);
            base.OnHide();

        }
        protected override void Close()
        {
            base.Close();
        }
        void OnIntEvent()
        {
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }

    }
}
