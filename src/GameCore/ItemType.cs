namespace GameCore
{
    /// <summary>
    /// The Type column of the item table (what PlayerItemData does with an item): currencies,
    /// rods, item changes, fish card packs, fish buffs and the account perks.
    /// </summary>
    public static class ItemType
    {
        public const int Coin = 1;
        public const int Rod = 3;
        public const int Equip = Rod;
        /// <summary>The rod items by the name the PvP store uses (rod skins and gloves are among them).</summary>
        public const int ITEM = Rod;
        public const int ChangeItem = 4;
        public const int Card = 5;
        /// <summary>Card packs by their older name (their sub-types are VirtualType).</summary>
        public const int Virtual = Card;
        public const int FishBuff = 11;
        public const int FishingBuff = FishBuff;
        public const int Benefit = 12;
        public const int PlayerGradeBenefit = Benefit;
        /// <summary>Sub-type of a rod fragment (CategoryType.ItemFragment) that stands for a random fragment of its redirect drop.</summary>
        public const int Random = 4;
    }

    /// <summary>Sub-types of the card items (ItemType.Card) and of the rod items (ItemType.Rod).</summary>
    public static class ItemSubType
    {
        /// <summary>A map's fish card pack: its RedirectID is a TbFishCardDrop row (other card packs are general cards).</summary>
        public const int Fish = 1;
        /// <summary>A rod skin: its RedirectID is the skin (PlayerItemData unlocks it).</summary>
        public const int RODSKIN = 3;
        /// <summary>A glove: its RedirectID is the glove (PlayerItemData unlocks it).</summary>
        public const int GLOVE = 11;
    }

    /// <summary>Sub-types of the card packs (ItemType.Card / ItemType.Virtual).</summary>
    public enum VirtualType
    {
        FishCard = 1,
        GeneralCard = 2,
    }

    /// <summary>Sub-types of the rod items (ItemType.Rod / ItemType.Equip): a rod, or a rod skin (painted rod).</summary>
    public enum EquipType
    {
        FishingRod = 1,
        PaintRod = 3,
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
