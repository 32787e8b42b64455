namespace HotUpdate.Play
{
    public enum BuyConditionType
    {
        /// <summary>
        /// Values run 0 to 14 and then jump to 18, so 15 to 17 are unused.
        /// </summary>
        None = 0,
        Level = 1,          //玩家等级
        VipLevel = 2,       // 玩家VIP等级
        Guildlevel = 3,     // 工会等级
        Task = 4,           // 任务
        Actor = 5,          // 角色
        MainDungeonLayer = 6,// 副本
        SystemDay = 7,      // 开服天数
        MonthCard = 8,      //月卡
        SeasonPermit = 9,   //周卡
        BuyFirstCharge = 10,    // 首充
        BuyShop = 11,   //购买
        ShopExpire = 12,//商品过期
        AwakenLevel = 13,   //pvp 搏命难度
        CallLevel = 14, //PVP 段位名字
        RealRMB = 18,   //充值到账结果
    }

}
