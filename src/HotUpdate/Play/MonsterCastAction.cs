/*
 * Plays one monster cast animation and, while the clip runs, fires timed triggered effects,
 * applies timed animation speed changes and moves the body in a straight rush toward a target
 * point. DoEnter prepares the rush and lets the cast data decide whether the clip starts at once,
 * through DoCast, or later, when the cast data's DoExecute returns Castting. Each tick,
 * CalculateTime updates the shared elapsed clip time, and CheckTriggered, CheckSpeed and Rush all
 * read it. DoExit fires any triggers not yet fired, snaps an unfinished rush to its end point and
 * clears per-cast state. The composite cast action uses it as its final child and passes in the
 * transition type through SetTransitionType.
 */
using DG.Tweening;

namespace HotUpdate.Play
{
    using UnityEngine;

    public class MonsterCastAction : BehaviorAction
    {
        public override int Type => BehaviourType.Cast;
        private CastData data;
        private SkillAniDB aniDB;
        private SpellBaseDB spell;
        private string clip;
        private float clipSpeed;
        /// <summary>
        /// NONE means no rush. READY means prepared but waiting for the clip. RUNNING means moving.
        /// COMPLETED means the end point was reached.
        /// </summary>
        private StateEnum rushState;

        /// <summary>
        /// Zero means the speed is derived from the clip length on the first tick spent in the
        /// clip.
        /// </summary>
        private float rushSpeed;
        /// <summary>
        /// Elapsed clip time before the rush starts moving.
        /// </summary>
        private float rushSTime;
        private float rushTime;
        private Vector2 rushSPos;
        private Vector2 rushEPos;

        /// <summary>
        /// Next entry in triggeredTime/triggeredType to fire. The two arrays are read with the same
        /// index.
        /// </summary>
        private int triggeredIndex;
        private bool checkingTriggered;
        private int speedIndex;
        private StateEnum speedCheckState;
        /// <summary>
        /// Elapsed clip time in seconds, scaled by the animator's FixedSpeed. Triggers, speed
        /// changes and the rush are all timed against it.
        /// </summary>
        private float time;
        private float normalizedTime;
        /// <summary>
        /// Used to give up when the requested clip has not become current within 3 s.
        /// </summary>
        private float clipStartTime;
        private bool innerTransition;
        
        /// <summary>
        /// Takes effect only while running. The value decides how DoExit fires leftover triggers
        /// and is cleared on exit.
        /// </summary>
        public void SetTransitionType(bool inner)
        {
            if (Status == ActionStatus.Running)
            {
                innerTransition = inner;
            }
        }
        
        protected override void DoEnter(IBehaviorData value)
        {
            data = value as CastData;
            aniDB = data.data.aniDB;
            spell = data.data.spell;

            //基于施法位移
            InitRush();
            
            // The spell's chat line is spoken only when tickTimes is zero and the chat id exists
            // in ChatDB.
            if (data.data.tickTimes == 0)
            {
                if (spell.chat > 0 && DB.Get<ChatDB>(spell.chat) != null)
                {
                    UnitChatLogicer.Ins.Chat(unit.Data, spell.chat, MonsterSayType.Say);
                }
            }
            // When the cast data's own DoEnter returns false the clip starts now. Otherwise
            // DoExecute starts it once the cast data returns Castting.
            if (!data.data.DoEnter())
            {
                DoCast();
            }
        }

        protected override ActionStatus DoExecute()
        {
            if (!unit.Actived)
            {
                return ActionStatus.Finish;
            }

            // Finish, Running and Castting return early. Any other CastStatus falls through to the
            // clip tracking below.
            switch (data.data.DoExecute())
            {
                case CastStatus.Finish:
                    return ActionStatus.Finish;
                case CastStatus.Running:
                    return ActionStatus.Running;
                case CastStatus.Castting:
                    DoCast();
                    return ActionStatus.Running;
            }

            var info = unit.Animator.GetCurrentAnimatorStateInfo();
            // Until the animator actually reports the cast clip, for example during a cross-fade,
            // only the 3 s timeout is checked.
            if (info.IsName(clip))
            {
                if (info.normalizedTime >= 1f)
                {
                    return ActionStatus.Finish;
                }

                // Elapsed time is computed only when a trigger, speed change or rush still needs
                // it.
                if (checkingTriggered || speedCheckState == StateEnum.RUNNING || rushState == StateEnum.RUNNING)
                {
                    CalculateTime(info);
                    if (checkingTriggered)
                    {
                        CheckTriggered();
                    }

                    if (speedCheckState == StateEnum.RUNNING)
                    {
                        CheckSpeed();
                    }

                    if (rushState == StateEnum.RUNNING)
                    {
                        if (rushSpeed == 0)
                        {
                            // Without configured timing, the rush lasts the whole clip. For
                            // example, with distance 4, length 1 and FixedSpeed 2, rushTime is 2
                            // and the speed is 2 per second.
                            rushTime = info.length * unit.Animator.FixedSpeed;
                            rushSpeed = (rushEPos - rushSPos).magnitude / rushTime;
                        }

                        Rush();
                    }
                }
            }
            else if (Time.time - clipStartTime > 3f)
            {
                // 3s没切换到需要的动画，可能是美术资源配置问题，直接结束
                return ActionStatus.Finish;
            }

            return ActionStatus.Running;
        }

