// Stand-in for Unity: Cinemachine virtual cameras (CinemachineVirtualCameraBase, CinemachineVirtualCamera, CinemachineFreeLook): holders of their targets, priority, lens and axes.
using System;
using UnityEngine;

namespace Cinemachine
{
    /// <summary>
    /// Only the targets, lens and axes are stored here; nothing in this stub moves or aims a
    /// Camera, which Cinemachine does through its brain each frame.
    /// </summary>
    [Serializable]
    public struct LensSettings
    {
        public float FieldOfView;
        public float OrthographicSize;
        public float NearClipPlane;
        public float FarClipPlane;
        public float Dutch;

        public static LensSettings Default => new LensSettings { FieldOfView = 40f, OrthographicSize = 10f, NearClipPlane = 0.1f, FarClipPlane = 5000f };
    }

    /// <summary>
    /// Fields only: nothing here reads m_InputAxisName or moves Value, unlike Cinemachine's
    /// AxisState, whose Update does both.
    /// </summary>
    [Serializable]
    public struct AxisState
    {
        public float Value;
        public float m_MaxSpeed;
        public float m_InputAxisValue;
        public string m_InputAxisName;
        public float m_MinValue;
        public float m_MaxValue;
        public bool m_Wrap;
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour
    {
        private int priority = 10;

        public int Priority
        {
            get => priority;
            set => priority = value;
        }

        public abstract Transform LookAt { get; set; }

        public abstract Transform Follow { get; set; }
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        private Transform lookAt;
        private Transform follow;

        public LensSettings m_Lens = LensSettings.Default;

        public override Transform LookAt
        {
            get => lookAt;
            set => lookAt = value;
        }

        public override Transform Follow
        {
            get => follow;
            set => follow = value;
        }
    }

    public class CinemachineFreeLook : CinemachineVirtualCameraBase
    {
        private Transform lookAt;
        private Transform follow;

        public LensSettings m_Lens = LensSettings.Default;
        public AxisState m_XAxis = new AxisState { m_MaxSpeed = 300f, m_MinValue = -180f, m_MaxValue = 180f, m_Wrap = true, m_InputAxisName = "Mouse X" };
        public AxisState m_YAxis = new AxisState { Value = 0.5f, m_MaxSpeed = 2f, m_MinValue = 0f, m_MaxValue = 1f, m_InputAxisName = "Mouse Y" };

        public override Transform LookAt
        {
            get => lookAt;
            set => lookAt = value;
        }

        public override Transform Follow
        {
            get => follow;
            set => follow = value;
        }
    }
}
