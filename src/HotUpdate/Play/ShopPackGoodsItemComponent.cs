/*
 * Holds the parts of a goods entry, found as direct children of mTransform. itemLayout keeps the
 * GameObject and needs only that node to exist, while LightIma and GoodsName must carry an Image
 * and a Text.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play 
{ 
    public class ShopPackGoodsItemComponent:ComponentBase
    {
        [HideInInspector] public Image lightIma;
        [HideInInspector] public Text goodsName;
        [HideInInspector] public GameObject itemLayout;

        public ShopPackGoodsItemComponent(Transform transform):base(transform)
        {
            lightIma = mTransform.Find("LightIma").GetComponent<Image>();
            goodsName = mTransform.Find("GoodsName").GetComponent<Text>();
            itemLayout = mTransform.Find("ItemLayout").gameObject;
        }
    }
}
