using AOT;
using HotUpdate.UI;
using Proto;

namespace HotUpdate.Play
{
    public class ChestResponser : BaseResponser
    {
        public override int ModId => ChestCMD.MOD_ID;

        protected override void OnInit()
        {
            // All four chest commands are registered but currently do nothing with the payload.
            handlers.Add(ChestCMD.S2C_CHEST_ADD, OnChestAdd);
            handlers.Add(ChestCMD.S2C_CHEST_OPEN_ERR, OnChestOpenErr);
            handlers.Add(ChestCMD.S2C_CHEST_OPEN_OK, OnChestOpenOK);
            handlers.Add(ChestCMD.S2C_CHEST_UNLOCK, OnChestUnlock);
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
