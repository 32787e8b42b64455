/*
 * Holds the parts of a single currency entry, each found by name as a direct child of mTransform.
 * Each name must therefore be an immediate child of that node, because a missing child makes
 * Transform.Find return null and the constructor throw.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play 
{ 
    public class ShopPackCurrencyItemComponent:ComponentBase
    {
        [HideInInspector] public Image lightIma;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Image buyIma;
        [HideInInspector] public Text currencyCount;
        [HideInInspector] public Text nameTxt;

        public ShopPackCurrencyItemComponent(Transform transform):base(transform)
        {
            lightIma = mTransform.Find("LightIma").GetComponent<Image>();
            currencyIcon = mTransform.Find("CurrencyIcon").GetComponent<Image>();
            buyIma = mTransform.Find("BuyIma").GetComponent<Image>();
            currencyCount = mTransform.Find("CurrencyCount").GetComponent<Text>();
            nameTxt = mTransform.Find("NameTxt").GetComponent<Text>();
        }
    }
}
