/*
 * Shows one string of the rule list in the child named "Txt". A null item leaves whatever text the
 * recycled cell already had.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate
{
    class StrongholdRuleItem : LoopScrollCellItemDelegate
    {
        Text content;

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            content = transform.Find("Txt").GetComponent<Text>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            if (data != null)
            {
                content.text = data as string;
            }
        }
    }
}
