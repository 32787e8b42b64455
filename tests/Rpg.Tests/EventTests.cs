using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine.StandIn;
using Xunit;

namespace Rpg.Tests
{
    public class EventTests
    {
        /// <summary>
        /// EventModule's dispatch rules that the modules rely on: a listener watched twice runs once,
        /// executeCount 1 removes it after its first run, a listener removed or added while the event is
        /// being dispatched is skipped this time, a throwing listener does not stop the ones after it,
        /// Action&lt;object&gt; listeners get the argument and the callback runs after all listeners.
        /// A deferred trigger runs on the next frame's update; one it triggers waits for the frame after.
        /// </summary>
        [Fact]
        public void TriggerEventRunsEachListenerByItsRules()
        {
            var events = Singleton<EventModule>.Ins;
            var code = new EventCode("Test", "Dispatch");
            var calls = new List<string>();
            Action late = () => calls.Add("late");
            Action added = () => calls.Add("added");
            Action twice = () => calls.Add("twice");
            Action once = () => calls.Add("once");
            Action remover = () =>
            {
                calls.Add("remover");
                events.RemoveEvent(code, late);
                events.WatchEvent(code, added);
            };
            Action thrower = () => throw new InvalidOperationException("listener fault");
            Action<object> withArg = arg => calls.Add("arg:" + arg);

            events.WatchEvent(code, twice);
            events.WatchEvent(code, twice);
            events.WatchEvent(code, once, 1);
            events.WatchEvent(code, remover);
            events.WatchEvent(code, thrower);
            events.WatchEvent(code, withArg);
            events.WatchEvent(code, late);

            events.TriggerEvent(code, () => calls.Add("callback"), 7);
            Assert.Equal(new[] { "twice", "once", "remover", "arg:7", "callback" }, calls);

            calls.Clear();
            events.RemoveEvent(code, remover);
            events.TriggerEvent(code, null, 8);
            Assert.Equal(new[] { "twice", "arg:8", "added" }, calls);

            // Deferred: nothing until the next frame; a trigger made while it runs waits one more frame.
            var later = new EventCode("Test", "Deferred");
            var deferred = new List<object>();
            events.WatchEvent(later, arg =>
            {
                deferred.Add(arg);
                if ((int)arg == 1)
                {
                    events.TriggerEvent(later, null, 2, false);
                }
            });
            events.TriggerEvent(later, () => deferred.Add("done"), 1, false);
            Assert.Empty(deferred);
            EngineLoop.RunFrames(1);
            Assert.Equal(new object[] { 1, "done" }, deferred);
            EngineLoop.RunFrames(1);
            Assert.Equal(new object[] { 1, "done", 2 }, deferred);
        }
    }
}
