// Stand-in for DOTween: the Rigidbody2D move shortcut (the body is moved with MovePosition).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModulePhysics2D
    {
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOMoveY(this Rigidbody2D target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.position, target.MovePosition, new Vector2(0f, endValue), duration);
            t.plugOptions.axisConstraint = AxisConstraint.Y;
            t.plugOptions.snapping = snapping;
            t.SetTarget(target);
            return t;
        }
    }
}
