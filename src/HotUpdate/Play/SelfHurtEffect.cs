/*
 * Shows hits on our own side as short arcs that pop out of the unit. Each hurter Guid gets one
 * floater holder, taken from a pool on first use and kept in unitHurtFloaters. Every hit then
 * takes an item and game object from it, fills in the text and colour, and plays a 0.3-second arc
 * plus a 0.1-second hold before HurtFloaterCompleted runs. Colours follow the same priority as
 * SelfCasterHitEffect, except that BUFF is not distinguished and the fallback is hurtColor.
 */
using DG.Tweening;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SelfHurtEffect : HurtEffect
    { 
        /// <summary>
        /// Passed to SetHurtContent for every floater this effect shows.
        /// </summary>
        protected Vector3 scale = new Vector3(0.3f, 0.3f, 0.3f);

        private float time = 0.3f;
        private float duration = 0.1f;
        protected override void DoInit()
        {
            base.DoInit();
            // Overrides the inherited rise height with a negative value.
            upHight = -20f;
        }
        
        public override void Show(UnitBase hurter, int type, string text, bool addHp,string attrExt)
        {
            // Returns when the inherited asset reference is null or destroyed.
            if (!asset)
                return;
            if (!unitHurtFloaters.TryGetValue(hurter.Guid, out var unitHurtFloater))
            {
                unitHurtFloater = unitHurtFloaterPool.Take();
                unitHurtFloaters.Add(hurter.Guid, unitHurtFloater);
            }

            GetHurtFloaterAndGameObject(hurter, unitHurtFloater, out var hurtFloater, out var go);
            SetHurtContent(hurter, type, text, addHp,attrExt, hurtFloater, go, scale);

            // Auto-kill is off so the sequence stays valid after it completes; it is stored on the
            // floater.
            var sequence = DOTween.Sequence().SetAutoKill(false);
            hurtFloater.FloaterSequence = sequence;
            // Captured once, so each frame positions the floater from the start point rather than
            // from the previous frame.
            var startPos = go.transform.position;
            var z = Random.Range(0, 360f);
            // Rotating about the Y axis keeps the arc's height but turns its sideways direction to
            // a random heading.
            var rotation = Quaternion.Euler(0, z, 0);
            sequence.Append(DOTween.To(() => 0f, (x) =>
            {
                // The path follows the parabola y = x - x². At x = 0.5 it peaks 0.25 units up, and
                // at x = 1 it is back at start height, 1 unit sideways.
                var localPos = new Vector3(x , -x * x + x);
                go.transform.position = startPos + rotation * localPos;
            }, 1f, time));
            sequence.AppendInterval(duration);
            sequence.onComplete = () =>
            {
                HurtFloaterCompleted(hurter, unitHurtFloater, hurtFloater);
            };
            sequence.Play();
        }
        
        protected override void SetValuePreShow(GameObject obj, int type, bool addHp, MonoBehaviour component)
        {
            if (component is NormalHurtComponent tmpComponent)
            {
                Color color;
                if (addHp)
                {
                    color = tmpComponent.cureColor;
                }
                else if ((type & HurtType.DODGE) > 0)
                {
                    color = tmpComponent.dodgeColor;
                }
                else if ((type & HurtType.BLOCKING) > 0)
                {
                    color = tmpComponent.blockColor;
                }
                else if ((type & HurtType.CRITICAL) > 0)
                {
                    color = tmpComponent.criticalColor;
                }
                else if ((type & HurtType.CRIT_HIGHEST) > 0)
                {
                    color = tmpComponent.critHighestColor;
                }
                else if ((type & HurtType.CRIT_HIGH) > 0)
                {
                    color = tmpComponent.critHighColor;
                }
                else if ((type & HurtType.CRIT) > 0)
                {
                    color = tmpComponent.critColor;
                }
                else
                {
                    color = tmpComponent.hurtColor;
                }

                if (isCommonHurt)
                {
                    tmpComponent.commonHurt.color = color;
                }
                else
                {
                    tmpComponent.hurt.color = color;
                }
            }
        }
    }
}
