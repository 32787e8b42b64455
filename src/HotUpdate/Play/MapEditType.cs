namespace HotUpdate.Play
{
    /// <summary>
    /// Kinds of the objects placed on a map, as the unit types UnitManager keys them by.
    /// </summary>
    public static class MapEditType
    {
        public const int Chest = UnitType.CHEST; //法阵宝箱
    }
}
