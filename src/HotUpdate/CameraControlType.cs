namespace HotUpdate
{
    /// <summary>
    /// 辅助相机的类型编号（CameraBase.Type）。其余辅助相机直接写编号：10 面向单位、
    /// 13 移到位置、14 Boss 击杀，这里的编号避开它们。
    /// </summary>
    public enum CameraControlType
    {
        /// <summary>
        /// 固定位置
        /// </summary>
        FixedPosition = 11,
        /// <summary>
        /// 强制跟随
        /// </summary>
        ForceFollow = 15,
        /// <summary>
        /// 技能展示
        /// </summary>
        SkillShow = 16,
        /// <summary>
        /// 神灵召唤
        /// </summary>
        GodProtectCall = 17,
        /// <summary>
        /// 宴会
        /// </summary>
        Banquet = 18,
        /// <summary>
        /// 同步另一个相机（CameraSync），摆 Pose 时用
        /// </summary>
        Sync = 12,
    }
}
