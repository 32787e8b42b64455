/*
 * Runs module initializations one at a time, in the order they were added. Each entry pairs a
 * system id with a callback. StartInitialize invokes only the first callback. When a
 * Module_Initialized event carries the head entry's id, that entry is removed and the next
 * callback runs. After the last entry, IsLoadFinished becomes true and ModuleInit_LoadFinished
 * fires. Initialize subscribes the handler, so it has to run before completion events arrive.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    internal class ModuleQueueData
    {
        public int systemId;
        public Action callback;
        public ModuleQueueData(int systemId, Action callback)
        {
            this.systemId = systemId;
            this.callback = callback;
        }
    }
    /// <summary>
    /// 以队列形式初始化模块
    /// </summary>
    public class ModuleInitManager : Singleton<ModuleInitManager>
    {
        List<ModuleQueueData> modules = new List<ModuleQueueData>();
        public bool IsLoadFinished { get; set; }
        public override void Initialize()
        {
            base.Initialize();
            IsLoadFinished = false;
            Singleton<EventModule>.Ins.WatchEvent(EventId.Module_Initialized, this.OnModuleInitialized);
        }
        public override void Clean()
        {
            base.Clean();
            // Clean empties the queue but leaves IsLoadFinished unchanged. Initialize is what
            // resets it to false.
            this.modules.Clear();
        }
        public void AddModues(int systemId, Action callback)
        {
            ModuleQueueData data = new ModuleQueueData(systemId, callback);
            this.modules.Add(data);
        }
        public void StartInitialize()
        {
            if (this.modules.Count > 0)
            {
                // With an empty queue, nothing runs and IsLoadFinished stays false.
                this.modules[0].callback?.Invoke();
            }
        }
        public void OnModuleInitialized(object data)
        {
            if (this.modules.Count <= 0)
            {
                return;
            }
            // The event payload is unboxed as int, so any other payload type throws
            // InvalidCastException. Ids other than the head's are ignored, so completions that
            // arrive out of order do not advance the queue.
            int systemid = (int)data;
            if (systemid == this.modules[0].systemId)
            {
                this.modules.RemoveAt(0);
                if (this.modules.Count > 0)
                {
                    this.modules[0].callback?.Invoke();
                }
                else
                {
                    this.IsLoadFinished = true;
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.ModuleInit_LoadFinished);
                }

            }
        }
    }
}
