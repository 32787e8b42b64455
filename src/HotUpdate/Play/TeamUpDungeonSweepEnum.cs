namespace HotUpdate.Play
{
    /// <summary>
    /// 组队副本扫荡失败的错误码
    /// </summary>
    public static class TeamUpDungeonSweepEnum
    {
        public enum EnumTeamUpDungeonSweep
        {
            /// <summary>
            /// 无效的阶段
            /// </summary>
            INVALID_PHASE = 1,
            /// <summary>
            /// 未通关
            /// </summary>
            NOT_CLEARANCE = 2,
            /// <summary>
            /// 只能单人扫荡
            /// </summary>
            SOLO = 3,
            /// <summary>
            /// 已经在组队场景中了
            /// </summary>
            IN_SCENE = 4,
            /// <summary>
            /// 没有可领取的奖励
            /// </summary>
            LACK_GIFT = 5,
        }
    }
}
