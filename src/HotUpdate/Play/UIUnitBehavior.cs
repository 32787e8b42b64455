/*
 * Drives a unit displayed in the UI with two behavior actions: a one-shot show animation and a
 * looping idle animation. UIUnitBehavior registers both in Initialize, keeps at most one pending
 * IBehaviorData from Execute, and on each update hands it to Evaluate and Tick, releasing data
 * left unused. UIShowAction plays 'uishow' and then 'uishow_over' when that clip exists, then
 * finishes. UIIdleAction plays 'idle' and replays 'idle_show' every ten seconds while that clip
 * exists. UIBody is a HeroBody whose parent transform is set from outside and whose position is
 * written as a local position.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class UIIdleAction : BehaviorAction
    {
        /// <summary>
        /// float.MinValue marks the countdown as off; DoEnter sets it to 10, and DoExit turns it
        /// off again.
        /// </summary>
        private float idleTime = float.MinValue;

        public override int Type
        {
            get { return 4; }
        }

        public string Clip { get { return "idle"; } }

        /// <summary>
        /// The incoming data is released at once because idle reads nothing from it; null is
        /// allowed here.
        /// </summary>
        protected override void DoEnter(IBehaviorData data)
        {
            data?.Release();
            unit.Animator.Play(Clip, false, 1, 0.05f, 0, 0, false, true);
            idleTime = 10;
        }

        /// <summary>
        /// Counts idleTime down by frame time, so with the 10 set in DoEnter, idle_show starts
        /// after ten seconds and then every ten seconds. If that clip is missing, the timer is set
        /// to 0 and stays stopped until the next DoEnter. The action never finishes by itself.
        /// </summary>
        protected override ActionStatus DoExecute()
        {
            if (idleTime > 0)
            {
                idleTime -= Time.deltaTime;
                if (idleTime <= 0)
                {
                    idleTime = 10;
                    if (unit.Animator.HasClip("idle_show"))
                    {
                        unit.Animator.Play("idle_show", true, 1, 0.05f, 0, 0, false, true);
                    }
                    else
                    {
                        idleTime = 0;
                    }
                }
            }
            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
            idleTime = float.MinValue;
        }

        /// <summary>
        /// Accepts any data, including null, so this action is always eligible.
        /// </summary>
        protected override bool DoEvaluate(IBehaviorData data)
        {
            return true;
        }
    }

    public class UIShowAction : BehaviorAction
    {
        private string clip;

        public override int Type
        {
            get { return 8; }
        }

        /// <summary>
        /// Releases data without a null check, so it must be called with non-null data. When the
        /// action is already running, the data is dropped and the current clip keeps playing.
        /// </summary>
        protected override void DoEnter(IBehaviorData data)
        {
            data.Release();
            if (Status == ActionStatus.Running)
                return;
            if (unit.Animator.HasClip("uishow"))
            {
                clip = "uishow";
                unit.Animator.Play(clip, false, 1, 0.05f, 0, 0, false, true);
            }
            else
            {
                // An empty clip makes DoExecute return Finish on its first call.
                clip = string.Empty;
            }
        }

        protected override ActionStatus DoExecute()
        {
            if (string.IsNullOrEmpty(clip))
            {
                return ActionStatus.Finish;
            }
            var state = unit.Animator.GetCurrentAnimatorStateInfo();
            // normalizedTime >= 1 means the clip has played through once. After 'uishow' the
            // action tries 'uishow_over' and finishes after that clip, or at once if it does not
            // exist; the EndsWith check prevents a second suffix from being chained.
            if (state.IsName(clip) && state.normalizedTime >= 1)
            {
                if (!clip.EndsWith("_over"))
                {
                    clip += "_over";
                    if (unit.Animator.HasClip(clip))
                    {
                        unit.Animator.Play(clip, false, 1, 0.05f, 0, 0, false, true);
                        return ActionStatus.Running;
                    }
                }
                return ActionStatus.Finish;
            }
            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
            clip = string.Empty;
        }

        /// <summary>
        /// Data of type 8 sets againDoEnter and claims the action; any other data keeps it only
        /// while it is still running.
        /// </summary>
        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null && data.Type == Type)
            {
                againDoEnter = true;
                return true;
            }
            return Status == ActionStatus.Running;
        }
    }

    public class UIUnitBehavior : AbsBehavior
    {
        /// <summary>
        /// The single pending data item: a newer Execute call releases and replaces it, so only the
        /// latest request reaches OnUpdate.
        /// </summary>
        private IBehaviorData data;
        private UIShowAction showAction;
        private UIIdleAction idle;

        public override bool HasWaitExecuteData
        {
            get
            {
                return data != null;
            }
        }

        public override string IdleClip
        {
            get
            {
                return idle.Clip;
            }
        }

        public bool DoingShow
        {
            get { return showAction.State == BehaviorState.Running; }
        }

        public override void Initialize()
        {
            showAction = new UIShowAction();
            AddNode(showAction);

            idle = new UIIdleAction();
            AddNode(idle);
        }

        public override void Execute(IBehaviorData data)
        {
            // Once the behavior is not running, incoming data is released instead of stored.
            if (!running)
            {
                data.Release();
                return;
            }
            this.data?.Release();
            this.data = data;
        }

        protected override void OnUpdate()
        {
            // The field is cleared before Evaluate and Tick, so data queued by Execute during them
            // waits for the next update rather than being wiped. Afterwards, data that is still
            // unreleased and in INVALID state is released here.
            IBehaviorData nextData = data;
            data = null;
            Evaluate(nextData);
            Tick(nextData);
            if (nextData != null && !nextData.Released && nextData.State == StateType.INVALID)
            {
                nextData.Release();
            }
        }

        /// <summary>
        /// Any data still waiting is released so that it does not outlive the stopped behavior.
        /// </summary>
        protected override void Stop()
        {
            base.Stop();
            if (data != null)
            {
                data.Release();
                data = null;
            }
        }
    }

    public class UIBody : HeroBody
    {
        private Transform parent;
        protected override Transform Parent
        {
            get
            {
                return parent;
            }
        }

        /// <summary>
        /// Only a changed parent triggers ValidateTransform, and only when transform is set;
        /// Unity's bool conversion treats a destroyed object as false.
        /// </summary>
        public void SetParent(Transform value)
        {
            if (parent != value)
            {
                parent = value;
                if (transform)
                {
                    ValidateTransform();
                }
            }
        }

        /// <summary>
        /// releaseAssetAtInactive is ignored, and false is always passed to the base.
        /// </summary>
        public override void SetActive(bool active, bool releaseAssetAtInactive)
        {
            base.SetActive(active,false);
        }

        /// <summary>
        /// transChanged is ignored; position3d is written as a local position, so it is relative to
        /// EffectiveMoveTrans's parent.
        /// </summary>
        protected override void ValidatePosition(bool transChanged)
        {
            if (EffectiveMoveTrans != null)
                EffectiveMoveTrans.localPosition = position3d;
        }
    }
}
