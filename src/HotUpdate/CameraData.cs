/*
 * Look target, distance and direction values that drive a camera view; for a main-camera instance,
 * setting LookDir also derives a tilt-free direction.
 */
using UnityEngine;

namespace HotUpdate
{
    public class CameraData
    {
        public Vector3 lookPos;
        public Vector3 lookingPos;
        public Vector3 lastLookingPos;
        private Vector3 lookDir = new Vector3(0.1f, -0.2f, 1).normalized;
        public float lookDist = 7;
        public float targetDist = 7;

        public CameraData(bool main)
        {
            IsMain = main;
        }

        public Vector3 LookDir
        {
            get => lookDir;
            set
            {
                lookDir = value;
                if (IsMain)
                {
                    // Turns the direction about its horizontal side axis by its angle from
                    // straight down minus 90, leaving it level; e.g. a direction 30° below
                    // horizontal is 60° from down, so it is turned up by 30°.
                    TiltlessLookDir = Quaternion.AngleAxis(Vector3.Angle(value, Vector3.down) - 90, Vector3.Cross(Vector3.up, value)) * value;
                }
            }
        }

        public bool Validating { get; set; }

        public bool IsMain { get; private set; }

        /// <summary>
        /// 无后仰视角 （方向向量变换，IsMain=true才会修改）
        /// </summary>
        public Vector3 TiltlessLookDir { get; private set; }
    }
}
