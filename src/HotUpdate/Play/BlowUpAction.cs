/*
 * Drives a unit through a knockback. DoEnter turns each repel into one of three motions: a
 * straight DOTween move, a Bezier arc split into rise, hang and fall paths, or a straight slide
 * into a ground-fall pose. DoExecute then advances the BlowState machine and chains animation
 * clips each frame until Time.time reaches overTime. All timing is stored as absolute Time.time
 * marks, derived from the repel's imprisonmentEndTime (server milliseconds) minus the current
 * server time, so later hits can stretch overTime or relaunch the arc. Tween callbacks copy the
 * tweened transform into the body and steer the camera for focused units. DoExit kills tweens,
 * snaps the unit to endPosition and releases the owned RepelData.
 */
using DG.Tweening;
using System;
using AOT;
using HotUpdate.Event;
using UnityEngine;
using static HotUpdate.Play.AnimationConst;

namespace HotUpdate.Play
{
    /// <summary>
    /// 角色被击飞
    /// </summary>
    public class BlowUpAction : BehaviorAction
    {
        private const float MAX_HEIGHT = 2.3f;  //第二段击飞高度差
        /// <summary>
        /// A fresh launch puts the Bezier control point exactly this far above the higher of the
        /// start and end heights.
        /// </summary>
        private const float MIN_HEIGHT = 2f;    //击飞最小高度

        /// <summary>
        /// Current phase, which is NONE after DoExit. DoEnter, DoEvaluate and DoCommonHurt branch
        /// on it to decide whether a new hit or repel relaunches, extends or is ignored.
        /// </summary>
        private BlowState state;
        private float startTime;
        /// <summary>
        /// Absolute Time.time at which DoExecute reports Finish. It is set from startTime plus the
        /// seconds left until imprisonmentEndTime plus knockBackDownDuration, and DoCommonHurt can
        /// push it later.
        /// </summary>
        private float overTime;
        /// <summary>
        /// upClipStartTime and upClipEndTime bound the ground get-up clip, which ends at overTime.
        /// upClipStartTime also marks when the self unit's Skill_Repel code is cleared to -1.
        /// </summary>
        private float upClipStartTime;
        private float upClipEndTime;
        /// <summary>
        /// End of the mid-air hang in Time.time. During FLY_FLOAT, DoExecute switches to the fall
        /// once it is reached.
        /// </summary>
        private float floatOverTime;
        /// <summary>
        /// Time.time by which the fall path must land.
        /// </summary>
        private float downOverTime;
        /// <summary>
        /// Path length per second of the last arc; DoBlowDown divides its slide distance by it.
        /// </summary>
        private float blowSpeed;
        /// <summary>
        /// Highest ground height of the current arc. Fresh launches overwrite it, while airborne
        /// relaunches only raise it.
        /// </summary>
        private float blowHeigest;
        /// <summary>
        /// Seconds of ground time after landing, converted from the spell's millisecond value. A
        /// repel whose spell gives 0 leaves it unchanged, and DoExit zeroes it.
        /// </summary>
        private float knockBackDownDuration;
        /// <summary>
        /// Name of the clip this action last started. DoExecute chains to a follow-up only when the
        /// animator's current non-looping state has this name and has finished.
        /// </summary>
        private string clip;
        private Vector3 startPosition;
        private Vector3 endPosition;
        /// <summary>
        /// Consecutive sections of one Bezier curve: blowUpPath starts at the curve's first point,
        /// floatPath follows it, and blowDownPath ends with the curve's last point.
        /// </summary>
        private Vector3[] blowDownPath;
        private Vector3[] blowUpPath;
        private Vector3[] floatPath;
        /// <summary>
        /// Owned repel payload; Release is called on it when a newer repel replaces it and in
        /// DoExit.
        /// </summary>
        private RepelData data;

        /// <summary>
        /// Last code sent with Events.Skill_Repel for the player's own unit, where -1 means none.
        /// It is compared so the event fires only when the code changes.
        /// </summary>
        private int repelType = -1;

        public override int Type { get { return BehaviorType.BLOW_UP; } }


