/*
 * Holds one event's code, completion callback and payload; Init sets all three and returns the
 * same instance so creation and setup chain.
 */
using System;

namespace HotUpdate.Event
{
    public class EventTask
    {
        public EventCode EventCode { get; private set; }
        public Action OnCompelted { get; private set; }
        public object EventData { get; private set; }

        public EventTask Init(EventCode eventCode, Action action, object data)
        {
            EventCode = eventCode;
            OnCompelted = action;
            EventData = data;
            return this;
        }
        /// <summary>
        /// Nulls every field so a pooled instance keeps no callback or payload alive between uses.
        /// </summary>
        public void Reset()
        {
            EventCode = null;
            OnCompelted = null;
            EventData = null;
        }
    }
}
