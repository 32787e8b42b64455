/*
 * Binds the parts of a buy button: a Cost group with an icon and a number, an Exp group with an
 * icon and a value, and a FreeTxt label. All are found relative to the button's own transform in
 * the constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopBuyBtnComponent : ComponentBase
    {
        [HideInInspector] public Image costIcon;
        [HideInInspector] public Image exp;
        [HideInInspector] public Image expIcon;
        [HideInInspector] public Text costNum;
        [HideInInspector] public Text freeTxt;
        [HideInInspector] public Text expValue;
        [HideInInspector] public GameObject cost;

        public ShopBuyBtnComponent(Transform transform) : base(transform)
        {
            costIcon = mTransform.Find("Cost/CostIcon").GetComponent<Image>();
            exp = mTransform.Find("Exp").GetComponent<Image>();
            expIcon = mTransform.Find("Exp/ExpIcon").GetComponent<Image>();
            costNum = mTransform.Find("Cost/CostNum").GetComponent<Text>();
            freeTxt = mTransform.Find("FreeTxt").GetComponent<Text>();
            expValue = mTransform.Find("Exp/ExpValue").GetComponent<Text>();
            // cost keeps the Cost GameObject itself, the parent of costIcon and costNum.
            cost = mTransform.Find("Cost").gameObject;
        } 
    }
}
