namespace HotUpdate.Play
{
    /// <summary>
    /// First part of a red-dot id for a window's banner buttons: the system that owns the node.
    /// </summary>
    public enum BannerCategory
    {
        /// <summary> 竞技场 (SystemId.ARENA), whose node ArenaData adds </summary>
        Arena = 3,
        /// <summary> 商店节点 (99), under which the shop cells register </summary>
        NODESHOP = 99,
    }
}
