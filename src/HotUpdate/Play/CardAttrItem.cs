/*
 * Shows one attribute row of a card: the attribute name with its value in an orange colour string,
 * a floating "+N" gain text, and an arrow with the next-level increase. SetData fixes the
 * attribute, level and shown value. SetAttrUp then compares a new value with the shown one and,
 * when they differ, plays an effect and a DOTween sequence that fades the gain text in, slides it
 * up while fading it out, and counts the label toward the target. The field value holds what is
 * displayed and toValue holds the target. A running sequence is cut short, with value snapped to
 * toValue, before a new one starts or on ResetData. OnShowNextLevel and OnHideNextLevel move the
 * arrow between two x positions.
 */
using DG.Tweening;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /** 卡牌属性显示组件 */
    public class CardAttrItem
    {
        public Transform _transform;
        
        private Text skillDesTxt;

        private Text addTxt;  //属性新增

        private Text percentTxt; //增益文本

        private Transform arrowImg; //箭头
        
        /// <summary>
        /// Taken from addTxt, so its alpha fades only the gain text, not the whole row.
        /// </summary>
        private CanvasGroup canvasGroup;

        private int attr;

        /// <summary>
        /// Allocated once and then updated in place through Set, so the tween callbacks and
        /// SetAttrUp always read the current object.
        /// </summary>
        private BigInt value;

        private BigInt toValue;

        private int level;

        public CardAttrItem(Transform transform)
        {
            _transform = transform;
            // Each child path must exist under the row; if it does not, Find returns null and the
            // GetComponent call throws.
            skillDesTxt = transform.Find("SkillDesTxt").GetComponent<Text>();
            addTxt = transform.Find("SkillDesTxt/Add_Txt").GetComponent<Text>();
            percentTxt = transform.Find("Arrow/Percent_Txt").GetComponent<Text>();
            arrowImg = transform.Find("Arrow").transform;
            canvasGroup = addTxt.GetComponent<CanvasGroup>();
            toValue = new BigInt(0);
            value = new BigInt(0);
            level = 0;
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(_transform, isActive);
        }

        /** 设置属性信息*/
        public void SetData(int attr, BigInt value1, int level)
        {
            this.level = level;
            this.attr = attr;
            value.Set(value1);
            // Hides any gain text left over from an earlier animation on this reused row.
            canvasGroup.alpha = 0;
            skillDesTxt.text = AttrUtils.GetAttrName(attr) + ColorUtil.GetColorStr(AttrUtils.GetAttrValueStr(attr, value), "ff8e32");
        }

        public bool IsLevelUpgrade(int curLevel)
        {
            // Any change of level counts, whether up or down. For example, stored level 3 with
            // curLevel 3 gives false, and with curLevel 2 it gives true.
            if (curLevel - level == 0)
            {
                return false;
            }

            return true;
        }

        private Sequence attrAddSequence;

        /** 设置属性Up值 */
        public void SetAttrUp(BigInt curValue, int curLevel)
        { 
            // A previous animation is still running, so the display jumps to its target first. The
            // new gain is then measured from the finished value rather than a mid-animation one.
            if (attrAddSequence != null)
            {
                value.Set(toValue);
                skillDesTxt.text = AttrUtils.GetAttrName(attr) + ColorUtil.GetColorStr(AttrUtils.GetAttrValueStr(attr, value), "ff8e32");
                attrAddSequence.Kill();
                attrAddSequence = null;
            }
            toValue.Set(curValue);
            level = curLevel;
            // For example, shown value 100 and curValue 150 give addValue 50, which is displayed
            // as "+" plus the formatted 50.
            BigInt addValue = toValue - value;
            // Level and toValue are already updated here, so a later call compares against them
            // even when nothing is animated.
            if (addValue == 0) //属性变化为0 表示没变化 没有突变效果
            {
                return;
            }
            EffectUtils.PlayEffect(2100122, _transform, Vector3.zero);
            // 显示属性增加值
            addTxt.text = "+"+AttrUtils.GetAttrValueStr(attr, addValue);
            RectTransform rect = addTxt.transform as RectTransform;
            // The gain text starts 22 units below its rest spot, and the sequence lifts it to y 0.
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -22);
            canvasGroup.alpha = 0;
            // With auto-kill off, the sequence survives completion until onComplete kills it.
            // SetUpdate(true) runs it on unscaled time, so it still plays when Time.timeScale is
            // 0.
            attrAddSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
            // Timeline: fade in over 0.2 s, hold for 0.4 s, then for 0.3 s rise, fade out and
            // count the label up, then a last 0.3 s alpha tween to 0. That makes 1.2 s in all. The
            // count runs between the two ends converted with ToLong.
            attrAddSequence
                .Append(DOTween.To(()=> canvasGroup.alpha, (v)=> canvasGroup.alpha = v , 1,0.2f))
                .AppendInterval(0.4f)
                .Append(DOTween.To(()=> rect.anchoredPosition, (v)=>rect.anchoredPosition = v,  new Vector2(rect.anchoredPosition.x,  0),0.3f))
                .Join(DOTween.To(()=> canvasGroup.alpha, (v)=> canvasGroup.alpha = v , 0,0.3f))
                .Join(DOTween.To(()=> value.ToLong(), (v) =>
                {
                    // Only the label shows the intermediate number; the value field stays
                    // unchanged until onComplete.
                    skillDesTxt.text = AttrUtils.GetAttrName(attr) + ColorUtil.GetColorStr(AttrUtils.GetAttrValueStr(attr, v), "ff8e32");
                },toValue.ToLong(),0.3f))
                .Append(DOTween.To(()=> canvasGroup.alpha, (v)=> canvasGroup.alpha = v , 0,0.3f));
            attrAddSequence.onComplete = () =>
            {
                attrAddSequence.Kill();
                attrAddSequence = null;
                value.Set(toValue);
            };
            // Runs on every kill, both from onComplete and from an interrupting SetAttrUp or
            // ResetData, so the gain text never stays visible.
            attrAddSequence.onKill = () =>
            {
                canvasGroup.alpha = 0;
            };
        }

        /** 突变显示重置 */
        public void ResetData()
        {
            // Clears the text and puts it back at its start y of -22, with any pending target
            // applied to value.
            addTxt.text = "";
            if (attrAddSequence != null)
            {
                value.Set(toValue);
                attrAddSequence.Kill();
                attrAddSequence = null;
            }
            canvasGroup.alpha = 0;
            RectTransform rect = addTxt.transform as RectTransform;
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -22);
        }

        /** 显示箭头以及下一级增加 */
        public void OnShowNextLevel(BigInt nextValue)
        {
            percentTxt.text = "+" + AttrUtils.GetAttrValueStr(attr, nextValue);
            GameObjectUtil.SetActive(arrowImg, true);
            RectTransform rect = arrowImg.transform as RectTransform;
            // Slides the arrow to x -145 over 0.3 s. OnHideNextLevel parks it at -245, so each
            // show after a hide slides it 100 units.
            DOTween.To(() => rect.anchoredPosition, (v) => rect.anchoredPosition = v,
                new Vector2(-145, rect.anchoredPosition.y), 0.3f);
        }

        /** 隐藏箭头和下一级属性值 */
        public void OnHideNextLevel()
        {
            GameObjectUtil.SetActive(arrowImg, false);
            RectTransform rect = arrowImg.transform as RectTransform;
            rect.anchoredPosition = new Vector2(-245, rect.anchoredPosition.y);
        }
    }
}
