using GameCore;

/// <summary>
/// The turntable has paid out a grand prize (a drop of type 1): the turntable reward popup shows
/// itemData.
/// </summary>
public class ShowTurntableData
{
    public ItemData itemData;

    public ShowTurntableData(ItemData itemData)
    {
        this.itemData = itemData;
    }
}
