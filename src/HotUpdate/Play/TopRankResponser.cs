/*
 * Parses the module 86 reply into TopRank records and hands them to TopRankData, replacing what it
 * held. The payload is a sequence of records read until the buffer is empty. Each record is a
 * serialized message with id and counts, then two 64-bit times, a 32-bit range, and a counted list
 * of infos. Each info has four ints, a counted list of brackets and a counted list of strings.
 * Once all records are stored, TopRankModule is reinitialized and TopRank_Get_Data fires.
 */
namespace HotUpdate.Play
{
    using System.Linq;
    using Socket;
    using HotUpdate.Event;
    using Proto;

    // <summary>
    // 冲榜服务端数据解析
    // </summary>

    public class TopRankResponser : BaseResponser
    {
        public override int ModId => 86;
        private TopRankData topRankData;

        protected override void OnInit()
        {
            handlers.Add(0, OnRankGetOk);
            // Cached here and fetched again in the handler.
            topRankData = ManagedSingleton<TopRankData>.Ins;

        }

        private void OnRankGetOk(ByteBuf buf)
        {
            topRankData = ManagedSingleton<TopRankData>.Ins;
            // Cleared first so each reply replaces the earlier list.
            topRankData.Clear();


            // Records repeat until no readable bytes remain.
            while (buf.ReadableCount > 0)
            {
                TopRank topRank = new TopRank();

                RushRankProto rushRankProto = MessageUtils.DeSerialize<RushRankProto>(buf);
                topRank.id = rushRankProto.Id;
                topRank.counts = rushRankProto.Count.ToArray();

                // The raw fields follow the message in a fixed order; reading them out of order
                // would misalign every later field.
                topRank.StratTime = SocketByteUtil.ReadInt64(buf);
                topRank.EndTime = SocketByteUtil.ReadInt64(buf);
                topRank.rangeScope = SocketByteUtil.ReadInt32(buf);

                int cnt = SocketByteUtil.ReadInt32(buf);
                for (int i = 0; i < cnt; i++)
                {
                    TopRankInfo topRankInfo = new TopRankInfo();
                    topRankInfo.id = SocketByteUtil.ReadInt32(buf);
                    topRankInfo.idx = SocketByteUtil.ReadInt32(buf);
                    topRankInfo.rankType = SocketByteUtil.ReadInt32(buf);
                    topRankInfo.itemId = SocketByteUtil.ReadInt32(buf);
                    {
                        int cnt2 = SocketByteUtil.ReadInt32(buf);
                        for (int j = 0; j < cnt2; j++)
                        {
                            TopRankInfoItem Info = new TopRankInfoItem();
                            // idx is the 1-based position in the reply, which
                            // GetTopRankInfoItemFormLevel uses for lookups.
                            Info.idx = j+1;
                            Info.rankMin = SocketByteUtil.ReadInt32(buf);
                            Info.rankMax = SocketByteUtil.ReadInt32(buf);
                            Info.minVal = SocketByteUtil.ReadInt64(buf);
                            Info.prizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
                            topRankInfo.ls.Add(Info);                            
                        }
                    }
                    {
                        // Display strings, later read by position through the TopRank getters.
                        int cntl = SocketByteUtil.ReadInt32(buf);
                        for (int k = 0; k < cntl; k++)
                        {
                            topRankInfo.param.Add(SocketByteUtil.ReadString(buf));     
                        }
                    }
                    

                    topRank.AddInfos(topRankInfo);
                }
                topRankData.AddTopRans(topRank);
            }
            // The module is reinitialized only after all records are stored, and listeners are
            // notified after that.
            ManagedSingleton<TopRankModule>.Ins.OnInitialize();
            EventModule.Ins.TriggerEvent(EventId.TopRank_Get_Data);
        }


        private void OnExchangePrizeErr(ByteBuf buf)
        {
            // Maps codes 1 to 7 to server error tips; any other code gets the generic extra-error
            // tip.
            int x = SocketByteUtil.ReadInt32(buf);
            switch (x)
            {
                case 1:
                    //格式不对
                    TipsUtils.ServerErrorCodeOpenTips("id非法", x);
                    return;
                case 2:
                    //这个类型不对
                    TipsUtils.ServerErrorCodeOpenTips("兑换配置id非法", x);
                    return;

                case 3:
                    //时间不包含
                    TipsUtils.ServerErrorCodeOpenTips("不在活动时间内", x);
                    return;
                case 4:
                    //数量不对
                    TipsUtils.ServerErrorCodeOpenTips("数量非法", x);
                    return;

                case 5:
                    //道具不足
                    TipsUtils.ServerErrorCodeOpenTips("消耗不够", x);
                    return;
                case 6:
                    //背包满
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", x);
                    return;
                case 7:
                    //兑换达到最大值
                    TipsUtils.ServerErrorCodeOpenTips("兑换数量达到最大值", x);
                    return;
                default:
                    //额外报错
                    TipsUtils.ServerErrorCodeOpenTips("额外报错", x);
                    return;
            }
        }

    }


}
