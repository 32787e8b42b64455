namespace HotUpdate.Play
{
    public enum AwakenEquipType
    {
        /// <summary>
        /// The lowercase names are kept as they are; changing them breaks any code that looks
        /// members up by name.
        /// </summary>
        sword = 0,//剑
        ring = 1,//戒指
        necklace = 2,//项链
        shield = 3,//盾牌
        helmet = 4,//头盔
        colthes = 5,//衣服
        belt = 6,//腰带
        shose = 7,//鞋子
    }
}
