/*
 * Hands out one shared IUnitState instance per state type, created on first request and cached by
 * type name. Every state machine asking for a type gets the same object.
 */
using HotUpdate;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class StateFacotry : AOT.Singleton<StateFacotry>
    {
        private readonly Dictionary<string, IUnitState> cache = new Dictionary<string, IUnitState>();

        public IUnitState GetState<T>()
            where T : IUnitState, new()
        {
            // The cache key is the type name rather than the Type object, so two types that
            // TypeUtil names alike would share one entry.
            var name = TypeUtil.GetTypeName(typeof(T));
            if (!cache.TryGetValue(name, out var state))
            {
                state = new T();
                cache.Add(name, state);
            }
            return state;
        }
    }
}
