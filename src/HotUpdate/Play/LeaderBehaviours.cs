/*
 * Behaviour actions for the leader unit: collecting, idling and jumping. Collect and jump work in
 * two phases. The first DoEnter receives the request data, stores it and sets a status. Any later
 * DoEnter with data of another type is treated as sync data (CollectSyncData or JumpSyncData),
 * which carries a new status. DoExecute maps that status to Running or Finish. DoEvaluate decides
 * which incoming data may replace or re-enter the action. DoExit settles the outcome: a successful
 * collect can schedule the next collect, and a jump with a destination left over hands it on as a
 * MoveData.
 */
using DG.Tweening;
using UnityEngine;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class LeaderCollectAction : BehaviorAction
    {
        public override int Type => BehaviourType.Collect;

        /// <summary>
        /// Pooled CollectData owned by this action. It is released when a different collect
        /// replaces it, or on exit.
        /// </summary>
        private CollectData data;
        private CollectStatus cstatus;
        /// <summary>
        /// Kept after DoExit has cleared data, so the delayed ContinueToCollect callback still
        /// knows which collection type to look for.
        /// </summary>
        private int continueToCollectType;

        /// <summary>
        /// Receives either a fresh CollectData or a sync update for the collect already running.
        /// </summary>
        protected override void DoEnter(IBehaviorData value)
        {
            if (value.Type == BehaviourType.Collect)
            {
                var collectData = (CollectData) value;
                if (data != null)
                {
                    // A repeated request for the same target releases the incoming copy, so the
                    // running collect keeps its status and animation.
                    if (collectData.guid == data.guid)
                    {
                        collectData.Release();
                        return;
                    }
                    else
                    {
                        // A request for another target drops the old pooled data first, so only
                        // one CollectData is held at a time.
                        data.Release();
                        data = null;
                    }
                }

                data = collectData;
                unit.State.Effective(StateType.Collect);
                // START keeps DoExecute returning Running until a sync message moves the status
                // on.
                cstatus = CollectStatus.START;
                unit.Animator?.Play("idle");
            }
            else
            {
                var collectSyncData = (CollectSyncData) value;
                // A guid of -1 applies the update to whatever is being collected. Updates for any
                // other guid are ignored, but are still released below.
                if (collectSyncData.guid == -1 || collectSyncData.guid == data.guid)
                {
                    cstatus = collectSyncData.status;
                    if (cstatus == CollectStatus.START)
                    {
                        // 播放收集动作
                        var collection = data.collection;
                        // Falls back to the "caiji" clip when there is no collection config or its
                        // clip name is empty.
                        if (collection == null || string.IsNullOrEmpty(collection.clip))
                        {
                            unit.Animator.Play("caiji");
                        }
                        else
                        {
                            unit.Animator.Play(collection.clip);
                        }
                    }
                }

                // The sync data is released on every path through this branch, including ignored
                // updates.
                collectSyncData.Release();
            }
        }

        protected override ActionStatus DoExecute()
        {
            // Any status other than START ends the action on its next tick, so a sync status of
            // SUCCESS leads to DoExit.
            if (cstatus != CollectStatus.START)
            {
                return ActionStatus.Finish;
            }

            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
            unit.State.Ineffective(StateType.Collect);
            if (data != null)
            {
                // Only SUCCESS plays the effect, kills the collectable and chains the next
                // collect. Other statuses just release the data.
                if (cstatus == CollectStatus.SUCCESS)
                {
                    var collection = data.collection;
                    if (collection != null)
                    {
                        if (collection.ani > 0)
                        {
                            var canvas = Container.GetCanvas(UIRootType.SceneUI) as RectTransform;
                            // Converts the centre of the screen into a world point on the scene UI
                            // canvas, so the effect shows in the middle of the screen.
                            RectTransformUtility.ScreenPointToWorldPointInRectangle(canvas, new Vector2(Screen.width * 0.5f, Screen.height * 0.5f),
                                UIController.Ins.UiCamera, out Vector3 pos);
                            var effect = EffectModule.Ins.Take();
                            effect.Parent = canvas;
                            effect.SetLayer(LayerMask.NameToLayer("UI"));
                            effect.Position = pos;
                            effect.Play(collection.ani);
                        }

                        // The type pattern also skips the case where no unit is found or the unit
                        // is not CollectionData.
                        if (UnitManager.Ins.GetUnit(collection.id, UnitType.COLLECTION) is CollectionData collectionData)
                        {
                            // 播放完收集动画再删除收集物
                            if (collectionData.Unit != null)
                            {
                                collectionData.Unit.Behavior.Execute(AOT.Singleton<BehaviorFactory>.Ins.TakeData<DeadData>());
                            }
                        }

                        // Chaining runs only for types that CollectHelper reports as collectable.
                        // The one-second delay happens on a timer, after this action has exited.
                        if (AOT.Singleton<CollectHelper>.Ins.IsCollect(collection.type))
                        {
                            continueToCollectType = collection.type;
                            // 延迟再搜寻下一个，先留出时间给收集动画播放
                            Timer.Once(1f, ContinueToCollect);
                        }
                    }
                }

                data.Release();
                data = null;
            }
            
            // The collect view is closed on every exit, even when no data was held.
            AOT.Singleton<CollectHelper>.Ins.CloseView();
        }

        /// <summary>
        /// 判断状态是否能被打断
        /// </summary>
        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null)
            {
                // Data of the same type is accepted and re-entered even when the action is not
                // running, which is how sync updates reach DoEnter.
                if (data.Type == Type)
                {
                    againDoEnter = true;
                    return true;
                }

                // Other data types are considered only while the collect is still running.
                if (Status != ActionStatus.Running)
                {
                    return false;
                }

                if (data.Type == BehaviourType.CollectBreak)
                {
                    againDoEnter = true;
                    return true;
                }

                // Any other data interrupts only when its State is INVALID.
                return data.State == StateType.INVALID;
            }
            else
            {
                // With no data, the answer follows whether the collect is still running.
                return Status == ActionStatus.Running;
            }
        }

        void ContinueToCollect()
        {
            // If the unit has left idle during the delay, for example because the player moved,
            // the chained collect is dropped.
            if (unit.State.HasEffective(StateType.Idle))
            {
                LeaderUtils.MoveToCollect(continueToCollectType, true);
            }
        }
    }

    public class LeaderIdleAction : HeroIdleAction
    {
        /// <summary>
        /// Countdown in seconds before an AI-driven random move. float.MinValue means the countdown
        /// is off.
        /// </summary>
        private float time = float.MinValue;

        protected override void DoEnter(IBehaviorData data)
        {
            base.DoEnter(data);

            if (unit.State.HasEffective(StateType.Ai))
            {
                // With the AI state active, the leader waits one second of idle before wandering.
                time = 1f;
            }
            else
            {
                time = float.MinValue;
            }
        }

        protected override ActionStatus DoExecute()
        {
            // Picks up drops on every idle tick, whether or not AI is active.
            DropItemPicker.Ins.PickUp();
            if (time > 0)
            {
                time -= Time.deltaTime;
                // Fires once. Afterwards time stays at or below zero, so nothing happens until
                // DoEnter sets it again. For example, entering with AI sets time to 1, and after
                // frames adding up to 1 s MoveRandom is called once.
                if (time <= 0)
                {
                    if (unit.State.HasEffective(StateType.Ai))
                    {
                        LeaderUtils.MoveRandom();
                    }
                }
            }

            return base.DoExecute();
        }

        protected override void DoExit()
        {
            base.DoExit();
            // Turns the countdown off so a later non-AI entry cannot trigger a move.
            time = float.MinValue;
        }
    }

    public class LeaderJumpAction : JumpAction
    {
        public override int Type => BehaviourType.Jump;
        private JumpData jumpData;
        private JumpStatus jumpStatus;

        protected override void DoEnter(IBehaviorData value)
        {
            if (value.Type == BehaviourType.Jump)
            {
                jumpData = value as JumpData;
                unit.State.Effective(StateType.Jump);
                jumpStatus = JumpStatus.Request;
                // Asks the server for the jump. Status Request keeps the action Running until a
                // JumpSyncData arrives.
                SceneRequester.Ins.Jump(jumpData.data.id);
            }
            else
            {
                var syncJumpData = (JumpSyncData)value;
                jumpStatus = syncJumpData.status;
                if (jumpStatus == JumpStatus.Jumping)
                {
                    // From the Jumping status on, DoExecute hands over to DoJump using the timing
                    // set up here.
                    InitInfo(syncJumpData);
                }
                else if (jumpStatus == JumpStatus.Fail)
                {
                    // Clearing the destination on failure stops DoExit from queueing a follow-up
                    // move.
                    jumpData.position = Vector2.zero;
                }
                syncJumpData.Release();
            }
        }

        protected override ActionStatus DoExecute()
        {
            if (jumpStatus == JumpStatus.Fail)
            {
                return ActionStatus.Finish;
            }
            
            if (jumpStatus == JumpStatus.Request)
            {
                return ActionStatus.Running;
            }

            return DoJump();
        }

        protected override void DoExit()
        {
            base.DoExit();
            // A non-zero destination means the jump was part of a longer path. The walk continues
            // from here with the original map, spacing, jump list and end callback.
            if (jumpData.position != Vector2.zero)
            {
                var moveData = BehaviorFactory.Ins.TakeData<MoveData>();
                moveData.SetServerSpeed(GlobalModule.SelfData.Speed);
                moveData.mapId = jumpData.mapId;
                moveData.spacing = jumpData.spacing;
                moveData.position = jumpData.position;
                moveData.jumps = jumpData.jumps;
                moveData.endedCallback = jumpData.moveEndedCallback;
                moveData.endedCallbackParam = jumpData.moveEndedCallbackParam;
                unit.Behavior.Execute(moveData);
            }
            
            jumpData.Release();
            jumpData = null;
        }

        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null)
            {
                // Same-type data is accepted without setting againDoEnter, unlike JumpBreak.
                if (data.Type == Type)
                {
                    return true;
                }

                if (Status != ActionStatus.Running)
                {
                    return false;
                }

                if (data.Type == BehaviourType.JumpBreak)
                {
                    againDoEnter = true;
                    return true;
                }

                return data.State == StateType.INVALID;
            }
            else
            {
                return Status == ActionStatus.Running;
            }
        }

        protected override void DoTransition()
        {
            // Leaving while still running, that is, being interrupted, clears the destination so
            // no follow-up move is issued.
            if (Status == ActionStatus.Running)
            {
                jumpData.position = Vector2.zero;
            }

            base.DoTransition();
        }
        
        protected override float CalculateJumpTime(JumpSyncData data)
        {
            // Dividing by 1000 gives seconds. With 1500 ms left the result is 1.5 + 0.2 = 1.7 s.
            // With 300 ms left, which is 0.5 s or less, the fixed 3 s is used instead.
            var jumpTime = (data.endTime - ServerTime.Ins.Time) / 1000f;
            if (jumpTime <= 0.5f)
            {
                jumpTime = 3f;
            }
            else
            {
                jumpTime += 0.2f;
            }

            return jumpTime;
        }
    }
}
