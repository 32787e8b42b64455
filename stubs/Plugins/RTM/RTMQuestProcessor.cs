// Stand-in for the RTM real-time messaging SDK (com.fpnn.rtm): the base of the handler a chat client gives the SDK for server pushes. No RTM server is reachable here, so none arrives.
namespace com.fpnn.rtm
{
    public class RTMQuestProcessor
    {
        public virtual void SessionClosed(int ClosedByErrorCode)
        {
        }

        public virtual bool ReloginWillStart(int lastErrorCode, int retriedCount)
        {
            return true;
        }

        public virtual void Kickout()
        {
        }

        public virtual void KickoutRoom(long roomId)
        {
        }
    }
}
