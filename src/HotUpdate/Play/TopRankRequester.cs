/*
 * Sends the module 86 sub-id 0 request for rank-rush data, with no payload, once on initialize and
 * whenever OnExchangeGetData is called.
 */
namespace HotUpdate.Play
{
    using Socket;

    // <summary>
    // 冲榜-请求协议
    // </summary>

    public class TopRankRequester : BaseRequester<TopRankRequester>
    {
        readonly int ModId = 86;

        public override void Initialize()
        {
            OnExchangeGetData();
        }

        /// <summary>
        /// 请求冲榜数据
        /// </summary>
        public void OnExchangeGetData()
        {
            var buf = InitSendBuf(ModId, 0);
            DoSend();
        }
    }
}
