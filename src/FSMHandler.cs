/*
 * Binds an owner's state methods to a state machine by reflection. For each enum value, the
 * constructor looks up parameterless instance methods on the owner's type, public or not, named
 * like "Idle_Enter" and "Idle_Exit", then subscribes to StateChanged. Each change then calls the
 * old state's Exit before the new state's Enter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// 黑箱状态机的处理器：状态机切换状态时，调用拥有者上按状态命名的私有方法
/// （先旧状态的 "{State}_Exit"，再新状态的 "{State}_Enter"），没有该方法的状态跳过。
/// </summary>
public class FSMHandler<TFSM, TState> where TFSM : AFSM<TState> where TState : struct, Enum
{
    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    readonly object _owner;
    readonly Dictionary<TState, MethodInfo> _enter = new Dictionary<TState, MethodInfo>();
    readonly Dictionary<TState, MethodInfo> _exit = new Dictionary<TState, MethodInfo>();

    public TFSM FSM { get; }

    public FSMHandler(object owner, TFSM fsm)
    {
        _owner = owner;
        FSM = fsm;
        var type = owner.GetType();
        foreach (TState state in Enum.GetValues(typeof(TState)))
        {
            var enter = type.GetMethod(state + "_Enter", Flags, null, Type.EmptyTypes, null);
            if (enter != null) _enter[state] = enter;
            var exit = type.GetMethod(state + "_Exit", Flags, null, Type.EmptyTypes, null);
            if (exit != null) _exit[state] = exit;
        }
        fsm.StateChanged += OnStateChanged;
    }

    void OnStateChanged(TState from, TState to)
    {
        // Exceptions thrown by the invoked methods arrive wrapped in TargetInvocationException.
        if (_exit.TryGetValue(from, out var exit)) exit.Invoke(_owner, null);
        if (_enter.TryGetValue(to, out var enter)) enter.Invoke(_owner, null);
    }
}
