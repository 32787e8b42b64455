/*
 * Binds one odds row: a quality image and label, plus a background image, an image and two texts
 * for the odds value. Each is found as a direct child of mTransform by its own name.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class CallOddsItemComponent : ComponentBase
    {
        [HideInInspector] public Image quality_ima;
        [HideInInspector] public Image odds_bg_ima;
        [HideInInspector] public Image odds_ima;
        [HideInInspector] public Text quality_txt;
        [HideInInspector] public Text odds_txt1;
        [HideInInspector] public Text odds_txt2;
        /// <summary>
        /// All six paths are direct children, so the row's hierarchy must stay flat; nesting any of
        /// them breaks its lookup.
        /// </summary>
        public CallOddsItemComponent(Transform transform) : base(transform)
        {
            quality_ima = mTransform.Find("quality_ima").GetComponent<Image>();
            odds_bg_ima = mTransform.Find("odds_bg_ima").GetComponent<Image>();
            odds_ima = mTransform.Find("odds_ima").GetComponent<Image>();
            quality_txt = mTransform.Find("quality_txt").GetComponent<Text>();
            odds_txt1 = mTransform.Find("odds_txt1").GetComponent<Text>();
            odds_txt2 = mTransform.Find("odds_txt2").GetComponent<Text>();
        }
    }
}
