/*
 * Popup shown when crafting fails: it loads its prefab into the pop area, shows the localized
 * failure text, and closes when the mask is clicked.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CreatPropFailpop : DoWindow
    {
        CreatGetPropFailPopComponent component;
        
        private ItemEntity item;
        public CreatPropFailpop()
        {
            this.LoadViewPrefab("AwakenEquip/CreatGetPropFailPop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, this.RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                // A non-ItemEntity argument makes the as-cast yield null, and null data keeps the
                // earlier item.
                item = data as ItemEntity;
            }
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CreatGetPropFailPopComponent(Transform);

            component.mark.OnClickEvent=Close;

        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt.text = Singleton<Lang>.Ins.Get("炼制失败");
        }
    }
}
