/*
 * Decodes pass messages for module 61 and writes their results into PermitData. OnInit maps
 * sub-ids 0 to 4 to handlers. Each handler reads its ByteBuf in wire order, so every field must be
 * consumed, even one whose value is not used. The info handler fills claim flags, progress and buy
 * status for each pass type, then reports that system 6 is initialized.
 */
using AOT;
using LitJson;
using Proto;
using System;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class PermitResponser : BaseResponser
    {
        public override int ModId => 61;
        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add(0, OnPassInfoGetOk);
            handlers.Add(2, OnPassLevelPrizeGetOk);
            handlers.Add(1, OnPassLevelPrizeGetErr);
            handlers.Add(3, OnPassBuySuccess);
            handlers.Add(4, OnPassProgressUpdate);
        }


        private void OnPassInfoGetOk(ByteBuf buf)
        {
            ManagedSingleton<PermitData>.Ins.Today = System.DateTime.Now.Date;
            Proto.PassDatasProto proto = MessageUtils.DeSerialize<PassDatasProto>(buf);
            for (int i = 0; i < proto.PassData.Count; i++)
            {
                Proto.PassDataProto proto1 = proto.PassData[i];
                // Bit 0 of each status array is skipped. Bit j holds level j, which is stored at
                // the zero-based index j-1, so freeStatus[3] sets free-track level 3 at index 2.
                bool[] freeStatus = BitUtil.GetByteStatus(proto1.FreeLevelPrizeStatus.ToByteArray());
                bool[] lockStatus = BitUtil.GetByteStatus(proto1.LevelPrizeStatus.ToByteArray());
                // The position in PassData decides the pass type: entry 0 becomes PermitType 0,
                // and so on.
                PermitType permitType = (PermitType)i;
                for( int j = 1; j < freeStatus.Length; j++)
                {
                    ManagedSingleton<PermitData>.Ins.SetPermitPrizeStatus(permitType, j - 1, false, freeStatus[j]);
                }
                for( int j = 1; j < lockStatus.Length; j++)
                {
                    ManagedSingleton<PermitData>.Ins.SetPermitPrizeStatus(permitType, j - 1, true, lockStatus[j]);
                }
                ManagedSingleton<PermitData>.Ins.SetProgress(permitType, proto1.Progress);
                
            }

            {
                // The buy flags follow as a raw Int32 count and that many bools; flag i goes to
                // PermitType i.
                int count = SocketByteUtil.ReadInt32(buf);
                for (int i = 0; i < count; i++)
                {
                    bool status = SocketByteUtil.ReadBool(buf);
                    ManagedSingleton<PermitData>.Ins.SetPermitBuyStatus((PermitType)i, status);
                }
            }
          

            // The module reports initialization only after all pass state is written, so listeners
            // of the event see complete data.
            ManagedSingleton<PermitModule>.Ins.OnInitialize();
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, 6), null, null, false);
        }

        private void OnPassLevelPrizeGetOk(ByteBuf buf)
        {
            Proto.PrizeProto proto = MessageUtils.DeSerialize<PrizeProto>(buf);
            // The prize proto is followed by the pass type and an entry count. Each entry holds a
            // 1-based level and a track code, where 2 means the paid track and any other value the
            // free one.
            int type = SocketByteUtil.ReadInt32(buf);
            int cout = SocketByteUtil.ReadInt32(buf);
            for (int i = 0; i < cout; i++)
            {
                int level = SocketByteUtil.ReadInt32(buf);
                bool isBuy = SocketByteUtil.ReadInt32(buf) == 2;
                ManagedSingleton<PermitData>.Ins.SetPermitPrizeStatus((PermitType)type, level - 1, isBuy, true);
            }
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, proto);
        }

        private void OnPassLevelPrizeGetErr(ByteBuf buf)
        {
            // A code outside 1 to 6 shows no tip.
            int status = SocketByteUtil.ReadInt32(buf);
            switch (status)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取", status);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("背包满", status);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("等级非法", status);
                    break;
                case 4:
                    LogUtil.LogError("暂停喊前端" + ManagedSingleton<PermitData>.Ins.TestList.ToString() + "type"+ ManagedSingleton<PermitData>.Ins.testPermitType.ToString());
                    TipsUtils.ServerErrorCodeOpenTips("通行证类型非法", status);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("目标未达成", status);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("领奖类型错误", status);
                    break;
            }
        }
        private void OnPassBuySuccess(ByteBuf buf)
        {
            int type = SocketByteUtil.ReadInt32(buf);
            bool newPack = SocketByteUtil.ReadBool(buf);
            // When newPack is set, a bool and a PrizeProto follow; they are read only to move past
            // them.
            if (newPack)
            {
                SocketByteUtil.ReadBool(buf);
                MessageUtils.DeSerialize<PrizeProto>(buf);
            }
            ManagedSingleton<PermitData>.Ins.SetPermitBuyStatus((PermitType)type, true);
            // PermitBuyDB rows are 1-based, so pass type 0 looks up row 1.
            PermitBuyDB permitBuyDB= DB.Get<PermitBuyDB>(type+1);
            BackstageModule.Ins.Goodslog(4, permitBuyDB.id, permitBuyDB.name,permitBuyDB.rmb, 3);
        }

        private void OnPassProgressUpdate(ByteBuf buf)
        {
            int type = SocketByteUtil.ReadInt32(buf);
            int progress = SocketByteUtil.ReadInt32(buf);
            // Only the stored progress for that type changes; no event or UI is triggered here.
            ManagedSingleton<PermitData>.Ins.SetProgress((PermitType)type, progress);
        }
    }
}
