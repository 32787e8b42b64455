namespace HotUpdate.Play
{
    /// <summary>
    /// Socket module ids of the task and daily-target modules.
    /// </summary>
    public static class CfgModuleId
    {
        public const int Task = TaskCMD.MOD_ID;
        public const int Target = TargetDailyCMD.MOD_ID;
    }
}
