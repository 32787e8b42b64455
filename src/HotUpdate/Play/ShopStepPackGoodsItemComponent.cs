/*
 * Binds one goods entry: an Item child holding the icon, count, unselected overlay and a nested
 * ShowIma button, plus LightIma, BuyIma, QuaTxt and GoodsName as direct children of mTransform.
 * The constructor sets each field once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopStepPackGoodsItemComponent : ComponentBase
    {
        [HideInInspector] public HotUpdate.UIExtern.S3Button item;
        [HideInInspector] public HotUpdate.UIExtern.S3Button showIma;
        [HideInInspector] public UnityEngine.UI.Image lightIma;
        [HideInInspector] public UnityEngine.UI.Image itemIcon;
        [HideInInspector] public UnityEngine.UI.Image unSelectIma; 
        [HideInInspector] public UnityEngine.UI.Image buyIma;
        [HideInInspector] public UnityEngine.UI.Text itemCount;
        [HideInInspector] public UnityEngine.UI.Text quaTxt;
        [HideInInspector] public UnityEngine.UI.Text goodsName;
        public ShopStepPackGoodsItemComponent(Transform transform) : base(transform)
        {
            item = mTransform.Find("Item").GetComponent<HotUpdate.UIExtern.S3Button>();
            // showIma is an S3Button nested inside the item S3Button, so both nodes must carry
            // that component or the matching field stays null.
            showIma = mTransform.Find("Item/ShowIma").GetComponent<HotUpdate.UIExtern.S3Button>();
            // lightIma and buyIma sit outside Item, so deactivating the Item node leaves them as
            // they are.
            lightIma = mTransform.Find("LightIma").GetComponent<UnityEngine.UI.Image>();
            itemIcon = mTransform.Find("Item/ItemIcon").GetComponent<UnityEngine.UI.Image>();
            unSelectIma = mTransform.Find("Item/UnSelectIma").GetComponent<UnityEngine.UI.Image>();
            buyIma = mTransform.Find("BuyIma").GetComponent<UnityEngine.UI.Image>();
            itemCount = mTransform.Find("Item/ItemCount").GetComponent<UnityEngine.UI.Text>();
            quaTxt = mTransform.Find("QuaTxt").GetComponent<UnityEngine.UI.Text>();
            goodsName = mTransform.Find("GoodsName").GetComponent<UnityEngine.UI.Text>();
        }
    }
}