        /// <summary>
        /// Handles both a HIT arriving during the knockback and a new RepelData. For a repel, the
        /// seconds left are (imprisonmentEndTime − server time) / 1000, so an end 1500 ms ahead
        /// gives 1.5 s, and knockBackDownDuration is added as ground time. The state then picks the
        /// motion: LINEAR keeps straight moves, FORWARD_RETURN arcs, STATELESS_FORWARD slides into
        /// a fall, and TELEPORT slides if already grounded and arcs otherwise.
        /// </summary>
        protected override void DoEnter(IBehaviorData value)
        {
            if (value.Type == BehaviorType.HIT)
            {
                // Straight-line knockbacks and get-ups ignore hits. Hits without hurt data are
                // also dropped, and the rest go through DoCommonHurt.
                if (state == BlowState.LINEAR)
                    return;
                if (state == BlowState.FLY_GET_UP || state == BlowState.FALL_GET_UP)
                    return;
                HitData data = value as HitData;
                if (data.hurt == null)
                    return;
                DoCommonHurt(data.hurt.imprisonmentEndTime);
                return;
            }

            RepelData data1 = value as RepelData;
            endPosition = MapTools.ToPosition3D(data1.position);
            // When a repel chains onto an active one, the later of the two end times is kept. The
            // exception is a repelType 2 repel outside FALL_DOWN, which keeps its own end time.
            // The old payload is released before it is replaced.
            if (data != null)
            {
                if (data1.repelType != 2 || state == BlowState.FALL_DOWN)
                    data1.imprisonmentEndTime = Math.Max(data1.imprisonmentEndTime, data.imprisonmentEndTime);
                data.Release();
            }
            data = data1;

            // The REPELLING state set next is cleared again in DoExit.
            ManagedSingleton<AudioModule>.Ins.StopDynamicSound(unit.Guid);
            unit.State.Effective(StateType.REPELLING);
            float consumed = (data.imprisonmentEndTime - Singleton<ServerTime>.Ins.Time) / 1000f;
            startTime = Time.time;
            startPosition = unit.Body.Position3D;
            // Faces away from the destination, toward where the push came from. This is skipped
            // under 0.1 units so a near-zero vector never sets the facing.
            if (Vector3.Distance(startPosition, endPosition) >= 0.1f)
                unit.Body.SetForward(startPosition - endPosition);
            if (data.spell.knockBackDownDuration > 0)
                knockBackDownDuration = data.spell.knockBackDownDuration / 1000f;

            // Code for the Skill_Repel event, separate from the field: 1 for arcs and linear
            // moves, 2 for a forward slide, 0 for a teleport on the ground.
            int repelType = 1;
            if (state == BlowState.LINEAR)
                DoLinearMove(consumed + knockBackDownDuration);
            else if (data.repelType == RepelType.FORWARD_RETURN)
                DoBlowUp(consumed, knockBackDownDuration);
            else if (data.repelType == RepelType.STATELESS_FORWARD)
            {
                repelType = 2;
                DoBlowDown(consumed, knockBackDownDuration);
            }
            else if (data.repelType == RepelType.TELEPORT)
            {
                if (state == BlowState.FLY_FLOOR || state == BlowState.FALL_DOWN)
                {
                    repelType = 0;
                    DoLinearMove(consumed + knockBackDownDuration);
                }
                else
                    DoBlowUp(consumed, knockBackDownDuration);
            }
            // Only the player's own unit raises the event, and only when the code differs from the
            // last one sent.
            if(unit.IsSelf && this.repelType != repelType)
            {
                this.repelType = repelType;
                Singleton<EventModule>.Ins.TriggerEvent(Events.Skill_Repel, null, repelType);
            }
        }

