namespace HotUpdate.Play
{
    /// <summary>
    /// 装备模块错误回复带的错误码
    /// </summary>
    public enum ServerErrorType
    {
        /// <summary>
        /// id非法
        /// </summary>
        ID = 1,
        /// <summary>
        /// 等级不对
        /// </summary>
        Lv = 2,
        /// <summary>
        /// 道具不够
        /// </summary>
        ItemMin = 3,
        /// <summary>
        /// 未激活
        /// </summary>
        NotActive = 4,
        /// <summary>
        /// 已经到达满级了
        /// </summary>
        MaxLevel = 5,
        /// <summary>
        /// 没有上阵对应职业的角色
        /// </summary>
        CastNotOnArms = 6,
        /// <summary>
        /// 非法部位
        /// </summary>
        Cell = 7,
        /// <summary>
        /// 没装备可供卸
        /// </summary>
        NotOnEquip = 8,
    }
}
