/// <summary>
/// Event payload holding the timeline step that ChallengeMatchScene plays up to.
/// </summary>
public class ChallengeMatchPlayEvent
{
    public int step;
}
