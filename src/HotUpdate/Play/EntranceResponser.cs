/*
 * Handles module 74 replies. Sub-id 0 carries EntrancesProto, which is stored on EntranceData
 * before Entrance_Get_All fires; red dots are then registered and the Entrance system is announced
 * for showing.
 */
using AOT;
using HotUpdate.Event;
using Proto;

namespace HotUpdate.Play
{
    public class EntranceResponser : BaseResponser
    {
        public override int ModId
        {
            get { return 74; }
        }

        protected override void OnInit()
        {
            handlers.Add(0,OnEntranceDataGetAll);
        }
        
        protected override void OnInitPriority()
        {
        }

        private void OnEntranceDataGetAll(ByteBuf buf)
        {
            // Stored first so that Entrance_Get_All listeners, such as EntranceWindow.Refresh,
            // read the new data.
            ManagedSingleton<EntranceData>.Ins.SetEntranceData(buf.DeSerialize<EntrancesProto>());
            //入口事件
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Entrance_Get_All);
            ManagedSingleton<EntranceData>.Ins.ActivityRegisterHD();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.System_Function_Entrance_Show, null, (int)SystemId.Entrance);//跳转准备开启Entrance系统
           
        }
    }
}
