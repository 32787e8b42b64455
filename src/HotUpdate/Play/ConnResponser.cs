/*
 * Registers the connection module's Conn command under OnTick, which reads nothing from the
 * buffer.
 */
using AOT;
using Proto;

namespace HotUpdate.Play
{
    public class ConnResponser : BaseResponser
    {
        public override int ModId => (int) ModuleConst.Conn;

        protected override void OnInit()
        {
            handlers.Add((int) PlayerConnCmdConst.Conn, OnTick);
        }

        private void OnTick(ByteBuf buf)
        {

        }
    }
}