        /// <summary>
        /// Runs each frame. It finishes when the unit is inactive or overTime has passed; otherwise
        /// it switches phases at the stored time marks and, once the clip it started has finished,
        /// picks a follow-up clip by state.
        /// </summary>
        protected override ActionStatus DoExecute()
        {
            if (!unit.Actived)
                return ActionStatus.Finish;
            float time = Time.time;
            if (time >= overTime)
                return ActionStatus.Finish;
            // Once the get-up window opens, the self unit's repel code is cleared with a -1 event.
            // The > 0 test skips a window that no arc or slide has set yet.
            if(unit.IsSelf && repelType != -1 && upClipStartTime > 0 && time > upClipStartTime)
            {
                repelType = -1;
                Singleton<EventModule>.Ins.TriggerEvent(Events.Skill_Repel, null, repelType);
            }
            // The float tween's completion does nothing, so the hang ends here by time. The float
            // tween is killed, the fall path is tweened over the time left until downOverTime, and
            // the fall clip is sped up to fit that time.
            if (state == BlowState.FLY_FLOAT && time >= floatOverTime)
            {
                unit.Body.EffectiveMoveTrans?.DOKill();
                state = BlowState.FLY_DOWN;
                unit.Body.EffectiveMoveTrans?.DOPath(blowDownPath, downOverTime - time, PathType.CatmullRom, PathMode.Ignore, 10).
                                                SetEase(Ease.InCubic).OnUpdate(OnTweenUpdate).OnComplete(OnTweenCompelted).OnWaypointChange(OnTweenWayPointChange);
                if (unit.Focused)
                    Singleton<SceneController>.Ins.ValidateView(false, MoveState.SKILL_MOVE, blowDownPath[0]);
                clip = ANIM_JIFEI_DOWN;
                unit.Animator.Play(ANIM_JIFEI_DOWN, true, unit.Animator.GetClipLength(clip) / (downOverTime - time));
            }
            else if (state == BlowState.FLY_FLOOR || state == BlowState.FALL_DOWN)
            {
                // At upClipStartTime a grounded unit starts the get-up clip, sped so it ends at
                // upClipEndTime; for example, a 1.2 s clip with 0.6 s left plays at speed 2.
                if (time >= upClipStartTime)
                {
                    if (state == BlowState.FLY_FLOOR)
                    {
                        state = BlowState.FLY_GET_UP;
                        clip = ANIM_GROUND_GET_UP;
                    }
                    else
                    {
                        state = BlowState.FALL_GET_UP;
                        clip = ANIM_GROUND_GET_UP;
                    }
                    unit.Animator.Play(clip, false, unit.Animator.GetClipLength(clip) / (upClipEndTime - time));
                    return ActionStatus.Running;
                }
            }
            // Clip chaining: each branch maps the finished clip to the next one. playTime is the
            // animator speed, stretched so the clip fills the time left in its phase.
            AnimatorStateInfo stateInfo = unit.Animator.GetCurrentAnimatorStateInfo();
            if (!stateInfo.loop && stateInfo.IsName(clip) && stateInfo.normalizedTime >= 1)
            {
                float playTime = 1;
                if(clip == ANIM_REPEL_HIT)
                    clip = ANIM_IDLE;
                else if(clip == ANIM_GROUND_GET_UP)
                    clip = ANIM_IDLE;
                else if(clip == ANIM_JIFEI_HIT)
                {
                    // A finished hit reaction falls back to the pose of the current phase.
                    if (state == BlowState.FALL_DOWN)
                    {
                        clip = unit.Animator.HasClip(ANIM_JIDAO_GROUND) ? ANIM_JIDAO_GROUND : ANIM_IDLE;
                    }
                    else if (state == BlowState.FLY_GET_UP || state == BlowState.FALL_GET_UP)
                    {
                        clip = state == BlowState.FLY_GET_UP ? ANIM_GROUND_GET_UP : ANIM_GROUND_GET_UP;
                        float upClipLen = unit.Animator.GetClipLength(clip);
                        // A get-up is replayed only if at least 30% of its length remains before
                        // overTime. A 1 s clip needs 0.3 s, and with 0.5 s left it plays at speed
                        // 2; otherwise idle is shown.
                        if ((overTime - time) >= upClipLen * 0.3f)
                            playTime = upClipLen / (overTime - time);
                        else
                            clip = ANIM_IDLE;
                    }
                    else if (state == BlowState.FLY_DOWN)
                    {
                        float time1 = unit.Animator.GetClipLength(ANIM_JIFEI_DOWN);
                        // The same 30% rule applies to resuming the fall clip before downOverTime;
                        // with too little left, the landed pose is shown instead.
                        if ((downOverTime - time) >= time1 * 0.3f)
                        {
                            clip = ANIM_JIFEI_DOWN;
                            playTime = time1 / (downOverTime - time);
                        }    
                        else
                            clip = ANIM_JIFEI_GROUND;
                    }
                    else
                    {
                        // While still rising or hanging, the air loop is sped up to last until
                        // floatOverTime.
                        clip = ANIM_JIFEI_AIR;
                        playTime = unit.Animator.GetClipLength(clip) / (floatOverTime - time);
                    }                    
                }
                else if(clip == ANIM_JIFEI)
                {
                    clip = ANIM_JIFEI_AIR;
                    playTime = unit.Animator.GetClipLength(clip) / (floatOverTime - time);
                }
                else if(clip == ANIM_JIFEI_DOWN)
                {
                    // After the fall clip the unit lies down until the get-up window, or gets up
                    // at once if the window has already opened.
                    if(time < upClipStartTime)
                        clip = ANIM_JIFEI_GROUND;
                    else
                    {
                        clip = ANIM_GROUND_GET_UP;
                        playTime = unit.Animator.GetClipLength(clip) / (upClipEndTime - time);
                    }
                }
                else if(clip == ANIM_JIDAO_HIT)
                {
                    if(time >= upClipStartTime)
                    {
                        clip = ANIM_GROUND_GET_UP;
                        playTime = unit.Animator.GetClipLength(clip) / (upClipEndTime - time);
                    }
                    else
                        clip = ANIM_JIDAO_IDLE;
                }
                unit.Animator.Play(clip, false, playTime);
            }
            return ActionStatus.Running;
        }

