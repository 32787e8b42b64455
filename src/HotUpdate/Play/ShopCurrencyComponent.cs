/*
 * Binds a currency shop page made of a ScrollView whose Content holds a first title row and group.
 * A second title and group are found directly under the root, outside the scroll area. All
 * references are resolved by path once in the constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopCurrencyComponent : ComponentBase
    {
        [HideInInspector] public Image titleItem1;
        [HideInInspector] public Text titleITxt1;
        [HideInInspector] public GameObject scrollView;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject group1;
        [HideInInspector] public GameObject titleGo;
        [HideInInspector] public GameObject groupGo;

        public ShopCurrencyComponent(Transform transform) : base(transform)
        {
            // titleItem1, titleITxt1 and group1 live inside the scroll Content, so they scroll
            // with it.
            titleItem1 = mTransform.Find("ScrollView/Viewport/Content/TitleItem1").GetComponent<Image>();
            titleITxt1 = mTransform.Find("ScrollView/Viewport/Content/TitleItem1/TitleITxt1").GetComponent<Text>();
            scrollView = mTransform.Find("ScrollView").gameObject;
            viewport = mTransform.Find("ScrollView/Viewport").gameObject;
            content = mTransform.Find("ScrollView/Viewport/Content").gameObject;
            group1 = mTransform.Find("ScrollView/Viewport/Content/Group1").gameObject;
            // titleGo and groupGo come from TitleItem2 and Group2 directly under the root, not
            // from inside ScrollView/Viewport/Content like the first pair.
            titleGo = mTransform.Find("TitleItem2").gameObject;
            groupGo = mTransform.Find("Group2").gameObject;
        } 
    }
}
