/*
 * Behavior for the leader unit. It keeps one pending data slot plus a queue for data whose State
 * is None. Execute releases data when stopped or when CanExecute fails, queues None-state data,
 * and otherwise applies replaceability rules to the pending slot. Dropped move data still gets its
 * ended callback. OnUpdate drains the queue first, then feeds the pending item to Evaluate and
 * Tick; a move may be delayed briefly after a cast ends, and follow mode may be stopped.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class LeaderBehavior : AbsBehavior
    {
        /// <summary>
        /// Holds the Time.time of the last NoticeCastOff. 0 means no delay is pending for move
        /// data.
        /// </summary>
        private float castOffTime;
        private IBehaviorData data;
        private CrossMapMoveAction moveAction;
        private LeaderCastCompositeAction castAction;
        private IdleAction idle;
        /// <summary>
        /// Holds data with State None. The whole queue is processed each update before the pending
        /// slot.
        /// </summary>
        private Queue<IBehaviorData> invalids;
        private BehaviorPrioritySelector livePS;
        private EventModule events;
        private Follower follower;

        public override bool HasWaitExecuteData => data != null;

        public override bool HasUnReplaceableData => data != null && !data.ReplaceAble;

        /// <summary>
        /// True only while the cast composite runs a spell whose threadMove flag is set.
        /// InterruptCastEnabled does the same with interruptEnabled.
        /// </summary>
        public override bool ThreadMoveInCasting => castAction.State == BehaviorState.Running && castAction.Spell != null && castAction.Spell.threadMove;

        public override bool InterruptCastEnabled => castAction.State == BehaviorState.Running && castAction.Spell != null && castAction.Spell.interruptEnabled;
        public override string IdleClip => idle.Clip;
        /// <summary>
        /// Records the time so that OnUpdate holds a pending move for 0.3 seconds after this call.
        /// </summary>
        public void NoticeCastOff()
        {
            castOffTime = Time.time;
        }

        public override void Initialize()
        {
            events = Singleton<EventModule>.Ins;
            follower = Singleton<Follower>.Ins;
            invalids = new Queue<IBehaviorData>();
            var ae = new BehaviorSelector();
            moveAction = new CrossMapMoveAction();
            ae.AddNode(moveAction);
            ae.AddNode(new BeatBackAction());
            var pl = new BehaviorParallel();
            castAction = new LeaderCastCompositeAction();
            pl.AddNode(ae);
            pl.AddNode(castAction);
            var livePS2 = new BehaviorSelector();
            livePS2.AddNode(pl);
            livePS2.AddNode(new LeaderCollectAction());
            livePS2.AddNode(new LeaderJumpAction());
            livePS2.AddNode(new RepelAction());
            livePS2.AddNode(new BlowUpAction());

            livePS = new BehaviorPrioritySelector();
            livePS.AddNode(livePS2);
            idle = new LeaderIdleAction();
            livePS.AddNode(idle);
            
            var pl2 = new BehaviorParallel();
            pl2.AddNode(livePS);
            pl2.AddNode(new HitAction());
            pl2.AddNode(new SpiritAction());
            AddNode(new ReliveAction());
            AddNode(new DeadAction());
            AddNode(pl2);
        }

        public override void Execute( IBehaviorData value)
        {
            if (!running)
            {
                // When a stopped behavior receives idle while the move action still runs, the live
                // priority selector is reset before the idle data is released.
                if (value.Type == BehaviorType.IDLE && moveAction.State == BehaviorState.Running)//移动阻断的情况考虑一下
                {
                    livePS.Reset();
                }
                value.Release();
                return;
            }
            
            if (value.State == StateType.None)
            {
                invalids.Enqueue(value);
                return;
            }
            if (!unit.State.CanExecute(value))
            {
                // Move data that is turned away still gets its ended callback, invoked with true
                // and its stored parameter, before release.
                if (value.Type == BehaviorType.MOVE)
                {
                    (value as MoveData).endedCallback?.Invoke(true,(value as MoveData).endedCallbackParam);
                }
                value.Release();
                return;
            }
            //不可替换状态优先
            if (data != null && !data.ReplaceAble)
            {
                //替换操作不可替换状态优先
                if (!value.ReplaceAble)
                {
                    // When non-replaceable data meets non-replaceable data, the old pending item
                    // is released without a move callback. This return also skips the mount-off
                    // check below.
                    data.Release();
                    data = value;
                    return;
                }
                //数据不可替换
                else
                {
                    // Replaceable data cannot displace a non-replaceable pending item, so it is
                    // dropped.
                    if (value.Type == BehaviorType.MOVE)
                    {
                        (value as MoveData).endedCallback?.Invoke(true,(value as MoveData).endedCallbackParam);
                    }
                    value.Release();
                    return;
                }
            }
            else
            {
                if (data!=null)
                {
                    if (data.Type == BehaviorType.MOVE)
                    {
                        (data as MoveData).endedCallback?.Invoke(true,(data as MoveData).endedCallbackParam);
                    }
                    
                    data.Release();
                }
                data = value;
            }
            if (unit.Mount != null && unit.Mount.Inited && value.Type != BehaviorType.MOVE && value.Type != BehaviorType.IDLE && value.State != StateType.None)
            {
                events.TriggerEvent(Events.Pet_MountOff);//放坐骑下来
            }
        }

        public override void Reset()
        {
            //除非移动中或是下一个行为为站立
            if (moveAction.State != BehaviorState.Running || data != null && data.Type == BehaviorType.IDLE || !moveAction.WaitChangeMap)
            {
                // base.Reset is skipped only when the move action is running, is waiting to change
                // map, and the pending item is not idle. Stop runs in every case.
                base.Reset();
            }
            Stop();
        }

        protected override void OnUpdate()
        {
            IBehaviorData dat;
            while (invalids.Count>0)
            {
                dat = invalids.Dequeue();
                // Sync data goes to the move action only while that action is not running. During
                // a move it is evaluated and ticked like other data.
                if (dat.Type == BehaviorType.MOVE_SYNC && moveAction.State != BehaviorState.Running)
                {
                    moveAction.Sync(dat as MoveSyncData);
                }
                else
                {
                    Evaluate(dat);
                    Tick(dat);
                }
                if (!dat.Released && dat.State == StateType.None) dat.Release();
            }
            dat = null;
            if (data != null)
            {
                // Worked case: NoticeCastOff at 10.0 and a pending move at 10.1 gives 0.1 < 0.3,
                // so the move stays pending and the tree ticks with null. At 10.3 the move is
                // taken and castOffTime returns to 0. Non-move data is taken at once.
                if (castOffTime == 0 || data.Type!=BehaviorType.MOVE || Time.time - castOffTime >= 0.3f)
                {
                    dat = data;
                    data = null;
                    castOffTime = 0;
                    //在跟随状态中打断寻路
                    if (follower.Following && dat.Type != BehaviorType.IDLE)
                    {
                        // Following is stopped for any non-idle data except a move that carries
                        // its own path.
                        if (dat.Type != BehaviorType.MOVE || (dat as MoveData).path == null)
                        {
                            follower.Stop();
                        }
                    }
                }
            }
            Evaluate(dat);
            Tick(dat);
            //null判断
            if (dat!=null && !dat.Released && dat.State == StateType.None) dat.Release();
        }
        

        protected override void Stop()
        {
            base.Stop();
            if (data!=null) 
            {
                data.Release();
                data = null;
            }
            while (invalids.Count>0)
                invalids.Dequeue().Release();
        }
    }
}
