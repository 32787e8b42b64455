/// 摄像机行为类型
/// </summary>
namespace HotUpdate
{
    /// <summary>
    /// Integer codes for camera behaviours, each constant with a distinct value.
    /// </summary>
    public static class CameraBehaviourType
    {
        public const int SHAKE = 1;
        public const int SLOW_MOTION = 2;
        /// <summary>
        /// Values jump from 2 to 10, leaving 3 through 9 unused.
        /// </summary>
        public const int FACE_TO_UNIT = 10;
        public const int FIXED_POSITION = 11;
        public const int CAMERA_SYNC = 12;
        public const int TWEEN_TO_POSITION = 13;
        public const int BOSS_KILL = 14;
        public const int SKILL_SHOW = 15;
        public const int GOD_PROTECT_CALL = 16;
        public const int FORCE_FOLLOW = 17;
    }
}
