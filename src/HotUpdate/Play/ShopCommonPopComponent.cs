/*
 * Binds a generic shop popup: a root-level close button and mask, a Container with a title image
 * and tip text, and a BotContianer scroll list driven by a ToggleGroupEX. Each reference is
 * resolved once by path in the constructor, and a missing child throws before the object is
 * returned.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopCommonPopComponent : ComponentBase
    {
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image titleIma;
        [HideInInspector] public Image botContianer;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Text tipTxt;
        [HideInInspector] public GameObject container;
        [HideInInspector] public GameObject content;
        [HideInInspector] public ToggleGroupEX limitItemGroup;

        public ShopCommonPopComponent(Transform transform) : base(transform)
        {
            // Unlike the other popups, CloseBtn is found directly under the root rather than
            // inside a content panel.
            closeBtn = mTransform.Find("CloseBtn").GetComponent<S3Button>();
            mask = mTransform.Find("Mask").GetComponent<Image>();
            titleIma = mTransform.Find("Container/TitleIma").GetComponent<Image>();
            botContianer = mTransform.Find("BotContianer").GetComponent<Image>();
            viewport = mTransform.Find("BotContianer/LimitItemGroup/Viewport").GetComponent<Image>();
            tipTxt = mTransform.Find("Container/TitleIma/TipTxt").GetComponent<Text>();
            container = mTransform.Find("Container").gameObject;
            content = mTransform.Find("BotContianer/LimitItemGroup/Viewport/Content").gameObject;
            // limitItemGroup sits on BotContianer/LimitItemGroup, the ancestor of the viewport and
            // content bound above.
            limitItemGroup = mTransform.Find("BotContianer/LimitItemGroup").GetComponent<ToggleGroupEX>();
        } 
    }
}
