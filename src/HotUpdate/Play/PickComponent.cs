/*
 * Caches the pick prompt's parts: a button holding fill and icon images, and a background image
 * holding the prompt text. Paths are relative to the root transform, so a renamed child makes the
 * constructor throw.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using HotUpdate.Play;
namespace HotUpdate.Play
{
    public class PickComponent : ComponentBase
    {
        [HideInInspector] public S3Button pick_Btn;
        [HideInInspector] public Image pickBg_Ima;
        [HideInInspector] public Image fill_Ima;
        [HideInInspector] public Image icon_Ima;
        [HideInInspector] public Text pick_Txt;

        public PickComponent(Transform transform) : base(transform)
        {
            pick_Btn = mTransform.Find("Pick_Btn").GetComponent<S3Button>();
            pickBg_Ima = mTransform.Find("PickBg_Ima").GetComponent<Image>();
            fill_Ima = mTransform.Find("Pick_Btn/Fill_Ima").GetComponent<Image>();
            icon_Ima = mTransform.Find("Pick_Btn/Icon_Ima").GetComponent<Image>();
            pick_Txt = mTransform.Find("PickBg_Ima/Pick_Txt").GetComponent<Text>();
        }
    }
}
