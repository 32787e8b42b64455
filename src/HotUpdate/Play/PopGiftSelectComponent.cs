/*
 * Caches a gift selection popup's parts: a root Mask button containing MainArea, with a Bg group
 * of left and right images and a ScrollView. Inside its Viewport sits a GiftLayout holding one
 * GiftItem button.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using HotUpdate.Play;
namespace HotUpdate.Play
{
    public class PopGiftSelectComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public Image mainArea;
        [HideInInspector] public GameObject bg;
        [HideInInspector] public Image left;
        [HideInInspector] public Image right;
        [HideInInspector] public GameObject scrollView;
        [HideInInspector] public Image viewport;
        [HideInInspector] public GameObject giftLayout;
        /// <summary>
        /// Only the first GiftItem under GiftLayout is cached, with its icon, count and
        /// quality-text children; any other entries in the layout are not referenced here.
        /// </summary>
        [HideInInspector] public S3Button giftItem;
        [HideInInspector] public Image giftItemIcon;
        [HideInInspector] public Text giftItemCount;
        [HideInInspector] public Text giftItemQuaTxt;

        /// <summary>
        /// Every path is relative to the root transform, and a renamed or missing child makes the
        /// constructor throw.
        /// </summary>
        public PopGiftSelectComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            mainArea = mTransform.Find("Mask/MainArea").GetComponent<Image>();
            bg = mTransform.Find("Mask/MainArea/Bg").gameObject;
            left = mTransform.Find("Mask/MainArea/Bg/Left").GetComponent<Image>();
            right = mTransform.Find("Mask/MainArea/Bg/Right").GetComponent<Image>();
            scrollView = mTransform.Find("Mask/MainArea/ScrollView").gameObject;
            viewport = mTransform.Find("Mask/MainArea/ScrollView/Viewport").GetComponent<Image>();
            giftLayout = mTransform.Find("Mask/MainArea/ScrollView/Viewport/GiftLayout").gameObject;
            giftItem = mTransform.Find("Mask/MainArea/ScrollView/Viewport/GiftLayout/GiftItem").GetComponent<S3Button>();
            giftItemIcon = mTransform.Find("Mask/MainArea/ScrollView/Viewport/GiftLayout/GiftItem/GiftItemIcon").GetComponent<Image>();
            giftItemCount = mTransform.Find("Mask/MainArea/ScrollView/Viewport/GiftLayout/GiftItem/GiftItemCount").GetComponent<Text>();
            giftItemQuaTxt = mTransform.Find("Mask/MainArea/ScrollView/Viewport/GiftLayout/GiftItem/GiftItemQuaTxt").GetComponent<Text>();
        }
    }
}
