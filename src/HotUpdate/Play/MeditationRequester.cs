/*
 * Builds and sends the meditation messages on module 75: each method starts a buffer with
 * InitSendBuf and a sub-id from 0 to 6, writes its payload, then calls DoSend.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class MeditationRequester:BaseRequester<MeditationRequester>
    {
        private readonly int ModId = 75;
        /// <summary>
        /// Initialize only requests the meditation info, sub-id 0.
        /// </summary>
        public override void Initialize()
        {
            MeditationInfoGet();
        }


        public void MeditationInfoGet()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }
        
        public void StartGame()
        {
            InitSendBuf(ModId, 1);
            DoSend();
        }
        
        public void PauseGame(bool pause)
        {
            SocketByteUtil.WriteBool(InitSendBuf(ModId, 2), pause);
            DoSend();
        }
        
        public void OnMeditationShootLayout(string layout)
        {
            SocketByteUtil.WriteString(InitSendBuf(ModId, 3), layout);
            DoSend();
        }
        
        public void OnShootSubItem(int itemId)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, 4), itemId);
            DoSend();
        }
        
        public void OnMeditationShoot(int score, int baseScore, int count, int combo, int randomCode)
        { 
            // Five int32 values are written in this fixed order, which the receiving side has to
            // read in the same order.
            var buf = InitSendBuf(ModId, 5); 
            SocketByteUtil.WriteInt32(buf, score);
            SocketByteUtil.WriteInt32(buf, baseScore);
            SocketByteUtil.WriteInt32(buf, count);
            SocketByteUtil.WriteInt32(buf, combo);
            SocketByteUtil.WriteInt32(buf, randomCode);
            DoSend();
        }
        
        public void EndGame()
        {
            InitSendBuf(ModId, 6);
            DoSend();
        }
    }
}
