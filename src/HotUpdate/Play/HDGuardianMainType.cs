namespace HotUpdate.Play
{
    /// <summary>
    /// 守护主界面的页签（红点编号的第二个键，见 GuildGuardianManager）：1 培养，2 修炼
    /// </summary>
    public enum HDGuardianMainType
    {
        GUARDIAN_CULTIVATE = 1,
        GUARDIAN_TRAIN = 2,
    }
}
