/*
 * Looks up a scroll view, its viewport and content, plus a title image with its text and a group
 * beneath that content, and keeps them in public fields for other code to use. Every path is
 * resolved once, in the constructor, against the inherited mTransform, and a missing path makes
 * construction throw.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopExtensionComponent : ComponentBase
    {
        [HideInInspector] public Image titleItem1;
        [HideInInspector] public Text titleITxt1;
        [HideInInspector] public GameObject scrollView;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject group1;

        public ShopExtensionComponent(Transform transform) : base(transform)
        {
            titleItem1 = mTransform.Find("ScrollView/Viewport/Content/TitleItem1").GetComponent<Image>();
            titleITxt1 = mTransform.Find("ScrollView/Viewport/Content/TitleItem1/TitleITxt1").GetComponent<Text>();
            scrollView = mTransform.Find("ScrollView").gameObject;
            viewport = mTransform.Find("ScrollView/Viewport").gameObject;
            content = mTransform.Find("ScrollView/Viewport/Content").gameObject;
            group1 = mTransform.Find("ScrollView/Viewport/Content/Group1").gameObject;
        }
    }
}
