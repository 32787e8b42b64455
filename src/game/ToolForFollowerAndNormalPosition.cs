/*
 * Moves a tool so it hovers over a surface point, facing the surface along that point's normal.
 * Follow places the tool body at the point plus the normal times the nozzle length and nozzle
 * height, tweens there for a distance-based duration, and records the nozzle's operating point.
 */
using UnityEngine;
using DG.Tweening;

namespace game
{
    /// <summary>
    /// 工具:有动态跟随的和有固定距离法线位置的工具
    /// </summary>
    public class ToolForFollowerAndNormalPosition : OperatingToolsBase
    {

        [Tooltip("工具距离操作点位置, 吸尘器/水枪等 本身到吸嘴距离")]
        [SerializeField] private float m_DistanceToMouth = 0.1f;

        [Tooltip("工具操作点距离操作区距离, 吸尘器/水枪等 吸嘴离地距离")]
        [SerializeField] private float m_DistanceFromMouthToGround = 0.4f;

        [Tooltip("作用距离/覆盖范围")]
        [SerializeField] private float m_RangeCoverage = 0.8f;

        [Tooltip("工具移动速度")]
        [SerializeField] private float m_ToolSpeed = 10f;

        [Tooltip("工具移动耗时调整，按比例计算，正值为增加，负值为减少")]
        [SerializeField] private float m_ToolConsumedTimeAdjustedRatio;

        public float DistanceFromMouthToGround { get { return m_DistanceFromMouthToGround; } }
        public float RangeCoverage { get { return m_RangeCoverage; } }


        Vector3 m_OperatingPoint = Vector3.zero;
        public Vector3 OperatingPoint { get { return m_OperatingPoint; } }


        /// <summary>
        /// Follow
        /// </summary>
        public void Follow(Vector3 position, Vector3 normal)
        {
            // 计算新位置
            Vector3 newPosition = position + normal * (m_DistanceToMouth + m_DistanceFromMouthToGround);

            // 计算距离
            float distance = Vector3.Distance(newPosition, transform.position);

            // 计算移动时间
            float time = distance / m_ToolSpeed;
            // Example: 2 units away at speed 10 gives 0.2 s; a ratio of 0.5 makes it 0.3 s, and
            // -0.5 makes it 0.1 s.
            time += time * m_ToolConsumedTimeAdjustedRatio;

            // 计算工作点
            m_OperatingPoint = position + normal * m_DistanceFromMouthToGround;

            transform.DOKill();
            transform.DOMove(newPosition, time, false).SetEase(Ease.OutQuad);
            // LookRotation(-normal) points the tool's forward axis into the surface.
            transform.DORotateQuaternion(Quaternion.LookRotation(-normal), time).SetEase(Ease.Linear);
        }


        /// <summary>
        /// Unlike the base, this does not move the tool back to InitTransfom.
        /// </summary>
        public override void MoveToExhibition()
        {
            StopPlayOperationAnimation();
            StopPlayPrepareAnimation();
        }
    }
}
