/*
 * Registers the box module's add, open-error, open-ok and unlock command ids in the inherited
 * handlers table, mapping each to its own handler method on this responder.
 */
using AOT;
using HotUpdate.UI;
using Proto;

namespace HotUpdate.Play
{
    public class ChestResponser : BaseResponser
    {
        public override int ModId => (int)ModuleConst.Box;

        protected override void OnInit()
        {
            handlers.Add((int)BoxCmdConst.Add, OnChestAdd);
            handlers.Add((int)BoxCmdConst.OpenErr, OnChestOpenErr);
            handlers.Add((int)BoxCmdConst.OpenOk, OnChestOpenOK);
            handlers.Add((int)BoxCmdConst.Unlock, OnChestUnlock);
        }

        private void OnChestAdd(ByteBuf buf)
        {
            
        }

        private void OnChestOpenErr(ByteBuf buf)
        {
            
        }

        private void OnChestOpenOK(ByteBuf buf)
        {
            
        }

        private void OnChestUnlock(ByteBuf buf)
        {
            
        }
    }
}
