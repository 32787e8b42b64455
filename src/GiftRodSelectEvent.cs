/// <summary>
/// Carries the chosen rod ID from the rod selection popup to its listeners.
/// </summary>
public struct GiftRodSelectEvent
{
    public int RodID;

    public GiftRodSelectEvent(int id)
    {
        RodID = id;
    }
}