        /// <summary>
        /// Kills the move tween first so no further OnTweenUpdate moves the body. Unless the unit
        /// has been released, it then clears REPELLING, snaps the unit to endPosition and resets
        /// the camera. Fields are reset so the next DoEnter starts from NONE, and the self unit
        /// gets a final -1 Skill_Repel event if a code is outstanding.
        /// </summary>
        protected override void DoExit()
        {
            if(unit.Body?.EffectiveMoveTrans)
                unit.Body.EffectiveMoveTrans.DOKill();
            if(!unit.Released)
            {
                unit.State.Ineffective(StateType.REPELLING);
                unit.Body.SetPostion(endPosition, false);
                if (unit.Focused)
                    Singleton<SceneController>.Ins.ValidateView(false, MoveState.NONE, default(Vector3));
            }
            if(data != null)
            {
                data.Release();
                data = null;
            }
            state = BlowState.NONE;
            clip = string.Empty;
            blowUpPath = null;
            blowDownPath = null;
            knockBackDownDuration = 0;
            if(unit.IsSelf && repelType != -1)
            {
                repelType = -1;
                Singleton<EventModule>.Ins.TriggerEvent(Events.Skill_Repel, null, repelType);
            }
        }

        /// <summary>
        /// Decides whether incoming behavior data is taken by this action, and sets againDoEnter
        /// when the action should be re-entered with it. A new repel is refused if it is BRAKE, or
        /// during a get-up unless it is FORWARD_RETURN; any other data is refused unless the action
        /// is running. Hits are then accepted, but only damaging non-AMEND hits with an
        /// imprisonment end re-enter. With null data, the result is whether the action is still
        /// running.
        /// </summary>
        protected override bool DoEvaluate(IBehaviorData data)
        {
            if(data != null)
            {
                if(data.Type == Type)
                {
                    RepelData r_data = data as RepelData;
                    if(r_data.repelType == RepelType.BRAKE || ((state == BlowState.FLY_GET_UP || state == BlowState.FALL_GET_UP) && r_data.repelType != RepelType.FORWARD_RETURN))
                        return false;
                    againDoEnter = true;
                    return true;
                }
                if (Status != ActionStatus.Running)
                    return false;
                if (data.Type == BehaviorType.HIT)
                {
                    HitData h_data = data as HitData;
                    if (h_data.hurt != null && h_data.hurt.type != TakeDamageType.AMEND && h_data.hurt.imprisonmentEndTime > 0)
                        againDoEnter = true;
                    return true;
                }
                // Other behaviors cut in only when they carry no state (StateType.INVALID).
                return data.State == StateType.INVALID;
            }
            return Status == ActionStatus.Running;
        }

        /// <summary>
        /// Reacts to a hit by phase. While rising or lying on the ground, a later imprisonment end
        /// pushes overTime back by the difference (800 ms later adds 0.8 s) and a hit clip plays.
        /// While falling, the arc is relaunched from the current position toward the same
        /// endPosition. In any other state nothing changes.
        /// </summary>
        private void DoCommonHurt(long imprisonmentEndTime)
        {
            if (state == BlowState.FLY_UP)
            {
                if(imprisonmentEndTime > data.imprisonmentEndTime)
                {
                    //更新击飞滞空时间
                    float delta = (imprisonmentEndTime - data.imprisonmentEndTime) / 1000f;
                    data.imprisonmentEndTime = imprisonmentEndTime;
                    overTime += delta;
                }
                clip = ANIM_JIFEI_HIT;
                unit.Animator.Play(ANIM_JIFEI_HIT, true, 1);
            }
            else if (state == BlowState.FLY_DOWN)
            {
                data.imprisonmentEndTime = Math.Max(data.imprisonmentEndTime, imprisonmentEndTime);
                // Restarts the timing base at now so DoBlowUp measures the new arc from here.
                startTime = Time.time;
                startPosition = unit.Body.Position3D;
                DoBlowUp((data.imprisonmentEndTime - Singleton<ServerTime>.Ins.Time) / 1000f, knockBackDownDuration);
            }
            else if(state == BlowState.FLY_FLOOR || state == BlowState.FALL_DOWN)
            {
                if (imprisonmentEndTime > data.imprisonmentEndTime)
                {
                    //更新击地滞空时间
                    float delta = (imprisonmentEndTime - data.imprisonmentEndTime) / 1000f;
                    data.imprisonmentEndTime = imprisonmentEndTime;
                    overTime += delta;
                }
                clip = ANIM_JIDAO_HIT;
                unit.Animator.Play(ANIM_JIDAO_HIT, true, 1);
            }
        }

