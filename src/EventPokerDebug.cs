/// <summary>
/// Holds a single integer score and nothing else.
/// </summary>
public class EventPokerDebug
{
    public int Score;
}
