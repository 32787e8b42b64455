/*
 * Pick sends the member-pick command with a drop id, and SilverPick sends the silver-pick command
 * with an amount. Each writes one int32.
 */
using AOT;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class DropRequester : BaseRequester<DropRequester>
    {
        private readonly int ModId = (int)ModuleConst.Drap;

        public void Pick(int id)
        {
            InitSendBuf(ModId, (int)DropCmdConst.MemberPick).WriteInt32(id);
            DoSend();
        }

        public void SilverPick(int silver)
        {
            InitSendBuf(ModId, (int)DropCmdConst.SilverPick).WriteInt32(silver);
            DoSend();
        }
    }
}