        /// <summary>
        /// Builds a Bezier arc from startPosition, via a raised control point over the midpoint, to
        /// endPosition. It splits the curve's points into rise, hang and fall paths and fits their
        /// durations into the available time. consumed is the seconds until the imprisonment end
        /// and duration is the ground time; both set overTime before being redistributed.
        /// </summary>
        private void DoBlowUp(float consumed, float duration)
        {
            if(!unit.Animator.HasClip(ANIM_JIFEI_DOWN))
            {
                //当动作不全时，用直线击飞方式来处理
                state = BlowState.LINEAR;
                DoLinearMove(consumed + duration);
                return;
            }
            overTime = startTime + consumed + duration;
            // If the time is already over, nothing is set up, and DoExecute finishes on the next
            // frame.
            if (Time.time >= overTime)
                return;
            unit.Body.EffectiveMoveTrans?.DOKill();
            Vector3 centerPos = (startPosition + endPosition) * 0.5f;
            // When relaunched while airborne, the apex is held between 2 and 2.3 above
            // blowHeigest, and at least 0.2 above the unit, so repeated launches stay near the
            // same height.
            if (state == BlowState.FLY_UP || state == BlowState.FLY_DOWN || state == BlowState.FLY_FLOAT)
            {
                clip = ANIM_JIFEI_HIT;
                blowHeigest = Mathf.Max(blowHeigest, endPosition.y);
                //同一段击飞第二个受害者和第一个击飞高度保持相同
                centerPos.y = Mathf.Min(Mathf.Max(startPosition.y + 0.2f, blowHeigest + MIN_HEIGHT), blowHeigest + MAX_HEIGHT);
            }
            else
            {
                // For a fresh launch with start y 0 and end y 0.5, blowHeigest is 0.5 and the
                // control point sits at height 2.5; only fresh launches add the launch effect.
                clip = ANIM_JIFEI;
                blowHeigest = Mathf.Max(startPosition.y, endPosition.y);
                centerPos.y = blowHeigest + MIN_HEIGHT;
                AddBlowUpEffect();
            }

            //生成上升，下降路径
            Vector3[] paths = BezierUtil.GetBeizerList(startPosition, centerPos, endPosition, 20);            
            // upDistPercent is the rise leg's share of the control polygon, start→apex over
            // start→apex→end. It sets how many curve points go to the rise.
            float upDistPercent = Vector3.Distance(startPosition, centerPos);
            upDistPercent /= upDistPercent + Vector3.Distance(centerPos, endPosition);
            // With a 21-point curve and a share of 0.5, upPointCount is 11 and 9 points remain.
            // floatPath gets 4 and blowDownPath 5, while blowUpPath holds paths[0..11]; integer
            // division gives the fall the odd point.
            int upPointCount = Mathf.CeilToInt(paths.Length * upDistPercent);
            int downPointCount = paths.Length - upPointCount - 1;
            floatPath = new Vector3[downPointCount / 2];
            blowDownPath = new Vector3[downPointCount - floatPath.Length];
            blowUpPath = new Vector3[upPointCount + 1];
            blowUpPath[0] = paths[0];
            // These become durations later. upDownDistance sums the rise length, and totTime sums
            // the rise plus fall length, skipping the hang.
            float upDistance = 0;
            float upDownDistance = 0f;
            float totTime = 0;
            for (int i = 1; i < paths.Length; i++)
            {
                if(i <= upPointCount)                
                {
                    upDownDistance += Vector3.Distance(paths[i - 1], paths[i]);
                    totTime += Vector3.Distance(paths[i - 1], paths[i]);
                    blowUpPath[i] = paths[i];
                    continue;
                }
                if(i <= upPointCount + floatPath.Length)
                {
                    floatPath[i - upPointCount - 1] = paths[i];
                    continue;
                }
                totTime += Vector3.Distance(paths[i - 1], paths[i]);
                blowDownPath[i - floatPath.Length - upPointCount - 1] = paths[i];
            }
            // Seconds needed to travel the rise plus fall at backUpSpeed, which defaults to 5
            // units per second.
            upDistance = totTime / (data.spell.backUpSpeed > 0 ? data.spell.backUpSpeed : 5f);  //上升计算时间
            //落地站起动作时间
            float upTime = 1;
            if (unit.Animator.HasClip(ANIM_GROUND_GET_UP))
                upTime = unit.Animator.GetClipLength(ANIM_GROUND_GET_UP);
            // elvetedTime is the airborne budget. A TELEPORT with blowUpDuration caps it and
            // leaves the rest in consumed for later borrowing. The hang takes floatedRation of the
            // budget (default 0.3), and the remainder is for moving.
            float elvetedTime = consumed;
            if (data.repelType == RepelType.TELEPORT && data.spell.blowUpDuration > 0)
                elvetedTime = Mathf.Min(consumed, data.spell.blowUpDuration / 1000f);
            consumed -= elvetedTime;

            floatOverTime = elvetedTime * (data.spell.floatedRation > 0 ? data.spell.floatedRation : 0.3f);
            elvetedTime -= floatOverTime;

            // If travel needs more than the budget, time is borrowed first from the leftover
            // consumed, then from the ground time. The ground time keeps min(duration, half the
            // get-up length), and if even that is short, the travel itself is compressed to fit.
            if (upDistance > elvetedTime)
            {
                //追加计算之后的滞空时间
                if(consumed > 0)
                {                    
                    consumed -= upDistance - elvetedTime;
                    if (consumed > 0)
                    {
                        elvetedTime = upDistance;
                    }
                    else
                    {
                        elvetedTime = upDistance + consumed;
                        consumed = 0;
                    }
                }
                // Take travel 2 s, budget 1.4 s, nothing left over, duration 1 and a 1.2 s get-up:
                // 0.6 s is kept and 0.4 s borrowed. That gives 1.8 s, which is below 2 s, so
                // travel shrinks to 1.8 s and the ground time is 0.6 s.
                if(upDistance > elvetedTime)
                {                    
                    upDistPercent = Mathf.Min(duration, upTime * 0.5f);
                    elvetedTime += duration - upDistPercent;
                    if(elvetedTime > upDistance)
                        duration = upDistPercent + elvetedTime - upDistance;
                    else
                    {
                        upDistance = elvetedTime;
                        duration = upDistPercent;
                    }
                }
            }
            else
            {
                // Spare air time goes to the ground time: a budget of 1.4 s, travel of 1 s and
                // duration 1 leave 1.4 s on the ground.
                duration = elvetedTime - upDistance + duration;
            }
            // blowSpeed is reused by DoBlowDown; a STATELESS_FORWARD that arrives before any
            // blow-up falls back to the same backUpSpeed (or 5) that gives this value.
            blowSpeed = totTime / upDistance;
            //总时间按比例转换到上升阶段时间
            upDownDistance = upDistance * (upDownDistance / totTime);
            // The rise ends at startTime plus the rise time, the hang lasts floatOverTime seconds
            // after that, and the fall takes the rest of the travel. Travel 1 s, rise 0.5 s and
            // hang 0.6 s give downOverTime = start + 1.6 and floatOverTime = start + 1.1. The next
            // line turns floatOverTime from a duration into a time.
            downOverTime = startTime + upDistance + floatOverTime;
            floatOverTime = startTime + upDownDistance + floatOverTime;
            // The get-up occupies the last min(ground time, get-up clip length) seconds before
            // overTime.
            upClipStartTime = overTime - Mathf.Min(duration, upTime);
            upClipEndTime = overTime;

            // upDistance is reused here to hold the current time.
            upDistance = Time.time;
            // Setting overTime to now makes DoExecute finish on the next frame.
            if (upDownDistance < 0 || upDistance >= downOverTime || upDistance >= floatOverTime || upDistance >= upClipStartTime)
            {
                //动作状态不对时，不播放击飞动作
                overTime = upDistance;
                return;
            }

            state = BlowState.FLY_UP;
            // The launch clip is sped up to fit the rise but never slowed below speed 1.
            unit.Animator.Play(clip, true, Mathf.Max(1, unit.Animator.HasClip(clip) ? unit.Animator.GetClipLength(clip) / upDownDistance : 1));
            // Only the rise is tweened here. OnTweenCompelted chains the hang, and DoExecute
            // starts the fall at floatOverTime.
            unit.Body.EffectiveMoveTrans?.DOPath(blowUpPath, upDownDistance, PathType.CatmullRom, PathMode.Ignore, 10)
                                        .SetEase(Ease.OutSine).OnUpdate(OnTweenUpdate).OnComplete(OnTweenCompelted).OnWaypointChange(OnTweenWayPointChange);
            if (unit.Focused)
                Singleton<SceneController>.Ins.ValidateView(false, MoveState.SKILL_MOVE, blowUpPath[0]);
        }

