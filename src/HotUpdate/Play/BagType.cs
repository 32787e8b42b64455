namespace HotUpdate.Play
{
    public enum BagType
    {
        /// <summary>
        /// none at 0 is the default; real bags start at 1.
        /// </summary>
        none = 0,
        bag = 1,
        depot = 2,//仓库
        shareDepot = 3,//共享仓库
        card = 4,//卡片 背包
        weaponSpirit = 5,//武灵 背包
        immortalStone = 6,//魄石 背包(CardType包含武灵、魄石)
        equip = 7,//玲珑仙玉(装备) 背包

    }
}
