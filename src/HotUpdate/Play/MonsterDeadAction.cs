/*
 * Handles a monster's death. On entry it drops currency and picks a path. Revivable monsters are
 * left in place. Deep-collection monsters stay selectable as collectables. Type-0 monsters without
 * slow motion are knocked back along a curved DOTween path while the die clip plays. DoExecute
 * waits for the death clip and any knock-back time, dissolves the body, then removes the unit or
 * switches to a resting clip. triggeredRemove makes sure removal is arranged once. DoTransition
 * cancels a pending removal and the tween if the action is left while running.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using DG.Tweening;
    using HotUpdate;
    using HotUpdate.Event;

    public class MonsterDeadAction : DeadAction
    {
        private float deadTime;
        private bool triggeredRemove;
        private bool isDeathPick;
        private bool blowUp;
        private float speed;
        private float blowUpTime;
        
        protected override void DoEnter(IBehaviorData value)
        {
            base.DoEnter(value);
            blowUpTime = 0;
            deadTime = Time.time;
            unit.ReleaseHeadInfo();
            var monster = unit.Data as MonsterData;
            monster.Dropping(false);
            
            // 掉落金币
            monster.DropCurrency();
            // Setting triggeredRemove makes DoExecute do nothing, so this action never removes a
            // revivable monster.
            if (monster.ReviveAble)
            {
                triggeredRemove = true;
                return;
            }

            if (monster.IsDeapthCollection)
            {
                isDeathPick = true;
                // 深度收集物死亡动作
                unit.Body.SelectEnabled = true;
                // 注册收集区
                AOT.Singleton<CollectHelper>.Ins.AddCollection(unit.Data);
                return;
            }

            // Knock-back needs an active unit with a transform, a type-0 monster config and no
            // slow motion.
            if (unit.Actived && unit.Body.Trans && monster.Db.type == 0 && !monster.Db.slowMotion)
            {
                blowUp = true;
                // 如果有攻击者，位移方向朝反向，没有则按自身朝向反向
                Vector2 rushDirection;
                if (data.caster != null && data.caster.Unit != null)
                {
                    rushDirection = (unit.Body.Position2D - data.caster.Unit.Body.Position2D).normalized;
                    unit.Body.SetForward(-rushDirection);
                }
                else
                {
                    rushDirection = -unit.Body.Forward2D;
                }

                // 被击飞位置
                var rushDistance = Random.Range(5f, 6f);
                // Knock-back speed is 10 units per second. For example, a distance of 5.5 takes
                // 0.55 s.
                var time = rushDistance / 10f;
                var targetPosition = MapTools.ToPosition3D(unit.Body.Position2D + rushDistance * rushDirection);
                var middlePosition = (unit.Body.Position3D + targetPosition) * 0.5f;
                middlePosition.y += Random.Range(1.5f, 2f); // 让怪物的移动路线有些弧度
                // A 20-point Bezier through a raised midpoint gives the arc, which DOPath then
                // follows as a Catmull-Rom path.
                var paths = BezierUtil.GetBeizerList(unit.Body.Position3D, middlePosition, targetPosition, 20);
                unit.Body.Trans.DOPath(paths, time, PathType.CatmullRom).SetEase(Ease.OutSine).OnUpdate(BlowUpUpdate);
                // DoExecute counts this down, so the dissolve starts when the flight ends.
                blowUpTime = time;

                // 动画过度到死亡
                unit.Animator.Play("die", true);
            }

            // Without knock-back, dissolving starts at once.
            if (blowUpTime <= 0)
            {
                unit.Animator.Dissolve();
            }
        }

        protected override ActionStatus DoExecute()
        {
            if (!triggeredRemove)
            {
                // An inactive unit is removed without waiting for any animation.
                if (!unit.Actived)
                {
                    DealWithRemove();
                    return ActionStatus.Running;
                }
                var info = unit.Animator.GetCurrentAnimatorStateInfo();
                if (info.IsName(unit.Animator.Clip))
                {
                    if (blowUpTime > 0)
                    {
                        // The knock-back time counts down only while the death clip is current.
                        blowUpTime -= Time.deltaTime;
                    }

                    if (blowUpTime <= 0)
                    {
                        unit.Animator.Dissolve();
                        // Deep collectables are not removed. DealWithRemove plays die_idle
                        // instead.
                        if (isDeathPick)
                        {
                            DealWithRemove();
                        }
                        else
                        {
                            triggeredRemove = true;
                            if (unit.Animator.HasDissolve)
                            {
                                // 这个0.2秒是溶解动画过度的过渡时长
                                Timer.Once(Mathf.Max(info.length - 0.2f, 0.05f), RemoveUnit);
                            }
                            else
                            {
                                RemoveUnit();
                            }
                        }
                    }
                }
                else if (Time.time - deadTime > 3f)
                {
                    // 3秒后无法动作播放时, 直接移除怪物
                    DealWithRemove();
                }
            }
            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
            base.DoExit();
            triggeredRemove = false;
            isDeathPick = false;
            blowUp = false;
            blowUpTime = 0;
        }

        protected override void DoTransition()
        {
            if (State == BehaviorState.Running)
            {
                // Being interrupted cancels the pending removal and any knock-back tween.
                Timer.Clear(RemoveUnit);
                if (unit.Body.Trans)
                {
                    unit.Body.Trans.DOKill();
                }
            }

            base.DoTransition();
        }

        private void DealWithRemove()
        {
            triggeredRemove = true;
            if (isDeathPick)
            {
                unit.Animator.Play("die_idle", false, 1f, 0.05f, 0, 0f, false, true, null);
            }
            else
            {
                // Removal is deferred with CallLater rather than done inside this tick.
                Timer.CallLater(RemoveUnit);
            }
        }

        private void RemoveUnit()
        {
            // The event is raised before the unit is removed, so listeners still receive the unit.
            EventModule.Ins.TriggerEvent(Events.Monster_Dead_Remove, null, unit, true);
            UnitManager.Ins.RemoveUnit(unit.Guid, unit.Type);
        }

        private void BlowUpUpdate()
        {
            //一定要更新Transform的否则影子会瞬移
            if (unit.Body.Trans)
            {
                unit.Body.SetStaticShadowPosition(unit.Body.Trans.position);
            }
        }
    }
}
