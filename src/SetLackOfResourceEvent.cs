/*
 * Event carrying a type and a count, each with its own TaskCompletionSource for returning a bool
 * result.
 */
using System.Threading.Tasks;

public class SetLackOfResourceEvent
{
    public int type;
    public int count;

    public TaskCompletionSource<bool> completionSource = new TaskCompletionSource<bool>();
    public SetLackOfResourceEvent(int type, int count)
    {
        this.type = type;
        this.count = count;
    }
}