        protected override void DoExit()
        {
            if (checkingTriggered && SceneController.Ins.MapInited)
            {
                // Triggers the clip did not reach are fired at speed 1 when the cast ends early.
                // !innerTransition is passed as the third argument.
                while (triggeredIndex < aniDB.triggeredType.Length)
                {
                    data.data.wrapper.PlayAni(aniDB.triggeredType[triggeredIndex], 1f, !innerTransition, spell);
                    triggeredIndex++;
                }
            }

            checkingTriggered = false;
            speedCheckState = StateEnum.NONE;

            // 动画播放结束后回到最终施法点
            if (!unit.Released && rushState != StateEnum.NONE && rushState != StateEnum.COMPLETED)
            {
                // An unfinished rush jumps straight to its end point, so the monster still lands
                // where the cast put it.
                unit.Body.SetPostion(rushEPos);
                if (unit.Focused)
                {
                    SceneController.Ins.ValidateView(false, MoveState.NONE, default(Vector3));
                }
            }

            rushState = StateEnum.NONE;
            data = null;
            aniDB = null;
            clip = string.Empty;
            innerTransition = false;
            spell = null;
        }

        protected override bool DoEvaluate(IBehaviorData data)
        {
            againDoEnter = true;
            return true;
        }

        #region 内部方法

        private void DoCast()
        {
            if (aniDB != null)
            {
                // The speed combines the clip config, the buff multiplier and the spell's
                // AnimationSpeed. For example, 1.2 × 0.5 × 1 gives 0.6.
                clipSpeed = aniDB.speed * BuffCastClipSpeed;
                clip = aniDB.clip;
                InitCheckParam();
            }
            else
            {
                clipSpeed = 1f;
            }

            clipSpeed *= data.data.spell.AnimationSpeed;
            if (string.IsNullOrEmpty(clip))
            {
                // the clip for cast is missing, use "attack" instead.
                clip = "attack";
            }

            // The clip is restarted and the shared timing is reset, so triggers and the rush count
            // from this moment.
            unit.Animator.Play(clip, true, clipSpeed, 0f);
            time = 0f;
            normalizedTime = 0f;
            clipStartTime = Time.time;
            // A prepared rush starts moving only once the clip starts.
            if (rushState == StateEnum.READY)
            {
                rushState = StateEnum.RUNNING;
            }
        }

        private void InitRush()
        {
            // A rush target of zero, or one within 0.1 units of the current position, means no
            // rush.
            if (data.data.rush != Vector2.zero && Vector2.Distance(data.data.rush, unit.Body.Position2D) > 0.1f)
            {
                // A repeated entry toward the same end point keeps the original start point
                // instead of restarting the rush.
                if (rushState == StateEnum.NONE || rushEPos != data.data.rush)
                {
                    rushState = StateEnum.READY;
                    rushSPos = unit.Body.Position2D;
                    rushEPos = data.data.rush;
                    if (aniDB != null && aniDB.rushSTime >= 0 && aniDB.rushTime > 0)
                    {
                        rushSTime = aniDB.rushSTime;
                        rushTime = aniDB.rushTime;
                        // With configured timing the speed is distance over duration. For example,
                        // a distance of 3 over 0.5 s gives 6 units per second.
                        rushSpeed = (rushEPos - rushSPos).magnitude / rushTime;
                    }
                    else
                    {
                        rushSTime = 0f;
                        rushSpeed = 0f;
                    }

                    // Clearing the target consumes it, so a later DoEnter with the same data does
                    // not prepare the rush again.
                    data.data.rush = Vector2.zero;
                }
            }
        }
        
