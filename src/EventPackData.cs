using cfg;

/// <summary>
/// The "choose one of three" event pack: which event round runs and how many of its packs the
/// player has bought. Saved under the "EventPackData" user data key.
/// </summary>
public class EventPackData : BaseEventPackData
{
    public const string EventPackDataKey = "EventPackData";

    public EventPackData() : base(EventPackDataKey)
    {
    }

    /// <summary>
    /// A pack event of this kind has begun: another event id starts a new round (no purchases).
    /// True when a new round has started.
    /// </summary>
    public bool UpdateEventData(FishingEvent e) => UpdateData(e);

    public void AddPurchaceCount() => AddPurchase();
}
