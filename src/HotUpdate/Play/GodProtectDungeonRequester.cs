/*
 * Sends the three god-protect dungeon requests under this module id: fetch dungeon info, enter,
 * and ask for the sweep list. Each call builds a send buffer with only the module id and a
 * sub-message type, writes no payload, and sends it.
 */
using System;
using AOT;
using Proto;
using UnityEngine;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{
    public class GodProtectDungeonRequester : BaseRequester<GodProtectDungeonRequester>
    {
        public readonly int ModId = (int)ProtoIDDungeon.Ptoto_GodProtectDungeonId;
        public void GetDungeonInfo()
        {
            var buf = InitSendBuf(ModId, (int)ProtoTypeGodProtectDungeon.Proto_AgainstHeavenDungeonGet);
            DoSend();
        }

        public void RequestEnter()
        {
            var buf = InitSendBuf(ModId, (int)ProtoTypeGodProtectDungeon.Proto_AgainstHeavenDungeonEnter);
            DoSend();
        }

        public void DungeonSweep()
        {
            var buf = InitSendBuf(ModId, (int)ProtoTypeGodProtectDungeon.Proto_AgainstHeavenDungeonSweepList);
            DoSend();
        }
    }
}
