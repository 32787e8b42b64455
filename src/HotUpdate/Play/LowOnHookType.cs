namespace HotUpdate.Play
{
    /// <summary>
    /// Values start at 1, so 0 is not a valid type. Several pairs of members share the same Chinese
    /// comment even though their values differ.
    /// </summary>
    public enum LowOnHookType
    {
        Moster = 1, //野外挂机
        Exp = 2, //野外挂机
        Gold = 3, //银币挂机
        Silvercoin = 4, //银币挂机
        Beast_Gold = 5, //神兽-挂机
        Beast_Wood = 6, //神兽-挂机
        Beast_Water = 7, //神兽-挂机
        Beast_Fire = 8, //神兽-挂机
        Beast_Soil = 9, //神兽-挂机
        Intensify_Gold = 10, //强化石挂机
    }
}