        private void Rush()
        {
            if (time <= rushSTime)
            {
                return;
            }

            // Time past the rush start. Once it reaches rushTime the body is placed exactly at the
            // end point.
            var amount = time - rushSTime;
            if (amount >= rushTime)
            {
                rushState = StateEnum.COMPLETED;
                unit.Body.SetPostion(rushEPos);
            }
            else
            {
                // The position moves along the start-to-end direction by speed × time. For
                // example, at 6 units/s and 0.25 s in, it is 1.5 units from the start.
                unit.Body.SetPostion(rushSPos + rushSpeed * amount * (rushEPos - rushSPos).normalized);
            }

            if (unit.Focused)
            {
                SceneController.Ins.ValidateView(false, MoveState.SKILL_MOVE, rushEPos);
            }
        }

        private void InitCheckParam()
        {
            // Triggers and speed changes are checked only when their arrays hold entries.
            if (aniDB.triggeredTime != null && aniDB.triggeredTime.Length > 0)
            {
                triggeredIndex = 0;
                checkingTriggered = true;
            }

            if (aniDB.speedChange != null && aniDB.speedChange.Length > 0)
            {
                speedIndex = 0;
                speedCheckState = StateEnum.RUNNING;
            }
        }

        private void CheckTriggered()
        {
            var s = unit.Animator.FixedSpeed;
            // Fires, in order, every entry whose time has passed. A negative time stops the loop
            // at that entry.
            while (aniDB.triggeredTime[triggeredIndex] >= 0 && aniDB.triggeredTime[triggeredIndex] <= time)
            {
                data.data.wrapper.PlayAni(aniDB.triggeredType[triggeredIndex], s, triggerSpell: spell);
                triggeredIndex++;
                if (aniDB.triggeredTime.Length <= triggeredIndex)
                {
                    checkingTriggered = false;
                    break;
                }
            }
        }

        private void CheckSpeed()
        {
            // 只取最后一个给出的动画速度，防止在时间线上配置用的问题
            var s = 0f;
            // speedChangeTime is read with the same index as speedChange, so each change has a
            // matching time.
            while (aniDB.speedChangeTime[speedIndex] <= time)
            {
                s = aniDB.speedChange[speedIndex];
                speedIndex++;
                if (aniDB.speedChange.Length <= speedIndex)
                {
                    speedCheckState = StateEnum.COMPLETED;
                    break;
                }
            }

            // Zero means no change time was reached this tick, so the current speed is kept.
            if (s == 0)
            {
                return;
            }
            
            // Configured speeds get the same spell and buff multipliers as in DoCast.
            s *= data.data.spell.AnimationSpeed * BuffCastClipSpeed;
            if (s != clipSpeed)
            {
                clipSpeed = s;
                unit.Animator.ClipSpeed = clipSpeed;
                // The unit's dynamic sound follows the new clip speed.
                ManagedSingleton<AudioModule>.Ins.ModifyDynamicSoundPlaySpeed(unit.Guid, clipSpeed, "");
                if (aniDB.speedChangeAffectAni)
                {
                    data.data.wrapper.ChangeCastAniSpeed(unit.Animator.FixedSpeed);
                }
            }
        }

        private void CalculateTime(AnimatorStateInfo info)
        {
            if (speedCheckState != StateEnum.NONE)
            {
                // With speed changes configured, time is accumulated slice by slice using the
                // FixedSpeed of each slice. For example, normalized time going from 0.5 to 0.6 on
                // a 2 s clip at speed 1.5 adds 0.3 s.
                time += (info.normalizedTime - normalizedTime) * info.length * unit.Animator.FixedSpeed;
                normalizedTime = info.normalizedTime;
            }
            else
            {
                // Without speed changes, time comes straight from normalized time. For example,
                // 0.5 of a 2 s clip at speed 1 is 1 s.
                time = info.normalizedTime * info.length * unit.Animator.FixedSpeed;
            }
        }

        /// <summary>
        /// 1 unless a spell is set without noChange and the unit is LivingData with a buffer. In
        /// that case the buffer's cast speed applies.
        /// </summary>
        private float BuffCastClipSpeed =>
            spell == null || spell.noChange || !(unit.Data is LivingData living) || living.Buffer == null
                ? 1f
                : living.Buffer.CastClipSpeed;

        #endregion
    }
}
