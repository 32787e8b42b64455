// Stand-in for DOTween: the DO* shortcuts on Transform, and DOKill on a component.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        static TweenerCore<Vector3, Vector3, VectorOptions> V3(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration, AxisConstraint axis, bool snapping)
        {
            var t = DOTween.To(getter, setter, end, duration);
            t.plugOptions.axisConstraint = axis;
            t.plugOptions.snapping = snapping;
            t.SetTarget(target);
            return t;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(target, () => target.position, x => target.position = x, endValue, duration, AxisConstraint.None, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => V3(target, () => target.position, x => target.position = x, new Vector3(endValue, 0f, 0f), duration, AxisConstraint.X, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => V3(target, () => target.position, x => target.position = x, new Vector3(0f, endValue, 0f), duration, AxisConstraint.Y, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
            => V3(target, () => target.position, x => target.position = x, new Vector3(0f, 0f, endValue), duration, AxisConstraint.Z, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, AxisConstraint.None, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => V3(target, () => target.localPosition, x => target.localPosition = x, new Vector3(endValue, 0f, 0f), duration, AxisConstraint.X, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => V3(target, () => target.localPosition, x => target.localPosition = x, new Vector3(0f, endValue, 0f), duration, AxisConstraint.Y, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
            => V3(target, () => target.localPosition, x => target.localPosition = x, new Vector3(0f, 0f, endValue), duration, AxisConstraint.Z, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => V3(target, () => target.localScale, x => target.localScale = x, endValue, duration, AxisConstraint.None, false);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
            => V3(target, () => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration, AxisConstraint.None, false);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
            => V3(target, () => target.localScale, x => target.localScale = x, new Vector3(endValue, 0f, 0f), duration, AxisConstraint.X, false);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
            => V3(target, () => target.localScale, x => target.localScale = x, new Vector3(0f, endValue, 0f), duration, AxisConstraint.Y, false);

        static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rot(object target, DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 end, float duration, RotateMode mode)
        {
            var t = DOTween.To(new QuaternionPlugin(), getter, setter, end, duration);
            t.plugOptions.rotateMode = mode;
            t.SetTarget(target);
            return t;
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Rot(target, () => target.rotation, x => target.rotation = x, endValue, duration, mode);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Rot(target, () => target.localRotation, x => target.localRotation = x, endValue, duration, mode);

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            var t = DOTween.To(new PureQuaternionPlugin(), () => target.rotation, x => target.rotation = x, endValue, duration);
            t.SetTarget(target);
            return t;
        }

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            var t = DOTween.To(new PureQuaternionPlugin(), () => target.localRotation, x => target.localRotation = x, endValue, duration);
            t.SetTarget(target);
            return t;
        }

        /// <summary>Turns the transform to look at towards (axisConstraint keeps the turn to one axis).</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            Vector3 upAxis = up ?? Vector3.up;
            TweenerCore<Quaternion, Quaternion, NoOptions> t = null;
            // The end rotation is worked out when the tween starts, from where the transform is then.
            t = DOTween.To(new PureQuaternionPlugin(), () =>
            {
                Vector3 dir = towards - target.position;
                // With a constraint, this zeroes that component of the direction and lets
                // LookRotation set the other angles, so they can change from where they were;
                // DOTween instead turns only around the constrained axis and keeps the transform's
                // current angles on the other two.
                if (axisConstraint == AxisConstraint.X) dir.x = 0f;
                else if (axisConstraint == AxisConstraint.Y) dir.y = 0f;
                else if (axisConstraint == AxisConstraint.Z) dir.z = 0f;
                t.endValue = dir == Vector3.zero ? target.rotation : Quaternion.LookRotation(dir, upAxis);
                return target.rotation;
            }, x => target.rotation = x, Quaternion.identity, duration);
            t.SetTarget(target);
            return t;
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // The gizmoColor argument is ignored here, while DOTween uses it as the color it draws
            // the path with in the editor.
            var t = DOTween.To(new PathPlugin(), () => target.position, x => target.position = x, new Path(pathType, path, resolution), duration);
            t.plugOptions.mode = pathMode;
            t.SetTarget(target);
            return t;
        }

        /// <summary>Shakes the local position around where it is and brings it back; fadeOut calms the shake towards the end.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f,
            bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
        {
            int n = Math.Max(2, (int)Math.Round(vibrato * duration));
            var offsets = new Vector3[n + 1];
            // The shake's random offsets come from a new System.Random, so seeding
            // UnityEngine.Random has no effect on them, unlike DOTween, whose shake draws from
            // UnityEngine.Random.
            var rnd = new System.Random();
            Vector3 dir = Vector3.up;
            for (int i = 0; i < n; i++)
            {
                float k = fadeOut ? 1f - (float)i / n : 1f;
                float ang = (float)((rnd.NextDouble() * 2 - 1) * randomness);
                dir = Quaternion.AngleAxis(180f + ang, Vector3.forward) * dir;
                Vector3 d = dir;
                if (randomnessMode == ShakeRandomnessMode.Full)
                    d = (dir + new Vector3((float)rnd.NextDouble() - 0.5f, (float)rnd.NextDouble() - 0.5f, (float)rnd.NextDouble() - 0.5f)).normalized;
                offsets[i] = new Vector3(d.x * strength.x, d.y * strength.y, d.z * strength.z) * k;
            }
            offsets[n] = Vector3.zero;
            Vector3 origin = Vector3.zero;
            var t = DOTween.To(() => { origin = target.localPosition; return 0f; }, p =>
            {
                float f = p * n;
                int i = Math.Min((int)f, n - 1);
                Vector3 o = offsets[i] + (offsets[i + 1] - offsets[i]) * (f - i);
                Vector3 v = origin + o;
                if (snapping) v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
                target.localPosition = v;
            }, 1f, duration);
            t.SetEase(Ease.Linear).SetTarget(target);
            return t;
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
