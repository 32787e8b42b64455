/*
 * Handles replies on module 103: sub-id 0 is decoded as EntranceIconsProto and stored on
 * EntranceData, then ENTRANCE_SUITMAIN fires, and then EntranceModule.OnInitialize runs.
 */
using AOT;
using HotUpdate.Event;
using Proto;

namespace HotUpdate.Play
{
    public class EntranceIconResponser : BaseResponser
    {
        public override int ModId
        {
            get { return 103; }
        }

        protected override void OnInit()
        {
            handlers.Add(0,OnEntranceIconGet);
        }

        private void OnEntranceIconGet(ByteBuf buf)
        {
            // Stored before the event fires, so red-dot nodes that refresh on ENTRANCE_SUITMAIN
            // see the new icon data.
            ManagedSingleton<EntranceData>.Ins.iconsProto= buf.DeSerialize<EntranceIconsProto>();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.ENTRANCE_SUITMAIN);
            ManagedSingleton<EntranceModule>.Ins.OnInitialize();
        }
    }
}
