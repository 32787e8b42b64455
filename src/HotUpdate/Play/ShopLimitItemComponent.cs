/*
 * Caches three direct children of the given transform, SelectIma and Icon as Image and TimeTxt as
 * Text, found by name in the constructor; a missing child makes construction throw.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopLimitItemComponent : ComponentBase
    {
        [HideInInspector] public Image selectIma;
        [HideInInspector] public Image icon;
        [HideInInspector] public Text timeTxt;

        public ShopLimitItemComponent(Transform transform) : base(transform)
        {
            selectIma = mTransform.Find("SelectIma").GetComponent<Image>();
            icon = mTransform.Find("Icon").GetComponent<Image>();
            timeTxt = mTransform.Find("TimeTxt").GetComponent<Text>();
        }
    }
}
