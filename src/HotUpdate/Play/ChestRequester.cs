/*
 * Sends the box module's open command with the box id written as one int32.
 */
using AOT;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class ChestRequester : BaseRequester<ChestRequester>
    {
        private readonly int ModId = (int)ModuleConst.Box;

        public void Open(int id)
        {
            InitSendBuf(ModId, (int)BoxCmdConst.OpenBox).WriteInt32(id);
            DoSend();
        }
    }
}
