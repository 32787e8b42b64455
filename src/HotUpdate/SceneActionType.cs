namespace HotUpdate
{
    /// <summary>
    /// 场景表演（Pose）的种类：Scene_PoseActionStart / Scene_PoseActionOver 事件带的是表演单位的类型，
    /// 即 PoseActionUtil 取表演单位时用的类型（神灵为 UnitType.GOD_PROTECT）。
    /// </summary>
    public enum SceneActionType
    {
        /// <summary> 神灵大招表演（神灵表演完后消失） </summary>
        GodGiveUp = Play.UnitType.GOD_PROTECT,
    }
}
