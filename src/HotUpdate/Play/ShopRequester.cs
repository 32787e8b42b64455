/*
 * Builds shop requests for the server. Each method starts a buffer for the shop module with one
 * ShopOp code, writes any arguments, and sends it.
 */
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class ShopRequester : BaseRequester<ShopRequester>
    {
        readonly int ModId = (int)Mod.Shop;

        /// <summary>
        /// Requests the config first and the buy history second; ShopResponser handles both
        /// replies.
        /// </summary>
        public override void Initialize()
        {
            ShopConfigGet();
            ShopGetBuyHistory();
        }

        /// <summary>
        /// Writes four Int32 values in a fixed order: commodity id, count, cost type, then the
        /// chosen item id, which defaults to 0.
        /// </summary>
        public void ShopBuy(int id, int count, int costType, int itemId = 0)
        {
            var buf = InitSendBuf(ModId, (int)ShopOp.Buy); 
            buf.WriteInt32(id);
            buf.WriteInt32(count);
            buf.WriteInt32(costType);
            buf.WriteInt32(itemId);
            DoSend();
        }

        public void ShopGetBuyHistory()
        {
            var buf = InitSendBuf(ModId, (int)ShopOp.GetBuyHistory);
            DoSend();
        }

        public void ShopGetLoopIdx()
        {
            var buf = InitSendBuf(ModId, (int)ShopOp.GetLoopIdx);
            DoSend();
        }

        public void ShopConfigGet()
        {
            var buf = InitSendBuf(ModId, (int)ShopOp.ConfigGet);
            DoSend();
        }
    }
}
