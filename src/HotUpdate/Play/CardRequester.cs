/*
 * Builds and sends the card module's client requests. Each method opens a buffer for the card
 * module and a command, appends Int32 fields in a fixed order, and sends it with DoSend.
 * Initialize requests the full card info straight away.
 */
using System.Collections.Generic;
using Proto;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class CardRequester : BaseRequester<CardRequester>
    {
        private readonly int ModId = (int)ModuleId.Card;
        public override void Initialize()
        {
            base.Initialize();
            // 上线获取卡牌信息
            GetInfo();
        }
        
        public void GetInfo()
        {
            InitSendBuf(ModId, PokerCMD.C2S_POKER_INFO_GET);
            DoSend();
        }

        public void PutOn(int teamId, int cell, int index)
        {
            ByteBuf byteBuf = InitSendBuf(ModId, PokerCMD.C2S_POKER_PUT_ON);
            // Field order is teamId, cell, index, the same order OnPutOnOk reads back from the
            // reply.
            byteBuf.WriteInt32(teamId);
            byteBuf.WriteInt32(cell);
            byteBuf.WriteInt32(index);
            DoSend();
        }

        public void TakeOff(int teamId,int cell)
        {
            ByteBuf byteBuf = InitSendBuf(ModId, PokerCMD.C2S_POKER_TAKE_OFF);
            byteBuf.WriteInt32(teamId);
            byteBuf.WriteInt32(cell);
            DoSend();
        }

        public void Strengthen(int index, Dictionary<int, int> cost)
        {
            ByteBuf byteBuf = InitSendBuf(ModId, PokerCMD.C2S_POKER_STRENGTHEN);
            byteBuf.WriteInt32(index);
            // Each cost entry writes its key, followed by its count only when the count is
            // positive.
            foreach (var kv in cost)
            {
                byteBuf.WriteInt32(kv.Key);
                if (kv.Value > 0)
                {
                    byteBuf.WriteInt32(kv.Value);
                }
            }
            DoSend();
        }

        public void Lock(int index)
        {
            ByteBuf byteBuf = InitSendBuf(ModId, PokerCMD.C2S_POKER_LOCK);
            byteBuf.WriteInt32(index);
            DoSend();
        }
    }
}
