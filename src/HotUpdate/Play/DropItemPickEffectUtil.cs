/*
 * Plays a pickup effect that flies from a drop position to the player's BP_SPINE bind point, then
 * plays a feedback effect on the player when it stops. Start spawns and tracks the effect.
 * OnInited records the player position and flight direction and starts a speed-based DOTween move.
 * Validate retargets flights when the player has moved more than 0.5 units, bending the path if
 * the direction changed. The static dictionaries are keyed by effect Id: OnStopped removes an
 * effect's entries, and Clear kills every tween and releases every effect.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using UnityEngine;

namespace HotUpdate.Play
{
    public static class DropItemPickEffectUtil
    {
        // 记录新生成的特效
        private static readonly Dictionary<int, Effect> effects = new Dictionary<int, Effect>();
        /// <summary>
        /// Collects effects during the loop over effects; they are released only after that loop
        /// ends.
        /// </summary>
        private static readonly List<Effect> list = new List<Effect>();
        // 记录开始生成时玩家位置
        private static readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        // 记录开始生成时特效移动方向
        private static readonly Dictionary<int, Vector3> forwards = new Dictionary<int, Vector3>();

        /// <summary>
        /// Units per second, because every tween is made speed-based.
        /// </summary>
        private static readonly float speed = 10;
        /// <summary>
        /// Time.time of the last Validate pass, which limits unforced passes to one per 0.5
        /// seconds.
        /// </summary>
        private static float time;

        public static void Clear()
        {
            if (effects.Count == 0) return;
            foreach (var effect in effects)
            {
                // OnStopped is detached before Release, so its removal and feedback logic is not
                // triggered through this effect while effects is being enumerated.
                effect.Value.OnStopped = null;
                var transform = effect.Value.EffTrans;
                if (transform != null) transform.DOKill();
                effect.Value.Release();
            }
            effects.Clear();
            positions.Clear();
            forwards.Clear();
        }

        public static void Validate(bool force)
        {
            if (effects.Count == 0) return;

            // Example: after a pass at 10.0 s, a call at 10.2 s does nothing unless forced, and a
            // call at 10.6 s runs.
            if (force || Time.time - time > 0.5f)
            {
                time = Time.time;
                Vector3 position = GlobalModule.SelfData.Unit.Body.Position3D;
                foreach (var id in effects)
                {
                    //大于阈值，且无法改变方向——中断
                    if (positions.TryGetValue(id.Key, out Vector3 value) &&
                        Vector3.Distance(value, position) > 0.5f && !ValidateTween(id.Value))
                    {
                        list.Add(id.Value);
                    }
                }

                for (int i = list.Count - 1; i >= 0; i--)
                {
                    list[i].Release();
                }
                list.Clear();
            }
        }

        public static void Start(Vector3 position)
        {
            // Caps concurrent flights: once more than 10 are tracked, new drops get no effect.
            if (effects.Count > 10) return;
            Effect effect = Singleton<EffectModule>.Ins.Take();
            effect.Reuse = 10;
            effect.Position = position;
            effect.Parent = Container.EffectRoot;
            effect.OnInited = OnInited;
            // Even a successful Play can leave the effect released; such an effect is not tracked.
            if (effect.Play(1110, null))
            {
                if (effect.Released) return;
                effects.Add(effect.Id, effect);
                effect.OnStopped = OnStopped;
            }
            else
            {
                effect.Release();
            }
        }

        /// <summary>
        /// Only tracked effects spawn the feedback on the player's spine. forwards is removed
        /// together with positions, because OnInited adds both entries together.
        /// </summary>
        private static void OnStopped(Effect effect)
        {
            if (effects.ContainsKey(effect.Id))
            {
                effects.Remove(effect.Id);
                if (positions.Remove(effect.Id))
                {
                    forwards.Remove(effect.Id);
                }
                Transform unitTransform = GlobalModule.SelfData.Unit.Body.Trans;
                if (unitTransform)
                {
                    var feedback = Singleton<EffectModule>.Ins.Take();
                    feedback.Reuse = 10;
                    feedback.Parent = unitTransform;
                    feedback.Play(1000101, "BP_SPINE", false, true);
                }
            }
        }

        /// <summary>
        /// Without the spine bind point, the effect is released at once and no entries are recorded
        /// for it.
        /// </summary>
        private static void OnInited(Effect effect)
        {
            var trans = GlobalModule.SelfData.Unit.Body.Trans;
            var pickPoint = trans.GetTransformBinder("BP_SPINE");
            if (pickPoint)
            {
                positions.Add(effect.Id, trans.position);
                forwards.Add(effect.Id, (pickPoint.position - effect.EffTrans.position).normalized);

                effect.EffTrans.DOMove(pickPoint.position, speed).SetSpeedBased().SetEase(Ease.Linear).onComplete = () =>
                {
                    effect.Release();
                };
                return;
            }
            effect.Release();
        }

        /// <summary>
        /// Kills the running tween and restarts the flight toward the spine, storing the new player
        /// position. A dot product above 0.9 (under about 25.8 degrees of turn) keeps a straight
        /// flight. A larger turn follows a 10-point Bezier curve whose control point is the
        /// midpoint pushed 3 units along the old direction, and then the stored direction is
        /// updated. It returns false only when the bind point is missing, and Validate then
        /// releases the effect.
        /// </summary>
        private static bool ValidateTween(Effect effect)
        {
            effect.EffTrans.DOKill();

            Transform unitTransform = GlobalModule.SelfData.Unit.Body.Trans;
            var pickPoint = unitTransform.GetTransformBinder("BP_SPINE");
            if (!pickPoint) return false;

            Vector3 pointA = effect.EffTrans.position, pointC = pickPoint.position;
            Vector3 direction = (pointC - pointA).normalized;
            positions[effect.Id] = unitTransform.position;

            if (Vector3.Dot(direction, forwards[effect.Id]) > 0.9f)
            {
                effect.EffTrans.DOMove(pointC, speed).SetSpeedBased().SetEase(Ease.Linear).onComplete = () =>
                {
                    effect.Release();
                };
            }
            //方向变化大于阈值——计算曲线轨迹
            else
            {
                Vector3 B = (pointA + pointC) / 2 + forwards[effect.Id] * 3;
                Vector3[] pointsPos = BezierUtil.GetBeizerList(pointA, B, pointC, 10);

                forwards[effect.Id] = direction;//更新方向
                effect.EffTrans.DOPath(pointsPos, speed, PathType.CatmullRom, PathMode.Ignore).SetSpeedBased().SetEase(Ease.Linear).onComplete = () => { effect.Release(); };
            }
            return true;
        }
    }
}
