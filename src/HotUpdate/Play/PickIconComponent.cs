/*
 * Caches the icon pick prompt's parts: a button holding fill and icon images, and a tip image
 * holding the tip text. Every path is relative to the root transform, and a missing child makes
 * the constructor throw.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using HotUpdate.Play;
namespace HotUpdate.Play
{
    public class PickIconComponent : ComponentBase
    {
        [HideInInspector] public S3Button pick_Ima;
        [HideInInspector] public Image pickTip_Img;
        [HideInInspector] public Image fill_Ima;
        [HideInInspector] public Image icon_Ima;
        [HideInInspector] public Text tip_Txt;

        public PickIconComponent(Transform transform) : base(transform)
        {
            pick_Ima = mTransform.Find("Pick_Ima").GetComponent<S3Button>();
            pickTip_Img = mTransform.Find("PickTip_Img").GetComponent<Image>();
            fill_Ima = mTransform.Find("Pick_Ima/Fill_Ima").GetComponent<Image>();
            icon_Ima = mTransform.Find("Pick_Ima/Icon_Ima").GetComponent<Image>();
            tip_Txt = mTransform.Find("PickTip_Img/Tip_Txt").GetComponent<Text>();
        }
    }
}
