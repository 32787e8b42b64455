namespace GameCore
{
    /// <summary>
    /// The Type column of the item table by category. Type 3 holds the rods and their fragments;
    /// its sub-type 4 is a random fragment that PlayerItemData grants nothing for, so drops
    /// replace it by an item of its redirect drop.
    /// </summary>
    public enum CategoryType
    {
        ItemFragment = 3,
    }
}
