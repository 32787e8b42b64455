/*
 * Caches the background Image, icon Image and count Text of a single entry, each a direct child of
 * mTransform found by name. The constructor throws if ItemBg, ItemIcon or ItemCount is absent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopPackLayoutItemComponent : ComponentBase
    {
        [HideInInspector] public UnityEngine.UI.Image itemBg;
        [HideInInspector] public UnityEngine.UI.Image itemIcon;
        [HideInInspector] public UnityEngine.UI.Text itemCount;
        public ShopPackLayoutItemComponent(Transform transform) : base(transform)
        {
            itemBg = mTransform.Find("ItemBg").GetComponent<UnityEngine.UI.Image>();
            itemIcon = mTransform.Find("ItemIcon").GetComponent<UnityEngine.UI.Image>();
            itemCount = mTransform.Find("ItemCount").GetComponent<UnityEngine.UI.Text>();
        }
    }
}
