/*
 * Enum of item kinds with explicit values 0 to 23 in steps of one. The inline comments give each
 * kind's use, such as ticket items or items that grant a pet, role, equipment, frame or title.
 */
namespace HotUpdate.Play
{
    public enum ItemType
    {
        Currency = 0,
        CommonItem = 1,                               // 普通道具,用于出售元宝
        Specialitem = 2,                              // 特殊功能道具,用于进入副本或其他活动的门票
        ValueItem = 3,                                // 扩展值道具,用于直接消耗，立即生效的
        BuffItem = 4,                                 // buff道具，用于物品效果生效，并持续一段时间的
        PrizeItem = 5,                                // 直接获取物品
        StoneItem = 6,                                // 红石道具,装备属性可以升级的
        FashionItem = 7,                              // 时装类
        PetItem = 8,                                  // 直接获取宠物
        AddActorItem = 9,                             // 直接获取角色
        AddEquipItem = 10,                            // 直接装备
        AddFrameItem = 11,                            // 获得头像框
        HoroscopeStone = 12,                          // 星魂
        AddTitleItem = 13,                            // 获得称号
        ExpBottle = 14,                               // 增加宠物经验
        Card = 15,                                    // 卡片
        Call = 16,                                    //召唤道具
        Idle = 17,                                    //放置道具
        MagicWeapon = 18,                             //法宝
        /// <summary>
        /// Fragment, equip, immortal stone, weapon spirit and select chest have no inline comment;
        /// their values, 19 to 23, follow on without gaps.
        /// </summary>
        MagicWeaponFragment = 19,
        Equip = 20,
        ImmortalStone = 21,
        WeaponSpirit = 22,
        SelectChest=23,
    }
}
