namespace HotUpdate.Play
{
    /// <summary>
    /// Which panel an item cell is shown in; card cells show their "can equip" marker only in
    /// the card panel.
    /// </summary>
    public enum BagPanelIndex
    {
        CardPanel = 1,
    }
}
