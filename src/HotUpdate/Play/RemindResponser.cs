/*
 * Handles the tip module's replies. Only message 1, the confirmation of a tip-type setting, is
 * registered, and its handler reads nothing from the buffer.
 */
using HotUpdate.Socket;

#region s2c

namespace HotUpdate.Play
{
    public class RemindResponser : BaseResponser
    {
        public override int ModId => (int)ModuleID.Tip;

        protected override void OnInit()
        {
            handlers.Add(1, OnRemindSetOk); 
        }

        private void OnRemindSetOk(ByteBuf buf) {
            
        }
    }

}

#endregion
