/*
 * Shows one pet attribute as its name plus a formatted value on a Text, and animates rises with a
 * floating "+delta" label. SetData sets the value at once and cancels any running animation.
 * SetAttrUp builds a DOTween sequence: it fades the label in, holds, then slides it up while
 * fading it out and counting the main text from the old number to the new one. value is the
 * settled number and toValue the target, and they differ only until the sequence completes or is
 * cut short.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using HotUpdate.UIExtern;
using HotUpdate;
using HotUpdate.Play;

namespace HotUpdate.Play
{
    public class PetAttrItem
    {
        private Text valueTxt;
        private Text addTxt;
        private CanvasGroup canvasGroup;
        private Sequence attrAddSequence;
        private int attr;
        private int value;
        private int toValue;

        /// <summary>
        /// Needs the value Text on this transform and a child "Add_Txt" with a Text and a
        /// CanvasGroup; if any is missing, Find or GetComponent yields null and the constructor
        /// throws.
        /// </summary>
        public PetAttrItem(Transform transform)
        {
            valueTxt = transform.GetComponent<Text>();
            addTxt = transform.Find("Add_Txt").GetComponent<Text>();
            canvasGroup = addTxt.GetComponent<CanvasGroup>();
            value = 0;
            toValue = 0;
        }

        public void SetData(int attr, int value)
        {
            if (attrAddSequence != null)
            {
                attrAddSequence.Kill();
                attrAddSequence = null;
            }
            this.attr = attr;
            this.value = value;
            toValue = value;
            canvasGroup.alpha = 0;
            valueTxt.text = AttrUtils.GetAttrName(attr)+ColorUtil.GetColorStr(AttrUtils.GetAttrValueStr(attr, value), "ff8e32");
        }

        public void SetAttrUp(int curValue)
        {
            // A rise still playing is snapped to its target first, so the new delta counts from
            // the last target: 100 rising to 120, then a call with 150, shows "+30", not "+50".
            if (attrAddSequence != null)
            {
                value = toValue;
                valueTxt.text = AttrUtils.GetAttrName(attr) + ColorUtil.GetColorStr(AttrUtils.GetAttrValueStr(attr, value), "ff8e32");
                attrAddSequence.Kill();
                attrAddSequence = null;
            }
            toValue = curValue;
            int addValue = toValue - value;
            addTxt.text = "+" + AttrUtils.GetAttrValueStr(attr, addValue);
            RectTransform rect = addTxt.transform as RectTransform;
            // The label restarts at y = -22 each time and later slides to 0.
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -22);
            canvasGroup.alpha = 0;
            // Auto-kill is off so onComplete can kill the sequence and null the field itself;
            // SetUpdate(true) runs it on unscaled time, so it still plays when timeScale is 0.
            attrAddSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
            attrAddSequence.Append(DOTween.To(()=>canvasGroup.alpha,v=>canvasGroup.alpha = v,1,0.2f));
            attrAddSequence.AppendInterval(0.4f);
            attrAddSequence.Append(DOTween.To(() => rect.anchoredPosition, v => rect.anchoredPosition = v, new Vector2(rect.anchoredPosition.x, 0), 0.3f));
            attrAddSequence.Join(DOTween.To(() => canvasGroup.alpha, v => canvasGroup.alpha = v, 0, 0.3f));
            // The getter reads value but the setter only rewrites the text, so value keeps the old
            // number until onComplete; the whole timeline is 0.2 + 0.4 + 0.3 + 0.3 = 1.2 seconds.
            attrAddSequence.Join(DOTween.To(()=>value,v=> { valueTxt.text = AttrUtils.GetAttrName(attr) + ColorUtil.GetColorStr(AttrUtils.GetAttrValueStr(attr, v), "ff8e32"); },toValue,0.3f));
            // Alpha is already 0 here, so this step only holds the sequence open for another 0.3
            // seconds before value is committed.
            attrAddSequence.Append(DOTween.To(() => canvasGroup.alpha, v => canvasGroup.alpha = v, 0, 0.3f));
            attrAddSequence.onComplete = () => {
                attrAddSequence.Kill();
                attrAddSequence = null;
                value = toValue;
            };
        }
    }
}
