/*
 * Drives one attribute row of a weapon spirit: its name, its current value and a floating
 * increment. SetData sets the shown value without animation, SetAttrUp animates from the current
 * value to a new one, and ResetData finishes any running animation at once. value holds the value
 * the row treats as committed and toValue holds the target of the latest animation; both are
 * changed in place with Set, never reassigned.
 */
using AOT;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 武魂属性item
    /// </summary>
    public class WeaponSpiritAttrItem
    {
        /// <summary>
        /// 属性item
        /// </summary>
        public Transform transform;
        private Text nameTxt;
        private Text valueTxt;
        private Text addTxt;
        /// <summary>
        /// 属性
        /// </summary>
        private int attr;
        /// <summary>
        /// 属性值
        /// </summary>
        private BigInt value;
        /// <summary>
        /// 属性升级的结束值
        /// </summary>
        private BigInt toValue;
        /// <summary>
        /// Non-null only while an increase animation is running; each entry point checks it so it
        /// can end the previous animation.
        /// </summary>
        private Sequence addAttrSequence;
        private CanvasGroup canvasGroup;
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="trans"></param>
        public WeaponSpiritAttrItem(Transform trans)
        {
            transform = trans;
            nameTxt = trans.Find("AttrName").GetComponent<Text>();
            valueTxt = trans.Find("AttrValue").GetComponent<Text>();
            addTxt = trans.Find("AddValue").GetComponent<Text>();
            // The add text fades through this CanvasGroup, so an alpha of 0 hides it without
            // disabling the object.
            canvasGroup = addTxt.GetComponent<CanvasGroup>();
            value = new BigInt(0);
            toValue = new BigInt(0);
        }

        /// <summary>
        /// 设置显示隐藏
        /// </summary>
        /// <param name="isActive"></param>
        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(transform, isActive);
        }

        /// <summary>
        /// 设置parent
        /// </summary>
        /// <param name="parent"></param>
        public void SetParent(Transform parent)
        {
            transform.SetParent(parent);
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="attr1"></param>
        /// <param name="value1"></param>
        public void SetData(int attr1, BigInt value1)
        {
            attr = attr1;
            // A running animation is killed without committing toValue, because value is
            // overwritten next.
            if (addAttrSequence != null)
            {
                addAttrSequence.Kill();
                addAttrSequence = null;
            }
            value.Set(value1);
            canvasGroup.alpha = 0;
            nameTxt.text = AttrUtils.GetAttrName(attr);
            valueTxt.text = "+" + AttrUtils.GetAttrValueStr(attr, value);
        }

        /// <summary>
        /// 属性增加时刷新界面
        /// </summary>
        /// <param name="curValue"></param>
        public void SetAttrUp(BigInt curValue)
        {
            //如果升级前已经存在动画，则结束之前动画
            if (addAttrSequence != null)
            {
                // Jumps the previous animation to its end, so the new increment is measured from
                // that target and not from a value caught mid-tween.
                value.Set(toValue);
                valueTxt.text = "+" + AttrUtils.GetAttrValueStr(attr, value);
                addAttrSequence.Kill();
                addAttrSequence = null;
            }

            toValue.Set(curValue);
            // Example: value 100 and curValue 150 give add 50, which is shown as the floating
            // text.
            BigInt add = toValue - value;
            addTxt.text = AttrUtils.GetAttrValueStr(attr, add) ?? "";
            canvasGroup.alpha = 0;
            var rect = addTxt.transform as RectTransform;
            // The floating text starts 22 units below its resting y and later slides up to 0.
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -22f);


            // SetUpdate(true) runs the sequence on unscaled time, so it still plays when the game
            // time scale is 0; auto-kill is off, and onComplete kills it instead.
            addAttrSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
            // Timeline: a 0.2 s fade-in, a 0.4 s hold, then 0.3 s in which the text rises, fades
            // out and the main value counts up together, then a last 0.3 s fade to 0, about 1.2 s
            // in all.
            addAttrSequence.Append(DOTween.To(() => canvasGroup.alpha, (v) => { canvasGroup.alpha = v; }, 1, 0.2f));
            addAttrSequence.AppendInterval(0.4f);
            addAttrSequence.Append(DOTween.To(() => rect.anchoredPosition,
                (v) => { rect.anchoredPosition = v; }, new Vector2(rect.anchoredPosition.x, 0), 0.3f));
            addAttrSequence.Join(DOTween.To(() => canvasGroup.alpha, (v) => { canvasGroup.alpha = v; }, 0,
                0.3f));
            // Counts on long values; the setter only rewrites the text and never changes value,
            // which onComplete commits.
            addAttrSequence.Join(DOTween.To(() => value.ToLong(), (v) =>
            {
                valueTxt.text = "+" + AttrUtils.GetAttrValueStr(attr, v);
            }, toValue.ToLong(), 0.3f));
            addAttrSequence.Append(
                DOTween.To(() => canvasGroup.alpha, (v) => { canvasGroup.alpha = v; }, 0, 0.3f));
            // Clears the field so later calls see no running animation, then commits the target.
            addAttrSequence.onComplete = () =>
            {
                addAttrSequence.Kill();
                addAttrSequence = null;
                value.Set(toValue);
            };
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public void ResetData()
        {
            addTxt.text = "";
            //如果升级前已经存在动画，则结束之前动画
            if (addAttrSequence != null)
            {
                value.Set(toValue);
                valueTxt.text = "+" + AttrUtils.GetAttrValueStr(attr, value);
                addAttrSequence.Kill();
                addAttrSequence = null;
            }
        }
    }
}
