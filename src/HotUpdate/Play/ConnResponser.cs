using AOT;
using Proto;

namespace HotUpdate.Play
{
    public class ConnResponser : BaseResponser
    {
        public override int ModId => ConnCMD.MOD_ID;

        protected override void OnInit()
        {
            // Registered for the Conn reply; the handler reads nothing.
            handlers.Add(ConnCMD.S2C_TICK, OnTick);
        }

        private void OnTick(ByteBuf buf)
        {

        }
    }
}
