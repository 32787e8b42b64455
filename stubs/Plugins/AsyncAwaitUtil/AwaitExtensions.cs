// Stand-in for AsyncAwaitUtil: the GetAwaiter extensions that let await wait on a yield instruction or an IEnumerator, run as a coroutine on the engine's frame loop.
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;

public static class AwaitExtensions
{
    public static CoroutineAwaiter GetAwaiter(this WaitForSeconds instruction) => new CoroutineAwaiter(YieldOnce(instruction));

    /// <summary>Runs the routine as a coroutine; the await gives the last value it yielded.</summary>
    public static CoroutineResultAwaiter GetAwaiter(this IEnumerator routine) => new CoroutineResultAwaiter(routine);

    private static IEnumerator YieldOnce(object instruction)
    {
        yield return instruction;
    }
}

/// <summary>
/// Awaits a routine: on OnCompleted it starts the routine on the hidden runner, and when the
/// routine ends the continuation is posted to the frame loop's SynchronizationContext.
/// </summary>
public class CoroutineAwaiter : INotifyCompletion
{
    private readonly IEnumerator routine;
    private Action continuation;
    private ExceptionDispatchInfo error;
    internal object last;

    internal CoroutineAwaiter(IEnumerator routine)
    {
        this.routine = routine;
    }

    public bool IsCompleted { get; private set; }

    public void OnCompleted(Action continuation)
    {
        this.continuation = continuation;
        // Coroutines run on the loop's thread; an await from elsewhere starts its routine there.
        if (SynchronizationContext.Current == EngineLoop.Context)
            AwaitRunner.Run(Drive());
        else
            EngineLoop.Context.Post(_ => AwaitRunner.Run(Drive()), null);
    }

    public void GetResult()
    {
        error?.Throw();
    }

    // Steps the routine itself so that its yielded values are seen; the scheduler waits on each.
    private IEnumerator Drive()
    {
        while (true)
        {
            bool moved;
            try
            {
                moved = routine.MoveNext();
            }
            catch (Exception e)
            {
                error = ExceptionDispatchInfo.Capture(e);
                break;
            }
            if (!moved)
                break;
            last = routine.Current;
            yield return last;
        }
        IsCompleted = true;
        var c = continuation;
        EngineLoop.Context.Post(_ => c(), null);
    }
}

public sealed class CoroutineResultAwaiter : CoroutineAwaiter
{
    internal CoroutineResultAwaiter(IEnumerator routine) : base(routine)
    {
    }

    /// <summary>The last value the routine yielded (null if it yielded none).</summary>
    public new object GetResult()
    {
        base.GetResult();
        return last;
    }
}

/// <summary>The hidden object whose MonoBehaviour runs the awaited routines as coroutines.</summary>
internal sealed class AwaitRunner : MonoBehaviour
{
    private static AwaitRunner instance;

    internal static void Run(IEnumerator routine)
    {
        if (instance == null)
        {
            var go = new GameObject("AsyncAwaitUtil");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<AwaitRunner>();
        }
        instance.StartCoroutine(routine);
    }
}
