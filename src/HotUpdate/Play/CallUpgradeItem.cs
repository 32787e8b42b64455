/*
 * Shows one quality tier of call odds: quality art and name, odds backgrounds and up to two odds
 * strings. Hide drops the CanvasGroup alpha to 0. SetData fills the widgets, fades the alpha to 1
 * over 0.2 seconds and plays the odds-open effect at the item's origin. Calling Hide and then
 * SetData therefore gives a fade-in reveal.
 */
using DG.Tweening;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallUpgradeItem
    {
        Transform transform;
        
        Image quality_ima;
        Text quality_txt;
        Image odds_bg_ima;
        Image odds_ima;
        Text odds_txt1;
        Text odds_txt2;
        
        BaseView view;
        CanvasGroup canvasGroup;

        public CallUpgradeItem(BaseView view, Transform transform)
        {
            this.view = view;
            this.transform = transform;
            canvasGroup = transform.GetComponent<CanvasGroup>();
            quality_ima = transform.Find("quality_ima").GetComponent<Image>();
            quality_txt = transform.Find("quality_txt").GetComponent<Text>();
            odds_bg_ima = transform.Find("odds_bg_ima").GetComponent<Image>();
            odds_ima = transform.Find("odds_ima").GetComponent<Image>();
            odds_txt1 = transform.Find("odds_txt1").GetComponent<Text>();
            odds_txt2 = transform.Find("odds_txt2").GetComponent<Text>();
        }

        public void Hide()
        {
            canvasGroup.alpha = 0;

        }

        public void SetData(int quality, string odds1, string odds2)
        {
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaPoolImg(quality), quality_ima);
            quality_txt.text = UIConfigure.GetHeroQuaStr(quality);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCallOddsQuaBgImg(quality), odds_bg_ima);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCallOddsQuaImg(quality), odds_ima);
            odds_txt1.text = odds1;

            // The second odds text appears only when a non-empty string is passed; while hidden,
            // the label keeps its old text.
            GameObjectUtil.SetActive(odds_txt2, !string.IsNullOrEmpty(odds2));
            if (!string.IsNullOrEmpty(odds2))
            {
                odds_txt2.text = odds2;
            }
            
            // The tween starts from the current alpha, so calling SetData without Hide first still
            // ends at full opacity.
            DOTween.To(() => canvasGroup.alpha, v => canvasGroup.alpha = v, 1, 0.2f);
            EffectUtils.PlayEffect(EffectConst.UI_Call_Odds_Open_2100124, transform, Vector3.zero);
        }
    }
}