        /// <summary>
        /// Plays the spell's blowFly effect parented to the body, looked up through the unit's
        /// asset id. It is skipped when there is no SkillAniDB row or no blowFly entry.
        /// </summary>
        private void AddBlowUpEffect()
        {
            SkillAniDB db = DB.Get<SkillAniDB>(data.spell.GetAnimation(CommonUtil.GetAssetId(unit)));
            if(db != null && db.blowFly != null)
            {
                Effect effect = Singleton<EffectModule>.Ins.Take();
                effect.Parent = unit.Body.Trans;
                effect.Play(db.blowFly.effect, db.blowFly.binder, false);
            }
        }

        /// <summary>
        /// Straight knockback, used in the LINEAR state or when the arc or fall clips are missing.
        /// The move takes distance / 6 seconds, cut to the seconds available: 3 units take 0.5 s,
        /// and with only 0.25 s available the move takes 0.25 s and the hit clip plays at speed 2.
        /// The hit clip starts only from idle, and distances under 0.1 are not tweened.
        /// </summary>
        private void DoLinearMove(float consumed)
        {
            unit.Body.EffectiveMoveTrans?.DOKill();
            overTime = startTime + consumed;
            if (Time.time >= overTime)
                return;
            float playTime = Vector3.Distance(startPosition, endPosition) / 6f;
            float moveTime;
            if(playTime > consumed)
                moveTime = consumed;
            else
                moveTime = playTime;
            if(clip == ANIM_IDLE)
            {
                clip = ANIM_REPEL_HIT;
                unit.Animator.Play(clip, true, playTime / moveTime);
            }
            
            if(moveTime > 0 && Vector3.Distance(startPosition, endPosition) >= 0.1f)
            {
                unit.Body.EffectiveMoveTrans?.DOMove(endPosition, moveTime).SetEase(Ease.OutSine).OnUpdate(OnTweenUpdate);
                if (unit.Focused)
                    Singleton<SceneController>.Ins.ValidateView(false, MoveState.SKILL_MOVE, endPosition);
            }            
        }

