using LitJson;

namespace HotUpdate.Play
{
    /// <summary>
    /// None is 0; values 1 to 9 add counts, 10 to 16 are percentages, and 17 to 20 are of other
    /// kinds.
    /// </summary>
    public enum VipAttType
    {	
        None = 0,
        AddDiamondTimes = 1,//  体验场日增加次数
        AddSilverTimes = 2,//  历练增加次数
        AddSpellTimes = 3,//  法术增加次数
        AddWuxingTimes = 4,//  五行增加次数
        AddRuneTimes = 5,//  魔纹增加次数
        AddPokerTimes = 6,//  牌技增加次数
        AddNecklaceTimes = 7,//  项链增加次数
        AddPetTimes = 8,//  宠物增加次数
        AddGodProtectTimes = 9,//   神护增加次数
        SubSilverPer = 10,//  减免历练挑战消耗百分比
        AddRoleExpPer = 11,//  增加属性加成百分比
        AddOfflinePer = 12,//  增加离线奖励百分比
        AddMainTaskPer = 13,//  增加主线任务奖励
        AddDailyTaskPer = 14,//  增加活跃任务奖励
        AddWuXingHurtPer = 15,//  增加五行秘境伤害
        AddPokerFragmentPer = 16, //  增加牌技模拟战获得历练碎片
        BossChallengeTime = 17,//  世界boss挑战次数+
        AddAdCallTimes = 18,//  皇城护官差次数
        /// <summary>
        /// The comment on this member describes slots rather than a percentage.
        /// </summary>
        CultivateMaxCount = 19,//可以放入的灵根孔数
        Attrbute = 20,// 角色属性
    }




}
