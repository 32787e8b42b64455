namespace HotUpdate.Play
{
    /// <summary>
    /// Item ids of the abyss (ring) dungeon's rewards.
    /// </summary>
    public enum ItemId
    {
        /// <summary>
        /// 深渊币（戒指副本的货币）
        /// </summary>
        AbyssCoin = CurrencyType.RingItem,
        /// <summary>
        /// 排名血晶
        /// </summary>
        I_rankblood = CurrencyType.BoneHigh,
    }
}
