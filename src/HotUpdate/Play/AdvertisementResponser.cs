/*
 * Dispatches advertisement server replies by sub-command: 0 carries the full ad state, 1 an error
 * code and 2 one finished watch. Replies update AdvertData before the matching event fires, so
 * listeners read fresh counts.
 */
using Proto;
using HotUpdate.Event;
using HotUpdate.Socket;
using AOT;

namespace HotUpdate.Play {
    public class AdvertisementResponser : BaseResponser {
        public override int ModId => AdvertisementCMD.MOD_ID;

        protected override void OnInit() {
            handlers.Add(0, OnAdvertisementInfoGetOk);
            handlers.Add(1, OnAdvertisementWatchOverErr);
            handlers.Add(2, OnAdvertisementWatchOverOk);
        }

        #region SC

        /// <summary>
        /// 获取广告信息-摘要:id-广告id,useCount-已使用
        /// </summary>
        private void OnAdvertisementInfoGetOk(ByteBuf buf) {
            AdvertisementProto proto = MessageUtils.DeSerialize<AdvertisementProto>(buf);
            ManagedSingleton<AdvertData>.Ins.SetAdvertProto(proto);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Advertisement_InfoGetOk);
            // AdvertModule is initialized only after the data is applied, so it starts from the
            // server's counts.
            ManagedSingleton<AdvertModule>.Ins.OnInitialize();
        }

        /// <summary>
        /// 广告请求错误-摘要:1-id非法,2-今日次数已用完,3-cd中
        /// </summary>
        private void OnAdvertisementWatchOverErr(ByteBuf buf) {
            // Codes without their own case still show a tip, with the generic unknown-error text
            // and the raw code.
            var err = buf.ReadInt32();
            switch (err) {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("今日次数已用完", err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("cd中", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("看完广告失败未知错误ID", err);
                    break;
            }
        }

        /// <summary>
        /// 广告请求成功
        /// </summary>
        private void OnAdvertisementWatchOverOk(ByteBuf buf) {
            // Field order is id, useCount, then a 64-bit time. AdvertData adds the row's cooldown
            // to that time to get the next-available time, and the id travels as the event
            // argument.
            var id = buf.ReadInt32();
            int useCount = buf.ReadInt32();
            long time = buf.ReadInt64();

            ManagedSingleton<AdvertData>.Ins.SetAdvertUsCount(id, useCount, time);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Advertisement_WatchOverOk, null, id);
        }

        #endregion
    }
}