        /// <summary>
        /// Slides the unit straight to endPosition into a ground fall, at the last arc's speed,
        /// else backUpSpeed, else 5. When lying on the ground, or falling within 0.3 of the target,
        /// it uses the ground hit clip; otherwise it uses the air hit clip. The same borrowing as
        /// in DoBlowUp fits the slide into the time left.
        /// </summary>
        private void DoBlowDown(float consumed, float duration)
        {
            if(!unit.Animator.HasClip(ANIM_JIDAO_DOWN))
            {
                //当动作不全时，用直线击飞方式来处理
                state = BlowState.LINEAR;
                DoLinearMove(consumed + duration);
                return;
            }
            unit.Body.EffectiveMoveTrans?.DOKill();
            overTime = startTime + consumed + duration;
            if (Time.time >= overTime)
                return;            
            //落地站起动作时间
            float upTime = 1;
            if (unit.Animator.HasClip(ANIM_GROUND_GET_UP))
                upTime = unit.Animator.GetClipLength(ANIM_GROUND_GET_UP);
            if(state == BlowState.FLY_FLOOR || (state == BlowState.FALL_DOWN && Vector3.Distance(unit.Body.Position3D, endPosition) <= 0.3f))
                clip = ANIM_JIDAO_HIT;
            else
                clip = ANIM_JIFEI_HIT;
            float playTime = Vector3.Distance(startPosition, endPosition) / (blowSpeed > 0 ? blowSpeed : (data.spell.backUpSpeed > 0 ? data.spell.backUpSpeed : 5f));
            // Take 4 units at speed 5, which need 0.8 s, with 0.5 s available, duration 1 and a
            // 1.2 s get-up. 0.6 s is kept for rising, and 0.4 s borrowed gives 0.9 s, so the slide
            // keeps 0.8 s and the ground time becomes 0.7 s.
            if(playTime > consumed)
            {
                float upDownDistance = Mathf.Min(duration, upTime * 0.5f);
                consumed += duration - upDownDistance;
                if(consumed > playTime)
                    duration = upDownDistance + consumed - playTime;
                else
                {
                    playTime = consumed;
                    duration = upDownDistance;
                }                
            }            
            // The get-up window is at most one clip length and ends at overTime.
            duration = Mathf.Min(duration, upTime);
            upClipStartTime = overTime - duration;
            upClipEndTime = upClipStartTime + duration;
            state = BlowState.FALL_DOWN;
            // Clip speed is at least 1, raised when the clip is longer than the slide.
            float clipSpeed = 1;
            if(unit.Animator.HasClip(clip))
                clipSpeed = Mathf.Max(1, unit.Animator.GetClipLength(clip) / playTime);
            unit.Animator.Play(clip, true, clipSpeed);
            if(playTime > 0)
            {
                unit.Body.EffectiveMoveTrans?.DOMove(endPosition, playTime).SetEase(Ease.OutSine).OnUpdate(OnTweenUpdate);
                if (unit.Focused)
                    Singleton<SceneController>.Ins.ValidateView(false, MoveState.SKILL_MOVE, endPosition);
            }            
        }

