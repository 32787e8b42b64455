/*
 * Builds and sends the advertisement module's client requests, and Initialize immediately asks the
 * server for all ad info.
 */
using HotUpdate.Play;
using HotUpdate.Socket;
using AOT;

namespace HotUpdate.Play {
    public class AdvertisementRequester : BaseRequester<AdvertisementRequester> {
        private readonly int ModId = AdvertisementCMD.MOD_ID;

        public override void Initialize() {
            OnAdvertisementInfoGet();
        }

        #region CS

        /// <summary>
        /// 获取广告信息
        /// </summary>
        public void OnAdvertisementInfoGet() {
            var buf = InitSendBuf(ModId, 0);
            DoSend(false);
        }

        /// <summary>
        /// 前端广告看完请求
        /// </summary>
        public void OnAdvertisementWatchOver(int id, int dungeonOp = -1, int layer = -1) {
            var buf = InitSendBuf(ModId, 1);
            buf.WriteInt32(id);

            // The optional fields are positional: layer is written only after a dungeonOp, so (7,
            // -1, 3) sends just the id and the server never sees the layer.
            if (dungeonOp != -1) {
                buf.WriteInt32(dungeonOp);
                if (layer != -1)
                    buf.WriteInt32(layer);
            }

            DoSend(false);
        }

        #endregion
    }
}
