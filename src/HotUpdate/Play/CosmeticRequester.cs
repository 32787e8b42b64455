/*
 * Builds cosmetic module requests. Each method starts a send buffer for one command, appends its
 * int32 fields in a fixed order and sends it. Initialize asks for the full cosmetic info at once.
 */
using AOT;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class CosmeticRequester : BaseRequester<CosmeticRequester>
    {
        private readonly int ModId = (int) ModuleConst.Cosmetic;

        public override void Initialize()
        {
            OnGetInfo();
        }

        public void OnGetInfo()
        {
            InitSendBuf(ModId, (int) CosmeticCmdConst.GetInfo);
            DoSend();
        }

        //升级指定装饰
        public void OnUpdatePhoto(DecorationType type, int id)
        {
            // Upgrade and dress-up share one layout: the decoration type, then the id, both as
            // int32.
            ByteBuf buf = InitSendBuf(ModId, (int)CosmeticCmdConst.UpdateCosmetic);
            buf.WriteInt32((int)type);
            buf.WriteInt32(id);
            DoSend();
        }

        //使用指定装饰
        public void OnUsePhoto(DecorationType type, int id)
        {
            ByteBuf buf = InitSendBuf(ModId, (int)CosmeticCmdConst.DressUp);
            buf.WriteInt32((int)type);
            buf.WriteInt32(id);
            DoSend();
        }

        //合成物品
        public void OnCollectPhoto(DecorationType type, int count)
        {
            // Here the second int32 is a count, not a decoration id.
            ByteBuf buf = InitSendBuf(ModId, (int)CosmeticCmdConst.Collect);
            buf.WriteInt32((int)type);
            buf.WriteInt32(count);
            DoSend();
        }
    }
}
