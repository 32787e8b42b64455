/*
 * Handles the RTM client's connection callbacks (session closed, relogin starting, kickout from
 * the client or a room) by logging them to the Unity console.
 */
using com.fpnn.rtm;
using Cysharp.Threading.Tasks;
using game;
using UnityEngine;

namespace game
{
    public class ChatQuestProcessor : RTMQuestProcessor
    {
        public override void SessionClosed(int ClosedByErrorCode)
        {
            Debug.Log("SessionClosed errorCode = " + ClosedByErrorCode);
        }

        public override bool ReloginWillStart(int lastErrorCode, int retriedCount)
        {
            Debug.Log("ReloginWillStart lastErrorCode = " + lastErrorCode + ", retriedCount = " + retriedCount);
            // Returning true lets every relogin attempt go ahead.
            return true;
        }

        public override void Kickout()
        {
            Debug.Log("Kickout");
        }

        public override void KickoutRoom(long roomId)
        {
            Debug.Log("KickoutRoom roomId = " + roomId);
        }
    }
}
