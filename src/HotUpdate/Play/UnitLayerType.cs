namespace HotUpdate.Play
{
    /// <summary>
    /// 单位所在的 Unity 层（同各单位的 DefaultLayer）
    /// </summary>
    public static class UnitLayerType
    {
        /// <summary> 自己（队长） </summary>
        public const int OURSELF = 24;
        /// <summary> 摆 Pose 的单位 </summary>
        public const int POSE = 28;
    }
}
