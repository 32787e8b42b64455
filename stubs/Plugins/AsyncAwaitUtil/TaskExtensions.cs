// Stand-in for AsyncAwaitUtil: TaskExtensions.AsIEnumerator, a Task as a coroutine step that a coroutine can yield to wait for it.
using System.Collections;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

public static class TaskExtensions
{
    /// <summary>Yields each frame until the task ends; a faulted task's exception comes out of the coroutine.</summary>
    public static IEnumerator AsIEnumerator(this Task task)
    {
        while (!task.IsCompleted)
            yield return null;
        if (task.IsFaulted)
            ExceptionDispatchInfo.Capture(task.Exception.InnerException ?? task.Exception).Throw();
    }
}
