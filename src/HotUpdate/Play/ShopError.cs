namespace HotUpdate.Play
{
    /// <summary>
    /// 商店购买失败的错误码
    /// </summary>
    public enum ShopError
    {
        /// <summary>
        /// id非法
        /// </summary>
        IDError = 1,
        /// <summary>
        /// 数量非法
        /// </summary>
        CountLegalError = 2,
        /// <summary>
        /// 钱不够
        /// </summary>
        MoneyNotEnough = 3,
        /// <summary>
        /// 背包位置不够
        /// </summary>
        PackNotEnough = 4,
        /// <summary>
        /// 限购
        /// </summary>
        LimitCount = 5,
        /// <summary>
        /// 没有帮派
        /// </summary>
        NoGang = 6,
        /// <summary>
        /// 帮派等级不足
        /// </summary>
        GangLevel = 7,
        /// <summary>
        /// 不在出售时间内
        /// </summary>
        TimeNotInRange = 8,
        /// <summary>
        /// 非法消耗类型
        /// </summary>
        CostTypeError = 9,
        /// <summary>
        /// 条件不足
        /// </summary>
        ConditionNotEnough = 10,
        /// <summary>
        /// 前置条件不足
        /// </summary>
        PreConditionCheckError = 11,
        /// <summary>
        /// 选择的物品id非法
        /// </summary>
        ChooseItemError = 12,
    }
}
