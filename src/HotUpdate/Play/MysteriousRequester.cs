/*
 * Sends mysterious shop requests under module id 76, the id MysteriousShopResponser answers on.
 * Each method starts a buffer with a sub-id (0 config, 1 shop state, 2 refresh, 3 buy), writes its
 * int32 arguments in order and sends it.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play {
    public class MysteriousRequester : BaseRequester<MysteriousRequester> {
        private readonly int ModId = 76;

        public override void Initialize() {
            OnMysteriousShopGet();
            OnMysteriousShopCfgGet();
        }

        public void OnMysteriousShopCfgGet() {
            var buf = InitSendBuf(ModId, 0);
            DoSend();
        }

        public void OnMysteriousShopGet() {
            var buf = InitSendBuf(ModId, 1);
            DoSend();
        }

        public void OnMysteriousShopRefresh(int shopType) {
            var buf = InitSendBuf(ModId, 2);
            buf.WriteInt32(shopType);
            DoSend();
        }

        public void OnMysteriousShopBuy(int shopType, int id, int count) {
            var buf = InitSendBuf(ModId, 3);
            buf.WriteInt32(shopType);
            buf.WriteInt32(id);
            buf.WriteInt32(count);
            DoSend();
        }
    }
}
