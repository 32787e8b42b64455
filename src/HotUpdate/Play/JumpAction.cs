/*
 * Plays a multi-point jump along the db's points, ending at the data's position. InitInfo puts
 * each segment's apex 8 units above its higher end. It picks a speed that fits the whole path into
 * the time left before the server end time, and builds the times array with three stamps per point
 * (takeoff, apex, landing) plus a final settle time. DoJump then steps a small state machine each
 * frame, lerping position between stamps and alternating clip sets per segment. current is -1
 * before start, 0 while waiting for takeoff, 1 while rising and 2 while falling. DoExit snaps the
 * unit to the final position and releases the data.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class JumpAction : BehaviorAction
    {
        /// <summary>
        /// Jump data owned by this action; it is released on re-entry and on exit.
        /// </summary>
        private JumpSyncData data;
        /// <summary>
        /// Odd segments use clips1 and even segments clips2. Each set holds the takeoff, in-air and
        /// landing clips.
        /// </summary>
        private static readonly string[] clips1 = new string[] { "jump_02", "jump_03", "jump_04" };
        private static readonly string[] clips2 = new string[] { "jump_06", "jump_07", "jump_08" };
        protected string[] jumpClips;
        protected int pointIndex;
        protected int current;
        protected Vector3[] points;
        /// <summary>
        /// heights[i] is the apex of segment i. Index 0 stays unused because point 0 is the
        /// starting point.
        /// </summary>
        protected Vector3[] heights;
        protected float[] times;
        /// <summary>
        /// jumpdownTimes[i] is when segment i's landing clip starts. It becomes float.MaxValue once
        /// played, so the clip plays only once.
        /// </summary>
        protected float[] jumpdownTimes;
        protected Vector3 start;
        protected Vector3 end;

        public override int Type
        {
            get
            {
                return Behavior.JUMP;
            }
        }

        protected override void DoEnter(IBehaviorData value)
        {
            // A new jump replaces an unfinished one, releasing its data first.
            data?.Release();
            unit.State.Effective(StateType.JUMPING);
            data = value as JumpSyncData;
            InitInfo(data);
        }

        protected override ActionStatus DoExecute()
        {
            if (!unit.Actived)
            {
                return ActionStatus.Finish;
            }
            return DoJump();
        }

        protected override void DoExit()
        {
            unit.State.Ineffective(StateType.JUMPING);
            if (data != null)
            {
                if (!unit.Released)
                {
                    // Snaps the unit to the final position whether or not the jump finished.
                    unit.Body.SetPostion(data.position, false);
                    if (unit.Focused)
                    {
                        Singleton<SceneController>.Ins.ValidateView();
                    }
                }
                data.Release();
                data = null;
            }
            points = null;
            heights = null;
            times = null;
            jumpdownTimes = null;
            jumpClips = null;
        }

        protected override bool DoEvaluate(IBehaviorData data)
        {
            if (data != null)
            {
                // Data of type Behavior.ACTION restarts the jump. Other data is accepted only
                // while running, and only when its State is None.
                if (data.Type == Behavior.ACTION)
                {
                    againDoEnter = true;
                    return true;
                }
                if (Status != ActionStatus.Running)
                {
                    return false;
                }
                return data.State == StateType.None;
            }
            return Status == ActionStatus.Running;
        }

        protected void InitInfo(JumpSyncData data)
        {
            points = data.db.pointsArray;
            start = unit.Body.Position3D;
            heights = new Vector3[points.Length];
            float lenRate = 1f;
            float len = 0;
            // Measures the path. Each later segment's length is divided by a rate that grows 1,
            // 1.5, 2, 2…, so three 10-unit segments count as 10 + 6.67 + 5 = 21.67.
            for (int i = 1, count = points.Length - 1; i <= count; i++)
            {
                // The last segment ends at data.position instead of the last point.
                end = i == count ? data.position : points[i];
                heights[i] = start + (end - start) * 0.5f;
                // The apex lies at the segment's midpoint, raised to 8 above the higher endpoint.
                heights[i].y = Mathf.Max(start.y, end.y) + 8f;
                len += ((heights[i] - start).magnitude + (end - heights[i]).magnitude) / lenRate;
                lenRate = Mathf.Min(2f, lenRate + 0.5f);
                start = points[i];
            }
            float time = CalculateJumpTime(data);
            // For example, 21.67 units over 3 s gives about 7.2 units/s, and the second segment
            // then flies at 1.5× that.
            float speed = len / time;
            lenRate = 1f;
            // The timeline starts after the jump_01 windup clip.
            time = Time.time + unit.Animator.GetClipLength("jump_01");
            times = new float[points.Length * 3 + 1];
            jumpdownTimes = new float[points.Length];
            start = unit.Body.Position3D;
            for (int i = 1, count = points.Length - 1; i <= count; i++)
            {
                if (i != 1)
                {
                    // Each hop after the first also waits for the jump_05 clip before takeoff.
                    time += unit.Animator.GetClipLength("jump_05");
                }
                times[i * 3] = time;
                time += (heights[i] - start).magnitude / (speed * lenRate);
                times[i * 3 + 1] = time;
                end = i == count ? data.position : points[i];
                time += (end - heights[i]).magnitude / (speed * lenRate);
                times[i * 3 + 2] = time;
                jumpClips = i % 2 == 1 ? clips1 : clips2;
                // The landing clip is started so that it ends at touchdown.
                jumpdownTimes[i] = time - unit.Animator.GetClipLength(jumpClips[2]);
                lenRate = Mathf.Min(2f, lenRate + 0.5f);
                start = points[i];
            }
            // The final slot is the last landing plus the jump_09 length; DoJump finishes once
            // that time has passed.
            times[points.Length * 3] = time + unit.Animator.GetClipLength("jump_09");
            pointIndex = 1;
            current = -1;
            jumpClips = clips1;
        }

        protected virtual float CalculateJumpTime(JumpSyncData data)
        {
            // Seconds left until the server end time, which is given in milliseconds. At 0.5 s or
            // less a fixed 3 s is used; otherwise 0.2 s is trimmed, so 2000 ms left gives 1.8 s.
            float time = (data.endTime - Singleton<ServerTime>.Ins.Time) / 1000f;
            if (time <= 0.5f)
            {
                time = 3f;
            }
            else
            {
                time -= 0.2f;
            }
            return time;
        }

        protected ActionStatus DoJump()
        {
            // The first call only plays jump_01; the timeline already began in InitInfo.
            if (current == -1)
            {
                current = 0;
                unit.Animator.Play("jump_01", false, 1f, 0.05f, 0, 0);
                return ActionStatus.Running;
            }
            float time = Time.time;
            if (current == 0)
            {
                if (time < times[pointIndex * 3])
                {
                    return ActionStatus.Running;
                }
                // After the last landing and settle time, the jump finishes.
                if (pointIndex >= points.Length)
                {
                    points = null;
                    return ActionStatus.Finish;
                }
                current = 1;
                // The first hop starts from the body's current position, later hops from the
                // previous point.
                start = pointIndex == 1 ? unit.Body.Position3D : points[pointIndex - 1];
                unit.Animator.Play(jumpClips[0], false, 1f, 0.05f, 0, 0);
                unit.Body.SetForward(points[pointIndex] - start);
            }
            if (current == 1)
            {
                int index = pointIndex * 3 + 1;
                if (time > times[index])
                {
                    current = 2;
                }
                else
                {
                    // Rising: the fraction is the time elapsed between takeoff and apex. For
                    // example, takeoff 1.0, apex 1.5 and now 1.2 give 0.4.
                    unit.Body.SetPostion(Vector3.Lerp(start, heights[pointIndex], (time - times[index - 1]) / (times[index] - times[index - 1])));
                    if (unit.Focused)
                    {
                        Singleton<SceneController>.Ins.ValidateView();
                    }
                }
            }
            if (current == 2)
            {
                int index = pointIndex * 3 + 2;
                if (time >= times[index])
                {
                    // Touchdown advances to the next segment. Intermediate points snap the body
                    // and play jump_05, while the last point lands at end and plays jump_09.
                    current = 0;
                    pointIndex++;
                    if (pointIndex < points.Length)
                    {
                        unit.Body.SetPostion(points[pointIndex - 1]);
                        unit.Animator.Play("jump_05", false, 1f, 0.05f, 0, 0);
                        jumpClips = pointIndex % 2 == 1 ? clips1 : clips2;
                    }
                    else
                    {
                        unit.Body.SetPostion(end, false);
                        unit.Animator.Play("jump_09", false, 1f, 0.05f, 0, 0);
                    }
                    if (unit.Focused)
                    {
                        Singleton<SceneController>.Ins.ValidateView();
                    }
                }
                else
                {
                    // Falling heads to the next point, or to end on the last segment.
                    unit.Body.SetPostion(Vector3.Lerp(heights[pointIndex], pointIndex < points.Length - 1 ? points[pointIndex] : end, (time - times[index - 1]) / (times[index] - times[index - 1])));
                    if (time >= jumpdownTimes[pointIndex])
                    {
                        jumpdownTimes[pointIndex] = float.MaxValue;
                        unit.Animator.Play(jumpClips[2], false, 1f, 0.05f, 0, 0);
                    }
                    if (unit.Focused)
                    {
                        Singleton<SceneController>.Ins.ValidateView();
                    }
                }
            }
            // Once the takeoff clip completes, the in-air clip of the same set takes over.
            if (unit.Animator.Clip == jumpClips[0])
            {
                AnimatorStateInfo state = unit.Animator.GetCurrentAnimatorStateInfo();
                if (state.IsName(jumpClips[0]))
                {
                    if (state.normalizedTime >= 1f)
                    {
                        unit.Animator.Play(jumpClips[1], false, 1f, 0.05f, 0, 0);
                    }
                }
            }
            return ActionStatus.Running;
        }
    }
}
