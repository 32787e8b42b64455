namespace HotUpdate.Play
{
    /// <summary>
    /// 怪物（及宠物、神护）AI 状态：出生时带视野，追击/被攻击时带目标，倒计时后转向目标播放预警
    /// </summary>
    public static class StatusTypes
    {
        public const int IDLE = 0;
        public const int BE_BORN = 1;
        public const int CHASE = 2;
        public const int BE_ATKED = 3;
        public const int COUNTDOWN = 4;
    }
}
