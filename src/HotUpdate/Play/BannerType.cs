namespace HotUpdate.Play
{
    /// <summary>
    /// Second part of a red-dot id for a window's banner buttons.
    /// </summary>
    public enum BannerType
    {
        /// <summary> 竞技场挑战 (ArenaData's node 3-0) </summary>
        Arena = 0,
        /// <summary> 竞技场商店 (ShopType.Arena) </summary>
        Store = 9,
    }
}
