/*
 * Handles server messages for module 91, the bank activity, by decoding each reply from a ByteBuf
 * and writing the results into the shared BannkData singleton. OnInit maps message sub-ids to
 * handlers. Each handler reads its fields in the exact order they appear in the buffer, updates
 * BannkData and raises an EventModule event so views can refresh. The data reply also calls
 * BannkModule.OnInitialize before its event fires.
 */
#region

using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;

#endregion

namespace HotUpdate.Play
{
    /// <summary>
    /// 钱庄消息接收器
    /// </summary>
    public class StorageResponser : BaseResponser
    {
        public override int ModId => 91;

        private bool isFirst = true;


        /// <summary>
        /// 注册
        /// </summary>
        protected override void OnInit()
        {
            // Sub-id table: 0 is the full data reply, 1 a claim failure, 2 a claim success, 3 a
            // purchase and 4 a change in the deposit count.
            handlers.Add(0, OnDataGetOk);
            handlers.Add(2, GetPrizeOK);
            handlers.Add(1, GetPrizeEFF);
            handlers.Add(3, BugOK);
            handlers.Add(4, ChangeNum);
        }


        /// <summary>
        /// 数据请求
        /// </summary>
        /// <param name="buf"></param>
        private void OnDataGetOk(ByteBuf buf)
        {
            //存钱罐
            while (buf.ReadableCount > 0)
            {
                // Each record is a StorageProto followed by raw fields. Reading them out of order
                // would shift every later field, so this sequence must match the buffer layout
                // exactly. Every record overwrites the same singleton, so when the buffer holds
                // several records, the last one's values remain.
                var storageProto = MessageUtils.DeSerialize<StorageProto>(buf);

                var needSize = SocketByteUtil.ReadInt32(buf); //数据所需长度
                var startTime = SocketByteUtil.ReadInt64(buf); //活动开始时间
                var endTime = SocketByteUtil.ReadInt64(buf); //活动结束时间
                ManagedSingleton<BannkData>.Ins.SubID = SocketByteUtil.ReadInt32(buf); //活动子类型
                ManagedSingleton<BannkData>.Ins.Rmb = SocketByteUtil.ReadInt32(buf); //rmb购买id
                ManagedSingleton<BannkData>.Ins.name = SocketByteUtil.ReadString(buf); //活动名
                ManagedSingleton<BannkData>.Ins.Max = SocketByteUtil.ReadInt32(buf); //押金上限

                ManagedSingleton<BannkData>.Ins.costType = SocketByteUtil.ReadInt32(buf); //消耗类型
                ManagedSingleton<BannkData>.Ins.CostId = SocketByteUtil.ReadInt32(buf); //消耗id
                ManagedSingleton<BannkData>.Ins.CostNum = SocketByteUtil.ReadInt32(buf); //消耗数
                ManagedSingleton<BannkData>.Ins.StartType = SocketByteUtil.ReadInt32(buf); //替代起始类型
                ManagedSingleton<BannkData>.Ins.StartId = SocketByteUtil.ReadInt32(buf); //替代起始id
                ManagedSingleton<BannkData>.Ins.StartNum = SocketByteUtil.ReadInt32(buf); //替代起始数量

                ManagedSingleton<BannkData>.Ins.GetRewardType = SocketByteUtil.ReadInt32(buf); //最终奖励类型
                ManagedSingleton<BannkData>.Ins.GetId = SocketByteUtil.ReadInt32(buf); //最终奖励id
                ManagedSingleton<BannkData>.Ins.GetNum = SocketByteUtil.ReadInt32(buf); //最终奖励数量

                ManagedSingleton<BannkData>.Ins.StratTime = startTime;
                ManagedSingleton<BannkData>.Ins.EndTime = endTime;

                ManagedSingleton<BannkData>.Ins.ID = storageProto.Id; //玩家数据id
                ManagedSingleton<BannkData>.Ins.HasCostNum = storageProto.Count; //已存储押金数量
                ManagedSingleton<BannkData>.Ins.IsBuy = storageProto.IsBuy; //是否购买了押金返利
                ManagedSingleton<BannkData>.Ins.IsGot = storageProto.IsGot; //最终奖励是否领取
                // Clear() runs after the scalar fields are set and before the param strings are
                // appended.
                ManagedSingleton<BannkData>.Ins.Clear();
                // The strings come as a count prefix followed by that many entries.
                var strCount = SocketByteUtil.ReadInt32(buf);
                for (var i = 0; i < strCount; i++)
                {
                    var item = SocketByteUtil.ReadString(buf);
                    ManagedSingleton<BannkData>.Ins.param.Add(item);
                }
            }

            // This runs even when the buffer is empty; in that case the loop above leaves every
            // BannkData field unchanged.
            ManagedSingleton<BannkModule>.Ins.OnInitialize();

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Storage_GetDataOk);
        }


        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="buf"></param>
        private void GetPrizeOK(ByteBuf buf)
        {
            // A leading int32 comes before the prize proto and has to be read to reach it.
            var starTime = SocketByteUtil.ReadInt32(buf);
            var prizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prizeProto);
            // After showing the prize, the handler closes FestiveSignMainWindow, marks the final
            // reward as claimed and raises Storage_GetPrize.
            Singleton<WindowManager>.Ins.Close<FestiveSignMainWindow>(true);
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("领取成功"));
            ManagedSingleton<BannkData>.Ins.IsGot = true;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Storage_GetPrize);
        }


        /// <summary>
        /// 领取失败 
        /// </summary>
        /// <param name="buf"></param>
        private void GetPrizeEFF(ByteBuf buf)
        {
            var result = SocketByteUtil.ReadInt32(buf);
            // Codes 1 to 5 each show a server error tip with a translation key and the code; any
            // other value shows nothing.
            switch (result)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", result);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("不在活动时间内", result);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("未购买", result);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("背包不足", result);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("已领取", result);
                    break;
            }
        }


        /// <summary>
        /// 购买
        /// </summary>
        /// <param name="buf"></param>
        public void BugOK(ByteBuf buf)
        {
            // Two int32 values lead the message; the handler then sets IsBuy to true, shows the
            // success tip and raises Storage_BuyOk without branching on either value.
            var isSucc = SocketByteUtil.ReadInt32(buf);
            var result = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<BannkData>.Ins.IsBuy = true;
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("购买成功"));
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Storage_BuyOk);
        }

        /// <summary>
        /// 押金数变化
        /// </summary>
        /// <param name="buf"></param>
        public void ChangeNum(ByteBuf buf)
        {
            var isSucc = SocketByteUtil.ReadInt32(buf);
            // The new deposit total is an int64 that follows a leading int32, and it replaces
            // HasCostNum outright rather than being added to it.
            var hasCount = SocketByteUtil.ReadInt64(buf);

            ManagedSingleton<BannkData>.Ins.HasCostNum = hasCount;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Storage_RefreshNum);
        }
    }
}