        /// <summary>
        /// The tween moves EffectiveMoveTrans, and each update copies its position into the body so
        /// the body follows the tween.
        /// </summary>
        private void OnTweenUpdate()
        {
            if(unit.Body.EffectiveMoveTrans != null)
                unit.Body.SetPostion(unit.Body.EffectiveMoveTrans.position);
        }

        /// <summary>
        /// For a focused unit, the camera is pointed ahead at the next waypoint of whichever path
        /// is tweening; the last waypoint has no successor and is skipped.
        /// </summary>
        private void OnTweenWayPointChange(int index)
        {
            if(state == BlowState.FLY_UP)
            {
                if(index < blowUpPath.Length - 1 && unit.Focused)
                    Singleton<SceneController>.Ins.ValidateView(false, MoveState.SKILL_MOVE, blowUpPath[index + 1]);                    
            }
            else if(state == BlowState.FLY_FLOAT)
            {
                if(index < floatPath.Length - 1 && unit.Focused)
                    Singleton<SceneController>.Ins.ValidateView(false, MoveState.SKILL_MOVE, floatPath[index + 1]);
            }
            else if(state == BlowState.FLY_DOWN)
            {
                if (index < blowDownPath.Length - 1 && unit.Focused)
                    Singleton<SceneController>.Ins.ValidateView(false, MoveState.SKILL_MOVE, blowDownPath[index + 1]);
            }
        }

        /// <summary>
        /// When the rise completes, the hang path starts, timed to end at floatOverTime. When the
        /// fall completes, the unit snaps to endPosition and is marked landed so DoExecute can
        /// start the get-up. The hang's own completion changes nothing.
        /// </summary>
        private void OnTweenCompelted()
        {
            if(state == BlowState.FLY_UP)
            {
                state = BlowState.FLY_FLOAT;
                unit.Body.EffectiveMoveTrans?.DOPath(floatPath, floatOverTime - Time.time, PathType.CatmullRom, PathMode.Ignore, 10).
                                                SetEase(Ease.InCubic).OnUpdate(OnTweenUpdate).OnComplete(OnTweenCompelted).OnWaypointChange(OnTweenWayPointChange);
                if (unit.Focused)
                    Singleton<SceneController>.Ins.ValidateView(false, MoveState.SKILL_MOVE, floatPath[0]);
            }
            else if(state == BlowState.FLY_DOWN)
            {
                unit.Body.SetPostion(endPosition, false);
                if(unit.Focused)
                    Singleton<SceneController>.Ins.ValidateView(false, MoveState.SKILL_MOVE, endPosition);
                state = BlowState.FLY_FLOOR;
            }
        }

        /// <summary>
        /// Phases of the knockback. LINEAR marks the straight-move fallback, which also keeps later
        /// repels linear.
        /// </summary>
        private enum BlowState
        {
            NONE,
            LINEAR,
            FLY_UP,             //飞起上升
            FLY_DOWN,           //飞起下降
            FLY_FLOAT,          //飞起半空
            FLY_FLOOR,          //飞起落地
            FALL_DOWN,          //击落落地
            FLY_GET_UP,         //飞起站起
            FALL_GET_UP,        //击落站起
        }
    }
}
