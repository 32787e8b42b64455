namespace game
{
    /// <summary>
    /// A shelf cell of the potion game while a bottle is dragged over it or placed: empty, taken,
    /// a fitting place, a wrong one, off the shelf, or not a cell at all.
    /// </summary>
    public enum EventPotionGridState
    {
        GridState_Invalid,
        GridState_Empty,
        GridState_Occupied,
        GridState_Ok,
        GridState_Wrong,
        GridState_Over,
    }

    /// <summary>What a potion list entry holds: nothing, a wall, an item, or an item with its operation.</summary>
    public enum EventPotionDataType
    {
        Data_None,
        Data_Wall,
        Data_Item,
        Data_ItemAndOperation,
    }

    /// <summary>How a shelf shows: as usual, or filled (solved).</summary>
    public enum EventPotionShelfType
    {
        Shelf_Default,
        Shelf_Success,
    }
}
