/*
 * Drives one owned-effect attribute line. SetData shows a value. SetAttrUp plays a DOTween
 * sequence that fades in a "+difference" label, slides it up while fading it out, and then commits
 * the new total. value holds the total on screen and toValue the target of a running animation;
 * both are allocated once and updated through Set. ReSet replaces the line with the localized 无
 * text and stops any animation.
 */
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RoleHeadAttrItem
    {
        public Transform _transform;
        private Text holdTxt;
        private Text attrTxt;
        private Text addTxt;
        private CanvasGroup canvasGroup;

        private int attr;
        private BigInt value;
        private BigInt toValue;

        /// <summary>
        /// Non-null only while an increase animation runs; onComplete and ReSet set it back to
        /// null.
        /// </summary>
        private Sequence attrAddSequence;
        public RoleHeadAttrItem(Transform transform)
        {
            _transform = transform;
            holdTxt = transform.Find("Hold_Txt").GetComponent<Text>();
            attrTxt = transform.Find("Att_Txt").GetComponent<Text>();
            addTxt = transform.Find("Add_Txt").GetComponent<Text>();
            canvasGroup = addTxt.GetComponent<CanvasGroup>();
            value = new BigInt(0);
            toValue = new BigInt(0);
            holdTxt.text = Lang.Ins.Get("拥有效果");
        }

        /// <summary>
        /// 展示属性值
        /// </summary>
        /// <param name="attr"></param>
        /// <param name="value"></param>
        public void SetData(int attr, BigInt value)
        {
            this.attr = attr;
            this.value.Set(value);
            // Hides the "+difference" label; SetAttrUp fades it back in.
            canvasGroup.alpha = 0f;
            attrTxt.text = $"{AttrUtils.GetAttrName(this.attr)}<color=#EB8500>{AttrUtils.GetAttrValueStr(this.attr, this.value, true)}</color>";
        }

        public void ReSet()
        {
            attrTxt.text = Lang.Ins.Get("无");
            addTxt.text = "";
            if (attrAddSequence != null)
            {
                TweenExtensions.Kill(attrAddSequence, false);
                attrAddSequence = null;
            }
        }

        public void SetAttrUp(BigInt curValue)
        {
            // If an increase is still playing, its target is committed and the sequence killed, so
            // the next difference is measured from that target. Example: while 100 is animating to
            // 150, a call with 180 commits 150 and shows "+30".
            if (attrAddSequence != null)
            {
                value.Set(toValue);
                attrTxt.text = $"{AttrUtils.GetAttrName(attr)}<color=#EB8500>{AttrUtils.GetAttrValueStr(attr, value, true)}</color>";
                TweenExtensions.Kill(attrAddSequence, false);
                attrAddSequence = null;
            }
            toValue.Set(curValue);
            // The increase is formatted the same way as the total.
            var addValue = toValue - value;
            addTxt.text = $"+{AttrUtils.GetAttrValueStr(attr, addValue, true)}";
            RectTransform rect = addTxt.transform as RectTransform;

            // The label restarts 22 units below its rest position, fully transparent.
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -22f);
            canvasGroup.alpha = 0;
            attrAddSequence = DOTween.Sequence();
            // SetAutoKill(false) keeps the sequence alive after it ends, so onComplete kills it
            // itself. SetUpdate(true) runs it independently of Time.timeScale.
            attrAddSequence.SetAutoKill(false).SetUpdate(true);
            attrAddSequence.Append(DOTween.To(() =>
            {
                return canvasGroup.alpha;
            },
            v =>
            {
                canvasGroup.alpha = v;
            }, 1f, 0.2f));
            // Timeline: a 0.2 s fade-in, a 0.4 s hold, then 0.3 s of slide to y 0, fade-out and
            // total update together, then 0.3 s more on alpha, about 1.2 s in all.
            attrAddSequence.AppendInterval(0.4f);
            attrAddSequence.Append(DOTween.To(() =>
            {
                return rect.anchoredPosition;
            }, v =>
            {
                rect.anchoredPosition = v;
            }, new Vector2(rect.anchoredPosition.x, 0), 0.3f));
            attrAddSequence.Join(DOTween.To(() =>
            {
                return canvasGroup.alpha;
            }, v =>
            {
                canvasGroup.alpha = v;
            }, 0, 0.3f));
            // This tween only sets the timing: its setter ignores the interpolated number and
            // writes toValue's text, so the total jumps to the new value on the step's first
            // frame.
            attrAddSequence.Join(DOTween.To(() => value.ToLong(), v =>
            {
                attrTxt.text = $"{AttrUtils.GetAttrName(attr)}<color=#EB8500>{AttrUtils.GetAttrValueStr(attr, toValue, true)}</color>";
            }, toValue.ToLong(), 0.3f));
            attrAddSequence.Append(DOTween.To(() =>
            {
                return canvasGroup.alpha;
            }, v =>
            {
                canvasGroup.alpha = v;
            }, 0, 0.3f));
            attrAddSequence.onComplete = delegate
            {
                TweenExtensions.Kill(attrAddSequence, false);
                attrAddSequence = null;
                value.Set(toValue);
                attrTxt.text = $"{AttrUtils.GetAttrName(attr)}<color=#EB8500>{AttrUtils.GetAttrValueStr(attr, value, true)}</color>";
            };
        }
    }
}
