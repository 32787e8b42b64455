namespace GameCore
{
    /// <summary>
    /// The Type column of the item table (what PlayerItemData does with an item): currencies,
    /// tokens, rods, item changes, fish card packs, event points, battle pass items, drop packages,
    /// activity tokens, fish buffs and the account perks.
    /// </summary>
    public static class ItemType
    {
        public const int Coin = 1;
        public const int Virtual = 2;
        public const int Rod = 3;
        public const int Equip = Rod;
        public const int ChangeItem = 4;
        public const int Card = 5;
        public const int EventScore = 6;
        public const int BattlePass = 7;
        public const int DropPackage = 9;
        public const int ActivityToken = 10;
        public const int FishBuff = 11;
        public const int FishingBuff = FishBuff;
        public const int Benefit = 12;
        public const int PlayerGradeBenefit = Benefit;
    }

    /// <summary>Sub-types of the fishing-buff items (ItemType.FishBuff).</summary>
    public enum FishingBuffType
    {
        GlobalBuff = 1,
    }

    /// <summary>Item table values by kind, for the code that names them through StaticValue.</summary>
    public static class StaticValue
    {
        public static class ItemType
        {
            public const int Coin = GameCore.ItemType.Coin;
        }

        public static class ItemSubType
        {
            /// <summary>The cash a fishing box gives (currency sub-type 2, scaled by the extra coin rate).</summary>
            public const int FishingBox = 2;
        }
    }
}
