/*
 * Moves this object along a Cinemachine path and stops it at chosen waypoints. ResetAndInit stores
 * the path and the list of waypoint indices to rest at, then ResamplePath measures the cumulative
 * distance to every waypoint and builds a stop window around each one. The Forward, Backward and
 * Jump methods pick an entry in that list, make its waypoint the target and set the state to
 * Moving. The Unity update callbacks then advance m_Position by Speed through SetCartPosition.
 * CheckPosition compares each new position with the target window, snaps onto the waypoint,
 * switches back to Stationary and publishes a stop event.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.Serialization;

namespace game
{
    /// <summary>
    /// 跟随路点移动控制器
    /// </summary>
    [ExecuteAlways]
    [DisallowMultipleComponent]
    public class CameraFollowPathMoveController : MonoBehaviour
    {
        /// <summary>
        /// 移动状态
        /// </summary>
        private enum MoveState
        {
            Stationary, //静止
            Moving, //移动
        }

        /// <summary>
        /// Each value is a waypoint index of Path and is used as a key into m_RestPointDistance, so
        /// it must be below that table's count.
        /// </summary>
        [Tooltip("路径停歇点索引,循环执行。eg:5个点，执行到最后一个位置会从移动到初始位置开始。")]
        public List<int> m_RestIndexList = new List<int>();


        /// <summary>
        /// Half-width of the stop window around each waypoint distance. With 0.01 and a waypoint
        /// 12.5 along the path, forward motion stops once the position reaches 12.49 and backward
        /// motion once it falls to 12.51; both snap to 12.5.
        /// </summary>
        [Tooltip("磁性距离，距离目标点一定距离，即认为到达目标点。")]
        public float m_MagneticDistance = 0.01f; //磁性距离，距离目标点一定距离，即认为到达目标点。

        /// <summary>
        /// Read only while m_IsTestRest is set. It indexes m_RestIndexList, not the waypoints, and
        /// values outside 0 to Count-1 are ignored.
        /// </summary>
        [Tooltip("测试用停歇点索引，配合IsTestRest使用，默认为-1,在0-停歇点索引位之间生效。")]
        public int m_TestRestIndex = -1;

        /// <summary>
        /// 路点索引
        /// </summary>
        private int m_CurPathIndex;


        [Tooltip("The path to follow")]
        public CinemachinePath Path;

        /// <summary>
        /// When set, the update callbacks keep running while stationary and SetCartPosition skips
        /// CheckPosition, so the object never stops at a rest.
        /// </summary>
        [Tooltip("一直移动，可以查看整个移动过程，主要用于本地测试。发包时关闭。")]
        public bool IsAlwaysMoving;

        /// <summary>
        /// CheckPosition clears this on arrival, which ends the per-frame retargeting done by
        /// CheckTestRest.
        /// </summary>
        [Tooltip("是否开启测试停歇点，配合TestRestIndex使用，主要用于本地测试。发包时关闭。")]
        public bool m_IsTestRest;


        /// <summary>
        /// ResamplePath stores its windows as distances and CheckPosition compares them with
        /// m_Position in these units, so rests line up only while this stays Distance.
        /// </summary>
        [Tooltip("How to interpret the Path Position.  If set to Path Units, values are as follows: 0 represents the first waypoint on the path, 1 is the second, and so on.  Values in-between are points on the path in between the waypoints.  If set to Distance, then Path Position represents distance along the path.")]
        [HideInInspector]
        public CinemachinePathBase.PositionUnits m_PositionUnits = CinemachinePathBase.PositionUnits.Distance;

        /// <summary>
        /// 移动状态
        /// </summary>
        private MoveState m_State;

        /// <summary>
        /// 当前移动到指定停歇点的索引
        /// </summary>
        private int m_MoveIndex;


        /// <summary>
        /// In play mode only the matching callback among Update, FixedUpdate and LateUpdate
        /// advances the position; the other two skip the advance.
        /// </summary>
        [Tooltip("When to move the cart, if Velocity is non-zero")]
        public UpdateMethod m_UpdateMethod;

        /// <summary>
        /// The sign sets the direction: ForwardToNextRest forces it positive and BackwardToNextRest
        /// negative. For waypoints other than the start, CheckPosition treats zero as backward.
        /// </summary>
        [Tooltip("Move the cart with this speed along the path.  The value is interpreted according to the Position Units setting.")]
        [FormerlySerializedAs("m_Velocity")]
        public float Speed = 0;

        /// <summary>
        /// The current place on the path in m_PositionUnits. SetCartPosition keeps it standardized,
        /// and JumpToRestIndex writes it directly.
        /// </summary>
        [Tooltip("The position along the path at which the cart will be placed.  This can be animated directly or, if the velocity is non-zero, will be updated automatically.  The value is interpreted according to the Position Units setting.")]
        [FormerlySerializedAs("m_CurrentDistance")]
        [HideInInspector]
#pragma warning disable 414
        public float m_Position = 0;

        /// <summary>
        /// Controls how automatic update of the cart's position is handled.
        /// </summary>
        public enum UpdateMethod
        {
            /// <summary>Position is updated in Update().</summary>
            Update,
            /// <summary>Position is updated in FixedUpdate().</summary>
            FixedUpdate,
            /// <summary>Position is updated in LateUpdate().</summary>
            LateUpdate,
        }

        /// <summary>
        /// Holds one entry per waypoint, filled by ResamplePath. Each Vector3 is (centre minus
        /// m_MagneticDistance, centre, centre plus m_MagneticDistance), where centre is the
        /// cumulative distance to that waypoint. Entry 0 has two elements, the start window and the
        /// end-of-path window; every other entry has one.
        /// </summary>
        private List<Vector3[]> m_RestPointDistance = new List<Vector3[]>();

        private void Awake()
        {
        }

        /// <summary>
        /// Inside FixedUpdate, Unity reports the fixed step as Time.deltaTime, so Speed is still
        /// measured per second here.
        /// </summary>
        void FixedUpdate()
        {
            // All three callbacks share this gate: a stationary controller is left in place unless
            // IsAlwaysMoving is set.
            if (m_State == MoveState.Stationary && !IsAlwaysMoving)
            {
                return;
            }

            if (m_UpdateMethod == UpdateMethod.FixedUpdate)
                SetCartPosition(m_Position + Speed * Time.deltaTime);
        }

        void Update()
        {
            // Runs before the gate so that a test rest can switch the state to Moving in the same
            // frame.
            CheckTestRest();

            if (m_State == MoveState.Stationary && !IsAlwaysMoving)
            {
                return;
            }

            // Under ExecuteAlways this also runs in the editor, where a zero speed re-evaluates
            // the current position without advancing it.
            float speed = Application.isPlaying ? Speed : 0;
            if (m_UpdateMethod == UpdateMethod.Update)
                SetCartPosition(m_Position + speed * Time.deltaTime);
        }

        private void LateUpdate()
        {
            if (m_State == MoveState.Stationary && !IsAlwaysMoving)
            {
                return;
            }

            // In edit mode the object is re-placed here regardless of m_UpdateMethod, so it tracks
            // changes to the path.
            if (!Application.isPlaying)
            {
                SetCartPosition(m_Position);
            }
            else if (m_UpdateMethod == UpdateMethod.LateUpdate)
            {
                SetCartPosition(m_Position + Speed * Time.deltaTime);
            }
        }


        /// <summary>
        /// 重置并初始化
        /// </summary>
        public void ResetAndInit(CinemachinePath followPath, List<int> restIndexList, float magneticDistance)
        {
            // Null arguments leave the previous path, list and table untouched.
            if (followPath == null || restIndexList == null)
                return;

            if (Path != null)
                Path = null;

            if (m_RestIndexList != null)
                m_RestIndexList = null;

            m_MagneticDistance = magneticDistance;
            Path = followPath;
            m_RestIndexList = restIndexList;
            // Runs after Path and m_MagneticDistance are set because the table is built from both.
            // JumpToRestIndex indexes the table, so this must have run before any jump.
            ResamplePath();
        }


        /// <summary>
        /// Brings the raw value into the path's range, lets CheckPosition snap it to the target and
        /// stop, then places and orients the transform from the path. The raw value is passed on as
        /// well because wrapping on a looped path hides the crossing of its end, which
        /// CheckPosition needs for the start waypoint.
        /// </summary>
        void SetCartPosition(float distanceAlongPath)
        {
            if (Path != null)
            {
                m_Position = Path.StandardizeUnit(distanceAlongPath, m_PositionUnits);
                if (!IsAlwaysMoving)
                {
                    m_Position = CheckPosition(distanceAlongPath, m_Position);
                }

                transform.position = Path.EvaluatePositionAtUnit(m_Position, m_PositionUnits);
                transform.rotation = Path.EvaluateOrientationAtUnit(m_Position, m_PositionUnits);
            }
        }

        /// <summary>
        /// 检查是否使用了 测试用停歇点索引，配合IsTestRest使用
        /// </summary>
        private void CheckTestRest()
        {
            // Checked every frame. While the flag stays set, the target is reassigned and the
            // state forced to Moving until CheckPosition clears the flag on arrival.
            if (m_IsTestRest && m_TestRestIndex >= 0 && m_TestRestIndex < m_RestIndexList.Count)
            {
                m_MoveIndex = m_TestRestIndex;
                if (!IsEffective())
                {
                    return;
                }

                GoToPositionIndex(m_RestIndexList[m_MoveIndex]);
            }
        }

        /// <summary>
        /// 停歇点插值计算
        /// </summary>
        void ResamplePath()
        {
            int resolution = Path.DistanceCacheSampleStepsPerSegment;
            float minPos = Path.MinPos;
            float maxPos = Path.MaxPos;
            float step = (1f / Mathf.Max(1, resolution)); //每个点之间的步数
            // Each segment is sampled resolution times, so every resolution-th sample lands on a
            // waypoint. Example: 3 waypoints, not looped, resolution 10 gives MinPos 0, MaxPos 2,
            // step 0.1 and 21 samples, and windows are added at i = 10 and 20 for waypoints 1 and
            // 2.
            int numSamples = Mathf.RoundToInt((maxPos - minPos) / step) + 1;

            //路点位置
            float[] speedSamples = new float[numSamples];
            //停歇点位置
            m_RestPointDistance.Clear();

            //起始停歇点
            Vector3[] interVal = new Vector3[2];
            // The start window is centred on distance 0. Its lower bound is negative, so a
            // position of 0 lies inside it.
            Vector3 vector3 = new Vector3(-m_MagneticDistance, 0, m_MagneticDistance);
            interVal[0] = vector3;
            m_RestPointDistance.Add(interVal);

            int mask = 0;
            float distance = 0;
            // get the first position
            var pos = Path.EvaluatePosition(0);
            speedSamples[0] = 0;
            // get the rest
            float pathPosition = minPos;
            for (int i = 1; i < numSamples; ++i)
            {
                pathPosition += step;
                Vector3 next = Path.EvaluatePosition(pathPosition);
                // Distance is the sum of straight chords between samples, so it follows the curve
                // more closely as resolution grows.
                float d = Vector3.Distance(pos, next);
                distance += d;
                pos = next;
                speedSamples[i] = distance;
                //获取停歇点
                if (i % resolution == 0)
                {
                    // A waypoint boundary was reached, so the window around the distance so far is
                    // recorded; mask counts the windows added in this loop.
                    Vector3[] restInterVal = new Vector3[1];
                    Vector3 restVector3 = new Vector3(distance - m_MagneticDistance, distance, distance + m_MagneticDistance);
                    restInterVal[0] = restVector3;
                    m_RestPointDistance.Add(restInterVal);
                    mask++;
                }
            }

            if (Path.Looped)
            {
                // The last sample of a looped path returns to waypoint 0, so its window duplicates
                // the start. Index mask is that last entry, and removing it leaves one entry per
                // waypoint.
                m_RestPointDistance.RemoveAt(mask);
            }

            //结束停歇点
            Vector3 value = new Vector3(distance - m_MagneticDistance, distance, distance + m_MagneticDistance);
            // The total length goes into the start entry's second slot as the end window.
            interVal[1] = value;
        }

        public int RestCount
        {
            get
            {
                // A null list counts as no rests.
                if (m_RestIndexList == null)
                {
                    return 0;
                }

                return m_RestIndexList.Count;
            }
        }

        /// <summary>
        /// 当前索引
        /// </summary>
        public int MoveIndex
        {
            get { return m_MoveIndex; }
        }

        /// <summary>
        /// 前往下一个休息点
        /// </summary>
        public int ForwardToNextRest()
        {
            m_MoveIndex++;
            // Past the last entry, a looped path wraps to 0 and an open path stays on the last.
            // With 3 rests, index 2 becomes 0 or stays 2.
            if (m_MoveIndex > m_RestIndexList.Count - 1)
            {
                if (Path.Looped)
                {
                    m_MoveIndex = 0;
                }
                else
                {
                    m_MoveIndex = m_RestIndexList.Count - 1;
                }
            }

            GoToPositionIndex(m_RestIndexList[m_MoveIndex]);

            // Forces forward motion so the update callbacks head toward the new target and
            // CheckPosition uses its forward test.
            if (Speed < 0)
            {
                Speed = -Speed;
            }

            return m_MoveIndex;
        }

        /// <summary>
        /// 后退下一个休息点
        /// </summary>
        public int BackwardToNextRest()
        {
            m_MoveIndex--;
            // Below 0, a looped path wraps to the last entry and an open path stays at 0.
            if (m_MoveIndex < 0)
            {
                if (Path.Looped)
                {
                    m_MoveIndex = m_RestIndexList.Count - 1;
                }
                else
                {
                    m_MoveIndex = 0;
                }
            }

            GoToPositionIndex(m_RestIndexList[m_MoveIndex]);
            // Forces backward motion, mirroring ForwardToNextRest.
            if (Speed > 0)
            {
                Speed = -Speed;
            }

            return m_MoveIndex;
        }

        /// <summary>
        /// 直接跳转到下一个休息点，正序
        /// </summary>
        public int JumpToNextRestForward()
        {
            m_MoveIndex++;
            // Only the index changes here; JumpToRestIndex wraps or clamps it and places the
            // object at once instead of animating.
            JumpToRestIndex(m_MoveIndex);
            return m_MoveIndex;
        }

        /// <summary>
        /// 直接跳转到下一个休息点，倒序
        /// </summary>
        public int JumpToNextRestBackward()
        {
            m_MoveIndex--;
            JumpToRestIndex(m_MoveIndex);
            return m_MoveIndex;
        }

        /// <summary>
        /// 直接跳转到指定休息点
        /// </summary>
        public int JumpToRestIndex(int index)
        {
            m_MoveIndex = index;
            // Uses the same wrap and clamp rules as the stepping methods, in both directions, so
            // any int is accepted.
            if (m_MoveIndex < 0)
            {
                if (Path.Looped)
                {
                    m_MoveIndex = m_RestIndexList.Count - 1;
                }
                else
                {
                    m_MoveIndex = 0;
                }
            }
            else if (m_MoveIndex > m_RestIndexList.Count - 1)
            {
                if (Path.Looped)
                {
                    m_MoveIndex = 0;
                }
                else
                {
                    m_MoveIndex = m_RestIndexList.Count - 1;
                }
            }

            GoToPositionIndex(m_RestIndexList[m_MoveIndex]);

            // Reads the centre of the target waypoint's window, so every m_RestIndexList value
            // must be a valid key into the table built by ResamplePath.
            var vector3 = m_RestPointDistance[m_CurPathIndex][0];
            var positionDis = vector3.y; //中
            m_Position = Path.StandardizeUnit(positionDis, m_PositionUnits);
            // For a waypoint other than the start, the centre already lies inside the stop window,
            // so CheckPosition stops there and publishes the stop event. The explicit Stationary
            // below also covers the start waypoint, where the window test may not trigger.
            SetCartPosition(m_Position);
            m_State = MoveState.Stationary;
            return m_MoveIndex;
        }

        /// <summary>
        /// 跳到指定索引位置
        /// </summary>
        public void GoToPositionIndex(int index)
        {
            // Only retargets. The current sign of Speed decides the direction, and the next update
            // callback moves toward the waypoint.
            m_CurPathIndex = index;
            m_State = MoveState.Moving;
        }

        /// <summary>
        /// 校验当前点是不是停歇点
        /// </summary>
        private float CheckPosition(float distanceAlongPath, float distance)
        {
            // An unknown target or an empty table leaves the position unchanged, so movement does
            // not stop here.
            if (m_CurPathIndex < 0 || m_CurPathIndex >= m_RestPointDistance.Count)
            {
                return distance;
            }

            Vector3[] restDistance = m_RestPointDistance[m_CurPathIndex];
            if (restDistance.Length == 0)
            {
                return distance;
            }

            // The start waypoint sits at both ends of a looped path. Arrival there is detected
            // when the raw unwrapped value crosses the path length going forward, or zero going
            // backward, and the position snaps to 0.
            if (m_CurPathIndex == 0)
            {
                if (Speed > 0) //正向移动
                {
                    if (distanceAlongPath >= Path.PathLength)
                    {
                        m_State = MoveState.Stationary;
                        m_IsTestRest = false;
                        var restList = m_RestPointDistance[m_CurPathIndex];
                        // Every stop branch clears the test flag and publishes the same stop
                        // event.
                        FishingYachtAct.Publish(new EventWashingCameraStopData(), null);
                        return restList[0].y;
                    }
                }
                else if (Speed < 0) //反向移动
                {
                    if (distanceAlongPath <= 0)
                    {
                        m_State = MoveState.Stationary;
                        m_IsTestRest = false;
                        var restList = m_RestPointDistance[m_CurPathIndex];
                        FishingYachtAct.Publish(new EventWashingCameraStopData(), null);
                        return restList[0].y;
                    }
                }
            }
            else
            {
                if (Speed > 0) //正向移动
                {
                    // Forward motion stops at the window's lower bound and backward motion at its
                    // upper bound; each snaps to the centre.
                    if (distance >= restDistance[0].x)
                    {
                        m_State = MoveState.Stationary;
                        m_IsTestRest = false;
                        FishingYachtAct.Publish(new EventWashingCameraStopData(), null);
                        return restDistance[0].y;
                    }
                }
                else if (Speed <= 0) //反向移动
                {
                    if (distance <= restDistance[0].z)
                    {
                        m_State = MoveState.Stationary;
                        m_IsTestRest = false;
                        FishingYachtAct.Publish(new EventWashingCameraStopData(), null);
                        return restDistance[0].y;
                    }
                }
            }

            return distance;
        }

        /// <summary>
        /// 判断此次移动是否是有效操作，避免不必要的操作
        /// </summary>
        private bool IsEffective()
        {
            // Keeps CheckTestRest from indexing outside m_RestIndexList.
            if (m_MoveIndex < 0 || m_MoveIndex >= m_RestIndexList.Count || m_RestIndexList.Count <= 0)
            {
                return false;
            }

            return true;
        }
    }
}
