namespace game
{
    /// <summary>
    /// How the reward popup shows a ShowData: the item layouts (one item or many, restored or new),
    /// fish boxes, new rods, card holders, albums, unlocks and upgrades; Open asks the stage to show
    /// the next queued reward and Destroy to close the popup. Open is the zero value: ShowData is a
    /// struct, so the callers' new ShowData() holds it.
    /// </summary>
    public enum RewardType
    {
        Open,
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
        Destroy,
    }
}
