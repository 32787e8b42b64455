/*
 * Decodes month card replies for module 57 and feeds them into MonthCardData, which fires the
 * events its listeners react to. OnInit maps each message id to a handler, and each handler reads
 * fields in the order they sit in the buffer. Activation and info replies update expiry and
 * privileges, prize replies flip the daily prize flag, and error replies show a tip for each error
 * code.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using Proto;
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class MonthCardResponser : BaseResponser
    {
        public override int ModId => 57;

        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add((int)MonthCardMessage.Recharge, OnActiveOk);
            handlers.Add((int)MonthCardMessage.DailyPrizeGetErr, OnPrizeGetErr);
            handlers.Add((int)MonthCardMessage.DailyPrizeGetOk, OnPrizeGetOk);
            handlers.Add((int)MonthCardMessage.Info, OnInfoGetOk);
            handlers.Add((int)MonthCardMessage.FreePrizeGetErr, OnFreeGetErr);
        }

        private void OnActiveOk(ByteBuf buf)
        {
            CardMonthBuyTimeProto proto = MessageUtils.DeSerialize<CardMonthBuyTimeProto>(buf);
            CardMonthDB db = DB.Get<CardMonthDB>(proto.Id);
            var info = ManagedSingleton<MonthCardData>.Ins.GetInfo(db.type);
            // Read before SetExpireTime overwrites it. ActiveOk fires only when the stored expiry
            // is not after server time, which separates a fresh activation from an extension of a
            // running card.
            if (info.ExpireTime <= Singleton<ServerTime>.Ins.Time)
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.MonthCard_ActiveOk, null, db.type);        
            }
            
            ManagedSingleton<MonthCardData>.Ins.SetExpireTime(proto.Id, proto.ExpireTime);
            ManagedSingleton<MonthCardData>.Ins.PrivilegeActiveOk(db.type);
            // A permanent card's bought state does not follow ExpireTime, so HasBuy is set
            // directly and the change event is raised here.
            if(info.Db.expireDay == -1) {
                info.HasBuy = true;
				Singleton<EventModule>.Ins.TriggerEvent(EventId.MonthCard_ExpireTimeChange, null, db.type);
            }
            
            // Shows the purchase rewards with currencies first, then items; this is the reverse of
            // the order in MonthCardInfo.BuyRewardList.
            List<CommonItemData> prizeList = new List<CommonItemData>();
            if(db.PRIZE_CurrencyStruct != null)
	            foreach (var item in db.PRIZE_CurrencyStruct)
	            {
		            prizeList.Add(new CommonItemData(item.Key, item.Value));
	            }

            if(db.PRIZE_ItemStruct != null)
	            foreach (var item in db.PRIZE_ItemStruct)
	            {
		            prizeList.Add(new CommonItemData(item.Key, item.Value));
	            }
            
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prizeList);
            
            Singleton<BackstageModule>.Ins.Goodslog(1, db.id, db.name, db.rmb, 3);
        }
        
        private void OnPrizeGetErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            // Code 0 shows nothing and codes above 4 are ignored, unlike OnFreeGetErr, which has a
            // generic fallback.
            switch (errCode)
            {
                case 0: break;
                case 1: TipsUtils.ServerErrorCodeOpenTips("卡类型错误", errCode); break;
                case 2: TipsUtils.ServerErrorCodeOpenTips("未激活", errCode); break;
                case 3: TipsUtils.ServerErrorCodeOpenTips("今日奖励已领取，请勿重复操作", errCode); break;
                case 4: TipsUtils.ServerErrorCodeOpenTips("背包已满", errCode); break;
            }
        }
        
        private void OnPrizeGetOk(ByteBuf buf)
        {
            var type = SocketByteUtil.ReadInt32(buf);
            // Read after the type int, matching the layout of the reply buffer.
            PrizeProto priceProto = MessageUtils.DeSerialize<PrizeProto>(buf);
            // Setting the flag fires RewardStatusChange, which the HD node in MonthCardData
            // listens to.
            ManagedSingleton<MonthCardData>.Ins.SetPrizeStatus(type, true);

            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, priceProto);
        }

        /// <summary>
        /// 获取信息成功回调。
        /// </summary>
        private void OnInfoGetOk(ByteBuf buf)
        {
            CardMonthServerProto proto = MessageUtils.DeSerialize<CardMonthServerProto>(buf);
            // Each entry is a bought card, and SetExpireTime also switches that type's entry to
            // this id.
            for (int i = 0; i < proto.BuyTimes.Count; i++)
            {
                var info = proto.BuyTimes[i];
                ManagedSingleton<MonthCardData>.Ins.SetExpireTime(info.Id, info.ExpireTime);
                var db = DB.Get<CardMonthDB>(info.Id);
                var cardInfo = ManagedSingleton<MonthCardData>.Ins.GetInfo(db.type);
                if(cardInfo.Db.expireDay == -1) {
                    cardInfo.HasBuy = true;
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MonthCard_ExpireTimeChange, null, db.type);
                }
            }
            
            for (int i = 0; i < proto.TodayPrizeStatus.Count; i++)
            {
                // Positional: index i is card type i + 1, so [true, false] marks type 1 as taken
                // and type 2 as not.
                ManagedSingleton<MonthCardData>.Ins.SetPrizeStatus(i + 1, proto.TodayPrizeStatus[i]);
            }
            
            // Runs after every expiry update, so the privileges reflect the new set of active
            // cards.
            ManagedSingleton<MonthCardData>.Ins.SetPrivilege();
            ManagedSingleton<AdvertData>.Ins.AddExtraAdvertMaxCount();
            
            // 请求信息成功通知到月卡HD节点。
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MonthCard_InfoGetOk);
        }

        private void OnFreeGetErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            // Unlike OnPrizeGetErr, every code shows a tip, including 0, which falls to the
            // default.
            switch (errCode)
            {
                case 1: TipsUtils.ServerErrorCodeOpenTips("id错误", errCode); break;
                case 2: TipsUtils.ServerErrorCodeOpenTips("请付费", errCode); break;
                case 3: TipsUtils.ServerErrorCodeOpenTips("不能购买", errCode); break;
                default: TipsUtils.ServerErrorCodeOpenTips("未知类型的错误Id", errCode); break;
            }
        }
    }
}
