// Stand-in for Unity: AsyncOperation, an engine job that completes on the frame loop (scene and bundle loads).
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> completedHandlers;
        private bool allowActivation = true;

        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public int priority { get; set; }

        /// <summary>While false a scene load waits at progress 0.9, as in Unity.</summary>
        public bool allowSceneActivation
        {
            get => allowActivation;
            set => allowActivation = value;
        }

        /// <summary>Raised when the operation is done; a handler added after that runs at once, as in Unity.</summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                    StandIn.EngineLoop.Guard(() => value?.Invoke(this));
                else
                    completedHandlers += value;
            }
            remove => completedHandlers -= value;
        }

        internal void Complete()
        {
            if (isDone)
                return;
            progress = 1f;
            isDone = true;
            var handlers = completedHandlers;
            completedHandlers = null;
            if (handlers != null)
                foreach (Action<AsyncOperation> h in handlers.GetInvocationList())
                    StandIn.EngineLoop.Guard(() => h(this));
        }
    }
}
