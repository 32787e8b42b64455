/*
 * Keeps one shared combo counter on screen instead of a floater per hit. The first Show gets an
 * object from Take, pins it near the top-right corner, caches its ComboHurtComponent and sets the
 * localized labels. Each call then writes the count and attribute text and resets the bar to full.
 * One reusable sequence drains the bar over 2 seconds while the count pops, and its end callback
 * restores the object and clears both cached references. Later hits restart that same sequence.
 */
using DG.Tweening;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ComboHurtEffect : HurtEffect
    {
        /// <summary>
        /// Cached together with comboGameObject; the sequence's end callback resets both to null.
        /// </summary>
        private ComboHurtComponent component = null;
        private GameObject comboGameObject = null;
        private Sequence sequence = null;

        public override void Show(UnitBase hurter, int type, string text, bool addHp, string attrExt)
        {
            if (!comboGameObject)
            {
                comboGameObject = Take();
                // If Take yields nothing, no combo is shown for this hit.
                if (!comboGameObject)
                {
                    return;
                }
                var rt = comboGameObject.GetComponent<RectTransform>();
                rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 0, 0);
                rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
                // The anchors are first collapsed onto the top-right corner, so this offset is 290
                // left of and 250 below that corner.
                rt.anchoredPosition = new Vector2(-290, -250);
            }
            if (component == null)
            {
                component = comboGameObject.GetComponent<ComboHurtComponent>();
                component.commonHurtCountLabel.text = component.hurtCountLabel.text = Lang.Ins.Get("斩");
                component.commonHurtNumLabel.text = component.hurtNumLabel.text = Lang.Ins.Get("伤害");

                // Only the common-label case switches label objects; otherwise the prefab's
                // default visibility is kept.
                if (isCommonHurt)
                {
                    GameObjectUtil.SetActive(component.hurtCountLabel, false);
                    GameObjectUtil.SetActive(component.hurtNumLabel, false);
                    GameObjectUtil.SetActive(component.commonHurtCountLabel, true);
                    GameObjectUtil.SetActive(component.commonHurtNumLabel, true);
                }
            }
            
            component.hurtCount.text = text;
            component.hurtNum.text = attrExt;
            // The bar is reset to full on every hit so the drain always starts from 1.
            component.processImg.fillAmount = 1;
            component.hurtNum.transform.localScale = Vector3.one;

            if (sequence == null)
            {
                // The sequence is built only once and kept alive (no auto-kill), so later hits
                // restart it instead of allocating new tweens.
                sequence = DOTween.Sequence().SetAutoKill(false).SetRecyclable(true);
                var fillAmountTween = GetFillAmountTween(this.component.processImg, 0, 2f).SetAutoKill(false);
                sequence.Append(fillAmountTween);
                var scaleTween = GetScaleTween2(component.hurtCount.transform, 0.2f).SetAutoKill(false);
                sequence.Join(scaleTween);
                sequence.AppendCallback(() =>
                {
                    Restore(comboGameObject, 0, 0);
                    comboGameObject = null;
                    component = null;
                });
            }
            else
            {
                // DoTweenUtil.Complete runs before Restart, so each new hit replays the sequence
                // from its start.
                DoTweenUtil.Complete(sequence);
                sequence.Restart();
            }
        }

        public override void Release()
        {
            // Kill(true) completes the sequence before killing it; clearing the field makes the
            // next Show build a fresh one.
            sequence?.Kill(true);
            sequence = null;
            base.Release();
        }

        protected override string GetAssetPath()
        {
            return "UI/Fight/Hurt/Combo.prefab";
        }
        
        /// <summary>
        /// With duration 0.2 the target grows to 1.2x in 0.04 s with an OutExpo ease, then returns
        /// to 1x in 0.16 s.
        /// </summary>
        protected virtual Tween GetScaleTween2(Transform target, float duration)
        {
            Sequence sequence = DOTween.Sequence();
            var tween1 = target.DOScale(Vector3.one * 1.2f, duration * 0.2f).SetEase(Ease.OutExpo);
            var tween2 = target.DOScale(Vector3.one, duration * 0.8f);
            tween1.SetRecyclable(true);
            tween2.SetRecyclable(true);
            sequence.Append(tween1);
            sequence.Append(tween2);
            sequence.SetRecyclable(true);
            return sequence;
        }
        
        protected virtual Tween GetFillAmountTween(Image img, float endValue, float duration)
        {
            // The getter and setter read and write fillAmount directly; SetTarget ties the tween
            // to the image for DOTween's target-based lookups.
            var tween = DOTween.To(() => img.fillAmount, (x) => img.fillAmount = x, endValue, duration);
            tween.SetTarget(img);
            tween.SetRecyclable(true);
            return tween;
        }
    }
}
