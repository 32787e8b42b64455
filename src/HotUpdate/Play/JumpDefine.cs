namespace HotUpdate.Play
{
    /// <summary> 路径类型 </summary>
    public enum JumpPath
    {
        /// <summary> 无状态 </summary>
        None,
        /// <summary> UI面板 </summary>
        JumpUI,
        /// <summary> 途径方式 </summary>
        JumpWay,
    }
    /// <summary> 状态类型 </summary>
    public enum JumpStatus
    {
        /// <summary> 请求 </summary>
        Request  = 1,
        /// <summary> 失败   </summary>
        Fail     = 2,
        /// <summary> 跳转中 </summary>
        Jumping  = 3
    }
    /// <summary> 途径方式 </summary>
    public enum JumpWay
    {
        /// <summary> 无状态 </summary>
        None,
        /// <summary> 飘字提示 </summary>
        FlagText,
        /// <summary> 跳转窗体 </summary>
        JupmWin,
        /// <summary> 跳转至某场景 </summary>
        JupmScene,
        /// <summary> 跳转至某场景点坐标 </summary>
        JupmSceneMove,
    }
}
