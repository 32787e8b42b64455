/*
 * Pushes a unit back or pulls it to a target point. On entry it derives a duration, plays the hit
 * clip at a speed fitted to that duration and tweens the movable transform toward the end point,
 * copying each tween step into the body position. DoExecute keeps the action running until the
 * unit goes inactive or the duration passes. DoExit kills the tween, clears the repel state, snaps
 * the body to the end point and releases the data.
 */
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class BeatBackAction : BehaviorAction
    {
        private RepelData data;

        private float overTime;

        private Vector3 endPosition;

        public override int Type => BehaviorConst.Behavior_Repel;

        protected override void DoEnter(IBehaviorData value)
        {
            var moveTrans = unit.Body.EffectiveMoveTrans;
            if (moveTrans != null)
            {
                // Stop any tween still running so the new move does not compete with an older one.
                moveTrans.DOKill();
            }

            // Release the previous data when the action is entered again before this entry
            // replaces it.
            data?.Release();
            data = value as RepelData;

            unit.State.Effective(BehaviorConst.Behavior_Repel);
            endPosition = MapTools.ToPosition3D(data.position);
            float distance = Vector2.Distance(unit.Body.Position2D, data.position);
            float time;
            //牵引
            if (data.repelType == RepelType.PULLING)
            {
                // Pull time comes from distance and speed: distance 3 at an effective speed of 6
                // gives 0.5 s, so imprisonment ends 500 ms after now.
                time = distance / (data.spell.pullSpeed / RepelData.Speed_Parameter);
                //更新禁锢时间
                data.imprisonmentEndTime = ServerTime.Ins.Time + (int)(time * 1000);
            }
            else //击退
            {
                // Knockback time is whatever is left of the imprisonment, converted from
                // milliseconds to seconds.
                time = (data.imprisonmentEndTime - ServerTime.Ins.Time) / 1000f;
            }

            if (time <= 0)
            {
                return;
            }

            overTime = Time.time + time;
            if (!unit.State.HasEffective(BehaviorConst.Behavior_BeHit))
            {
                //击退动作的时长应与击退的时间相同，时长过短时表现过渡太硬，最小应保证为一秒
                float aniLength = unit.Animator.GetClipLength(AnimationConst.Hit);
                if (aniLength <= 0)
                {
                    aniLength = 1;
                }

                // Speed is clip length over duration, but never below 1: a 2 s clip over 0.5 s
                // plays at 4, while a 0.3 s clip over 1 s stays at 1.
                unit.Animator.Play(AnimationConst.Hit, true, Mathf.Max(1, aniLength / time));
            }
            //拉动后，目的位置和n%的路径不应与自身位置重叠，所以缩短时间
            //否则位移动作会导致行为结束
            if (distance > 0.1f)
            {
                if (data.repelType != RepelType.PULLING)
                    time = time * 0.2f;

                //改为移动过去，否则如果目标是墙内，passCollisionBock设为false的目标就会穿墙
                unit.Body.SetForward(unit.Body.Position3D - endPosition);
                var moveTrans2 = unit.Body.EffectiveMoveTrans;
                moveTrans2?.DOMove(endPosition, time).SetEase(Ease.OutSine).OnUpdate(OnTweenUpdate);
            }

            if (unit.Focused)
            {
                SceneController.Ins.ValidateView(false, MoveState.SKILL_MOVE, endPosition);
            }

            if (unit.IsSelf && Status == ActionStatus.Ready)
            {
                // 0 marks the start of the repel for the own unit; DoExit sends -1 for the end.
                EventModule.Ins.TriggerEvent(Events.Skill_Repel, null, 0);
            }
        }

        protected override ActionStatus DoExecute()
        {
            if (!unit.Actived)
            {
                return ActionStatus.Finish;
            }
            
            if (Time.time >= overTime)
            {
                return ActionStatus.Finish;
            }
            
            var info = unit.Animator.GetCurrentAnimatorStateInfo();
            // After one full play of the hit clip, switch to idle while the action keeps running.
            if (unit.Animator.Clip == AnimationConst.Hit && 
                info.IsName(AnimationConst.Hit) && info.normalizedTime >= 1)
            {
                unit.Animator.Play(AnimationConst.Idle);
            }
            
            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
            if (unit.Body?.EffectiveMoveTrans)
            {
                unit.Body.EffectiveMoveTrans.DOKill();
            }

            if (!unit.Released)
            {
                unit.State.Ineffective(BehaviorConst.Behavior_Repel);
                // Snap to the end point so the final position is exact even if the tween was
                // killed early.
                unit.Body.SetPostion(endPosition);
                if (unit.Focused)
                {
                    SceneController.Ins.ValidateView(false, MoveState.NONE);
                }
            }

            if (data != null)
            {
                data.Release();
                data = null;
            }
            
            if (unit.IsSelf)
            {
                EventModule.Ins.TriggerEvent(Events.Skill_Repel, null, -1);
            }
        }

        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null)
            {
                //移动位置禁止打断击退
                if (data.Type == Type && !unit.State.HasEffective(BehaviorConst.Behavior_Move))
                {
                    //同类型的击退可以叠加
                    if ((data as RepelData).repelType == RepelType.BEAT_BACK ||
                        (data as RepelData).repelType == RepelType.PULLING)
                    {
                        // A new knockback or pull restarts the action with the new data, unless a
                        // move is in effect.
                        againDoEnter = true;
                        return true;
                    }
                }

                // Any other request is only weighed while the action is running.
                if (Status != ActionStatus.Running)
                {
                    return false;
                }
                
                //进入充能可打断
                if (data.Type == BehaviorConst.Behavior_CastSpell)
                {
                    // A spell cast interrupts only when it has no rush.
                    return !(data as CastData).data.HasRush;
                }
                
                return data.State == StateType.INVALID;
            }

            // With no data, the result depends only on whether the action is running.
            return Status == ActionStatus.Running;
        }

        private void OnTweenUpdate()
        {
            if (unit.Body.EffectiveMoveTrans != null)
            {
                // Copy the tween's transform position into the body on every tween update.
                unit.Body.SetPostion(unit.Body.EffectiveMoveTrans.position);
            }
        }
    }
}
