namespace HotUpdate
{
    /// <summary>
    /// 场景里用到的 Unity 层（int 常量，可直接传给 SetLayer，也可 1 &lt;&lt; 层 组成 cullingMask）。
    /// 0 是 Unity 的 Default，5 是 UI，15 建筑，21-28 单位，31 隐藏；这里的层取其余的号。
    /// </summary>
    public static class GameLayer
    {
        public const int DEFAULT = 0;
        /// <summary> 场景中的 UI（技能释放时的提示等） </summary>
        public const int SCENE_UI = 8;
        /// <summary> 辅助镜头的背景 </summary>
        public const int Background = 9;
        /// <summary> 辅助镜头里显示的 boss </summary>
        public const int Boss = 10;
        public const int Effect4 = 11;
        public const int Effect5 = 12;
        /// <summary> 神灵变身 </summary>
        public const int GodTransform = 13;
        /// <summary> 下层特效 </summary>
        public const int LowerEffect = 14;
    }
}
