/*
 * Sends pet dungeon requests under this module id. The info fetch carries no payload. The enter
 * and sweep requests each append one 32-bit level after the header before sending.
 */
using System;
using AOT;
using Proto;
using HotUpdate.Socket;
using UnityEngine;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{
    public class PetDungeonRequester : BaseRequester<PetDungeonRequester>
    {
        public readonly int ModId = (int)ProtoIDDungeon.Proto_PetDungeonId;
        public void GetDungeonInfo()
        {
            var buf = InitSendBuf(ModId, (int)ProtoTypePetDungeon.Proto_PetDungeonGet);
            DoSend();
        }

        public void RequestEnter(int level)
        {
            var buf = InitSendBuf(ModId, (int)ProtoTypePetDungeon.Proto_PetDungeonEnter);
            SocketByteUtil.WriteInt32(buf, level);
            DoSend();
        }

        public void MoppingUp(int leve)
        {
            var buf = InitSendBuf(ModId, (int)ProtoTypePetDungeon.Proto_PetDungeonSweep);
            // Same single-int layout as RequestEnter; only the sub-message type differs.
            SocketByteUtil.WriteInt32(buf, leve);
            DoSend();
        }
    }
}
