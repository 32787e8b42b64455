/*
 * Gives unit state-machine states shorter names; each is a compile-time copy of its StateType
 * value, usable as a case label.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 单位状态机的状态（StateType 的另一套名字）
    /// </summary>
    public static class StateTypes
    {
        public const int Move = StateType.MOVING;
        public const int Jump = StateType.JUMPING;
        /// <summary>
        /// 怪物变身：旧怪物定在原地，等新怪物进入视野后替换
        /// </summary>
        public const int Transfiguration = StateType.SPECIAL_FIXED_BODY;
    }
}
