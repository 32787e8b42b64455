/// <summary>
/// Pairs a fishing state change with an integer point value.
/// </summary>
public class FishingChangeStateEvent
{
    public FishingChangeState fishState;
    public int point;
}
