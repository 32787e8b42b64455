/*
 * Blink trigger kinds as int constants 0 to 2.
 */
namespace HotUpdate.Play
{
    public static class BlinkType
    {
        public const int ATTACK_RANG = 0; // 进入攻击范围
        public const int ROCKER = 1;      // 进入非摇杆状态
        public const int TARGET = 2;      // 选择目标
    }
}
