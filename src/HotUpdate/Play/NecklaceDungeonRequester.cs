/*
 * Sends necklace dungeon requests under this module id. The info fetch carries no payload. The
 * enter and sweep requests each append one 32-bit level after the header before sending.
 */
using System;
using AOT;
using Proto;
using HotUpdate.Socket;
using UnityEngine;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{
    public class NecklaceDungeonRequester : BaseRequester<NecklaceDungeonRequester>
    {
        public readonly int ModId = (int)ProtoIDDungeon.Proto_NecklaceId;
        public void GetDungeonInfo()
        {
            var buf = InitSendBuf(ModId, (int)ProtoTypeNecklace.Proto_NecklaceGet);
            DoSend();
        }

        public void RequestEnter(int level)
        {
            var buf = InitSendBuf(ModId, (int)ProtoTypeNecklace.Proto_NecklaceEnter);
            SocketByteUtil.WriteInt32(buf, level);
            DoSend();
        }

        public void MoppingUp(int leve)
        {
            var buf = InitSendBuf(ModId, (int)ProtoTypeNecklace.Proto_NecklaceSweep);
            // Same single-int layout as RequestEnter; only the sub-message type differs.
            SocketByteUtil.WriteInt32(buf, leve);
            DoSend();
        }
    }
}
