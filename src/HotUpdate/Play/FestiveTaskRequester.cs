/*
 * Builds and sends the festive-task module's requests. Each method starts a buffer with the module
 * id and a request code, appends int fields in a fixed order and sends it. Initialize and
 * GetTaskData both run base setup and then ask for the full task info.
 */
using System.Collections.Generic;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class FestiveTaskRequester : BaseRequester<FestiveTaskRequester>
    {
        readonly int ModId = (int)ModuleId.Festey;
        public override void Initialize()
        {
            base.Initialize();

            GetInfo();

        }

        public  void GetTaskData()
        {
            base.Initialize();
            GetInfo();
        }

        public void GetInfo()
        {
            var buf = InitSendBuf(ModId, (int)FestiveTaskRequestCode.Getinfo);
            DoSend(false);
        }

        public void GetTaskPrize(int timeid, int id) 
        {
            var buf = InitSendBuf(ModId, (int)FestiveTaskRequestCode.GetTaskPrize);
            buf.WriteInt32(timeid);
            buf.WriteInt32(id);
            DoSend(false);
        }

        /// <summary>
        /// A null or empty list sends nothing. Otherwise every id follows the time id back to back
        /// with no count in front, so the receiver reads ids until the packet ends.
        /// </summary>
        public void GetTaskPrize(int timeid, List<int> ids) 
        {
            if (ids == null || ids.Count == 0)
            {
                return;
            }
            var buf = InitSendBuf(ModId, (int)FestiveTaskRequestCode.GetTaskPrize);
            buf.WriteInt32(timeid);
            for (int i = 0; i < ids.Count; i++)
            {
                buf.WriteInt32(ids[i]);
            }
            DoSend(false);
        }

        public void GetScorePrize(int timeid, int day) 
        {
            var buf = InitSendBuf(ModId, (int)FestiveTaskRequestCode.GetScorePrize);
            buf.WriteInt32(timeid);
            // Days go out one-based, so index 0 is sent as 1. The responser subtracts one again
            // when the reply arrives.
            buf.WriteInt32(day + 1);
            DoSend(false);
        }

    }
}
