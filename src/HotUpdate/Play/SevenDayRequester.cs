/*
 * Sends the seven-day activity requests on module 29. Command 0 asks for the activity info,
 * command 1 claims one or more task prizes by task id, and command 2 claims a score prize by day.
 * Each method gets a buffer from InitSendBuf, appends 32-bit integers and then calls DoSend.
 */
using System.Collections.Generic;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SevenDayRequester : BaseRequester<SevenDayRequester>
    {
        readonly int ModId = 29;
        public override void Initialize()
        {
            base.Initialize();
            // Info is requested as soon as the requester initializes.
            GetInfo();
        }
       
        public void GetTaskData() 
        {
            // Runs the base initialization again before requesting info; SevenDayData calls this
            // on daily reset.
            base.Initialize();
            GetInfo();
        }
        public void GetInfo()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        public void GetTaskPrize(int id)
        {
            var buffer = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buffer, id);
            DoSend();
        }
        public void GetTaskPrize(List<int> ids)
        {
            // A null or empty list sends nothing. Otherwise all ids go into one command 1 message,
            // written one after another in list order.
            if (ids == null || ids.Count == 0)
                return;
            var buffer = InitSendBuf(ModId, 1);
            for(int i = 0; i < ids.Count; i++)
            {
                SocketByteUtil.WriteInt32(buffer, ids[i]);
            }
            DoSend();
        }

        public void GetScorePrize(int day)
        {
            var buffer = InitSendBuf(ModId, 2);
            // Days are zero-based on the client and sent one-based, so day 0 goes out as 1.
            SocketByteUtil.WriteInt32(buffer, day+1);
            DoSend();
        }
    }
}
