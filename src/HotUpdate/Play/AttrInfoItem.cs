/*
 * One attribute row with a floating "+gain" label. SetData shows a value without animation,
 * SetAttrUp animates from the shown value to a new one, and ResetData ends a running animation
 * early. value holds what the row displays and toValue the target; both are BigInt objects created
 * once and then overwritten with Set. An animation cut short by another call or by ResetData first
 * snaps value to its target, so the next gain is measured from that target.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class AttrInfoItem
    {
        public Transform _transform;
        private Text attrName;
        private Text attrValue;
        private Text addValue;
        private CanvasGroup canvasGroup;
        /// <summary>
        /// The running gain animation, or null. It is built with SetAutoKill(false), so it is
        /// killed explicitly when it finishes or is interrupted.
        /// </summary>
        private Sequence attrAddSequence;
        private int attr;
        private BigInt value;
        private BigInt toValue;

        public AttrInfoItem(Transform transform)
        {
            _transform = transform;
            attrName = transform.Find("AttrName").GetComponent<Text>();
            attrValue = transform.Find("AttrValue").GetComponent<Text>();
            addValue = transform.Find("AddValue").GetComponent<Text>();
            canvasGroup = addValue.GetComponent<CanvasGroup>();
            toValue = new BigInt(0);
            value = new BigInt(0);
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(_transform, isActive);
        }

        public void SetParent(Transform parent)
        {
            _transform.SetParent(parent);
        }

        public void SetData(int attr, BigInt value1)
        {
            this.attr = attr;
            value.Set(value1);
            canvasGroup.alpha = 0;
            attrName.text = AttrUtils.GetAttrName(attr);
            attrValue.text = "+" + AttrUtils.GetAttrValueStr(attr, value);
        }

        public void SetAttrUp(BigInt curValue)
        {
            if (attrAddSequence != null)
            {
                value.Set(toValue);
                attrValue.text = "+" + AttrUtils.GetAttrValueStr(attr, value);
                attrAddSequence.Kill();
                attrAddSequence = null;
            }
            toValue.Set(curValue);
            // The gain on the label: with a shown value of 100 and a new value of 150, it is the
            // formatted value of 50.
            BigInt diff = toValue - value;
            addValue.text = "+" + AttrUtils.GetAttrValueStr(attr, diff);
            RectTransform rect = addValue.transform as RectTransform;
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -22);
            canvasGroup.alpha = 0;
            // SetUpdate(true) makes the sequence ignore Unity's time scale. It fades the label in
            // over 0.2 s and holds for 0.4 s. Over the next 0.3 s it slides the label from y -22
            // to 0, fades it out and counts the value text up to the target, then adds a further
            // 0.3 s fade, about 1.2 s in all.
            attrAddSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
            attrAddSequence.Append(DOTween.To(() => canvasGroup.alpha, (v) => canvasGroup.alpha = v, 1, 0.2f));
            attrAddSequence.AppendInterval(0.4f);
            attrAddSequence.Append(DOTween.To(() => rect.anchoredPosition, (v) => rect.anchoredPosition = v, new Vector2(rect.anchoredPosition.x, 0), 0.3f));
            attrAddSequence.Join(DOTween.To(() => canvasGroup.alpha, (v) => canvasGroup.alpha = v, 0, 0.3f));
            attrAddSequence.Join(DOTween.To(new BigIntPlug(), () => value, (tempValue) =>
            {
                attrValue.text = "+" + AttrUtils.GetAttrValueStr(attr, tempValue);
            }, toValue, 0.3f));
            attrAddSequence.Append(DOTween.To(() => canvasGroup.alpha, (v) => canvasGroup.alpha = v, 0, 0.3f));
            attrAddSequence.onComplete = () =>
            {
                attrAddSequence.Kill();
                attrAddSequence = null;
                // Commits the target only at the end; until then value still holds the start point
                // of the count tween.
                value.Set(toValue);
            };
        }

        public void ResetData()
        {
            addValue.text = "";
            if (attrAddSequence != null)
            {
                value.Set(toValue);
                attrValue.text = "+" + AttrUtils.GetAttrValueStr(attr, value);
                attrAddSequence.Kill();
                attrAddSequence = null;
            }

        }
    }
}
