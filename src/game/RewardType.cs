namespace game
{
    /// <summary>
    /// How the reward popup shows a ShowData: the item layouts (one item or many, restored or new),
    /// fish boxes, new rods, card holders, albums, unlocks and upgrades; Open asks the stage to show
    /// the next queued reward and Destroy to close the popup.
    /// </summary>
    public enum RewardType
    {
        Normal,
        NormalOne,
        NormalRestore,
        NormalOneRestore,
        FishBox,
        FishBoxOpen,
        NewRod,
        CardHolder,
        CollectionAlbum,
        FeaturesUnlock,
        BenefitUpgrade,
        FishCardUpgrade,
        Open,
        Destroy,
    }
}
