/*
 * Binds the widgets of one currency shop entry: background, item icon, count and price labels, a
 * Cost group, an advert image, an HD image, an Exp readout, and a Discounts badge whose Layout
 * holds a discount label and an AddCurrency icon and value. Every reference is resolved once in
 * the constructor from a path relative to the entry's transform. A missing child throws
 * NullReferenceException and stops construction.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopCurrencyItemComponent : ComponentBase
    {
        [HideInInspector] public Image bg;
        [HideInInspector] public Image costIma;
        [HideInInspector] public Image advertIma;
        [HideInInspector] public Image addCurrencyIcon;
        [HideInInspector] public Image discounts;
        [HideInInspector] public Image hD;
        [HideInInspector] public Image expIcon;
        [HideInInspector] public Image exp;
        [HideInInspector] public Image itemIcon;
        [HideInInspector] public Text discountsTxt;
        [HideInInspector] public Text costTxt;
        [HideInInspector] public Text addValue;
        [HideInInspector] public Text countTxt;
        [HideInInspector] public Text priceTxt;
        [HideInInspector] public Text expValue;
        [HideInInspector] public GameObject layout;
        [HideInInspector] public GameObject cost;
        [HideInInspector] public GameObject addCurrency;

        public ShopCurrencyItemComponent(Transform transform) : base(transform)
        {
            bg = mTransform.Find("Bg").GetComponent<Image>();
            costIma = mTransform.Find("Cost/CostIma").GetComponent<Image>();
            advertIma = mTransform.Find("AdvertIma").GetComponent<Image>();
            // addCurrencyIcon is the deepest lookup, four levels down through
            // Discounts/Layout/AddCurrency, so renaming any of those three parents breaks it.
            addCurrencyIcon = mTransform.Find("Discounts/Layout/AddCurrency/AddCurrencyIcon").GetComponent<Image>();
            discounts = mTransform.Find("Discounts").GetComponent<Image>();
            hD = mTransform.Find("HD").GetComponent<Image>();
            expIcon = mTransform.Find("Exp/ExpIcon").GetComponent<Image>();
            exp = mTransform.Find("Exp").GetComponent<Image>();
            itemIcon = mTransform.Find("ItemIcon").GetComponent<Image>();
            // discountsTxt and addValue share the Discounts/Layout parent. Toggling layout or
            // addCurrency below hides these labels along with it.
            discountsTxt = mTransform.Find("Discounts/Layout/DiscountsTxt").GetComponent<Text>();
            costTxt = mTransform.Find("Cost/CostTxt").GetComponent<Text>();
            addValue = mTransform.Find("Discounts/Layout/AddCurrency/AddValue").GetComponent<Text>();
            countTxt = mTransform.Find("CountTxt").GetComponent<Text>();
            priceTxt = mTransform.Find("PriceTxt").GetComponent<Text>();
            expValue = mTransform.Find("Exp/ExpValue").GetComponent<Text>();
            // layout, cost and addCurrency are kept as GameObjects, the parents of the discount,
            // cost and add-currency widgets above.
            layout = mTransform.Find("Discounts/Layout").gameObject;
            cost = mTransform.Find("Cost").gameObject;
            addCurrency = mTransform.Find("Discounts/Layout/AddCurrency").gameObject;
        } 
    }
}
