/*
 * Builds and sends the 3v3 arena requests to the server. Each public method starts a buffer for
 * module 33 with its own sub-id, writes any int argument after it, then sends it. Initialize sends
 * the arena-info, season-time and rank requests at once.
 */
using Google.Protobuf;
using HotUpdate.Socket;
using UnityEngine;
using Debug = System.Diagnostics.Debug;

namespace HotUpdate.Play
{
    public class Arena3V3Requester : BaseRequester<Arena3V3Requester>
    {
        public override void Initialize()
        {
            base.Initialize();
            // Sends the three start-up requests as soon as the requester is initialized.
            GetData();
        }
        /// <summary>
        /// All requests in this class go to module 33. Each method picks a sub-id from 0 to 9.
        /// </summary>
        private readonly int ModId = 33;
        /// <summary>
        /// Asks for arena info (0), season time (5) and rank info (6), in that order. It is also
        /// called again on daily reset and season end.
        /// </summary>
        public void GetData()
        {
            ReqArenaInfo();
            ReqSeasonTime();
            ReqRankInfo();
        }

        public void ReqArenaInfo()
        {
            InitSendBuf(ModId, 0);
           
            DoSend();
        }
        public void ReqGetFightReward(int id)
        {
            // The buffer returned by InitSendBuf must be written before DoSend. The award id
            // follows the header as one 32-bit int.
            var buf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buf, id);

            DoSend();
        }
        public void ReqGetSectionReward(int id)
        {
            var buf = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteInt32(buf, id);

            DoSend();
        }

        public void ReqMatch()
        {
            InitSendBuf(ModId, 3);
         
            DoSend();
        }
        public void ReqCancelMatch()
        {
            InitSendBuf(ModId, 4);
         
            DoSend();
        }
        public void ReqSeasonTime()
        {
            InitSendBuf(ModId, 5);
         
            DoSend();
        }
        public void ReqRankInfo()
        {
            InitSendBuf(ModId, 6);
         
            DoSend();
        }
        public void ReqLastRankInfo()
        {
            InitSendBuf(ModId, 7);
         
            DoSend();
        }

        //请求
        public void ReqVsInfoGet()
        {
            InitSendBuf(ModId, 8);
         
            DoSend();
        }

        public void ReqListToFight()
        {
            InitSendBuf(ModId, 9);
         
            DoSend();
        }
        
    }
}
