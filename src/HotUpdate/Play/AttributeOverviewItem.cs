/*
 * Scroll-list cell that shows one attribute line. Initialize finds the DesTxt text under the cell,
 * and SetData writes the string form of whatever object the list passes in.
 */
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    /// <summary>
    ///装备属性Item
    /// </summary>
    public class AttributeOverviewItem : UIExtern.LoopScrollCellItemDelegate
    {
        private Text DesTxt;

        public override void Initialize(HotUpdate.UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);

            DesTxt = transform.Find("DesTxt").GetComponent<Text>();
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        public override void SetData(object info)
        {
            base.SetData(info);
            // info must be non-null, because ToString is called on it directly.
            DesTxt.text = info.ToString();
        }
    }
}
