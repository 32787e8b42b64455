/*
 * Event payloads carrying step numbers; two of them include a TaskCompletionSource so a sender can
 * await a handler's result.
 */
using System.Threading.Tasks;

public class ChallengeShowPlayerEvent
{
    public int oldStep;
}
public class ChallengeShowPlayAniEvent
{
    public int oldStep;
    public int newStep;
    public TaskCompletionSource<bool> tcs = new();
}

public class ChallengeFailEvent
{
    public int oldStep;
    public TaskCompletionSource<bool> tcs = new();
}
