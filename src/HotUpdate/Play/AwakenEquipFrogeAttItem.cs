/*
 * Fills a scroll-list cell with one forge attribute. It shows the attribute's name, its current
 * value and its next-level value, all read from a ForgeAttrInfo that the list passes in.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AwakenEquipFrogeAttItem : LoopScrollCellItemDelegate
    {
        private FrogeArrItemComponent component;
        private BaseView win;
        private ForgeAttrInfo info;
        private int id;
        private int type;
        private int idx;

        public AwakenEquipFrogeAttItem(BaseView win)
        {
            this.win = win;
        }

        /// <summary>
        /// Builds the widget wrapper on the cell's transform, and SetData depends on it, so
        /// Initialize must run first.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new FrogeArrItemComponent(trans);
        }

        public override void SetData(object data)
        {
            // A null entry returns early, and the cell keeps showing its previous texts.
            if (data == null)
            {
                return;
            }

            info = data as ForgeAttrInfo;
            component.name.text = info.name;
            component.value.text = info.value;
            component.nextLevel.text = info.nextValue;
        }
    }
}
