/*
 * Wraps a single Image, looked up once in the constructor through mTransform.Find, as the public
 * field shopAndItem.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopAndItemComponent : ComponentBase
    {
        [HideInInspector] public Image shopAndItem;

        public ShopAndItemComponent(Transform transform) : base(transform)
        {
            shopAndItem = mTransform.Find("").GetComponent<Image>();
        } 
    }
}
