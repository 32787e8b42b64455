using System;

/// <summary>
/// 黑箱状态机：只保存当前状态，切换时发出 StateChanged(旧状态, 新状态)，
/// 由 FSMHandler 把切换转成拥有者的 "{State}_Exit" / "{State}_Enter" 调用。
/// </summary>
public abstract class AFSM<TState> where TState : struct, Enum
{
    public TState State { get; private set; }

    public event Action<TState, TState> StateChanged;

    /// <summary>
    /// The new state is set before the handlers run, so an _Enter handler that switches again
    /// leaves the machine in the state it switched to.
    /// </summary>
    public void SetState(TState state)
    {
        var from = State;
        State = state;
        StateChanged?.Invoke(from, state);
    }
}
