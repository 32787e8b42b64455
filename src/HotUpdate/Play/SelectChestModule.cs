/*
 * Starts the select-chest feature: Initialize initializes SelectChestData, subscribes to the
 * bag-inited and bag-item-change events, then calls OnInitialize. Clean removes both
 * subscriptions.
 */
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class SelectChestModule : ManagedSingleton<SelectChestModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            InitSystem();
        }

        public override void Clean()
        {
            base.Clean();
            // Uses the same method groups that InitSystem watched, so each subscription is
            // matched.
            EventModule.Ins.RemoveEvent(EventId.View_BagInited, OnBagInited);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        private void InitSystem()
        {
            ManagedSingleton<SelectChestData>.Ins.Initialize();
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            EventModule.Ins.WatchEvent(EventId.View_BagInited, OnBagInited);
            OnInitialize();
        }

        private void OnBagInited()
        {
        }

        private void OnBagItemChange(object data)
        {
        }
    }
}
