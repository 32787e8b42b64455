/*
 * Sends ring dungeon requests on module 64: message 0 queries the state and message 1 enters the
 * dungeon. Neither message carries a payload.
 */
namespace HotUpdate.Play
{
    public class RingDungeonRequester : BaseRequester<RingDungeonRequester>
    {
        public readonly int ModId = 64;

        public void GetDungeonInfo()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        public void RequestEnter()
        {
            InitSendBuf(ModId, 1);
            DoSend();
        }
    }
}
