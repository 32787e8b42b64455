/// <summary>
/// Published when the fishing box score changes; the box progress bar redraws on it.
/// </summary>
public class ChangeBoxScoreEvent
{
}
