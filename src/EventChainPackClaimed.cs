/// <summary>
/// A chain pack slot's reward has been claimed (its reward panel has closed); the chain pack panels
/// move their slots on from SlotIdx.
/// </summary>
public class EventChainPackClaimed
{
    public readonly int SlotIdx;

    public EventChainPackClaimed(int slotIdx)
    {
        SlotIdx = slotIdx;
    }
}
