/*
 * Sends the weapon-spirit requests. Each method opens a buffer for module 88 with its own
 * sub-command (0 star-up, 1 strengthen, 2 put on, 3 take off), writes its 32-bit fields, and sends
 * the buffer.
 */
namespace HotUpdate.Play
{
    using HotUpdate.Socket;
    using System.Collections.Generic;
    public class WeaponSpiritRequester : BaseRequester<WeaponSpiritRequester>
    {
        private const int ModId = 88;
        /// <summary>锻造</summary>
        public void OnWeaponSpiritStarUp(int index, Dictionary<int, int> costDic)
        {
            var bbuf = InitSendBuf(ModId, 0);
            SocketByteUtil.WriteInt32(bbuf, index);
            // After the index, each cost entry is written as a key then a value, in the
            // dictionary's enumeration order; an empty dictionary sends only the index.
            foreach (var item in costDic)
            {
                SocketByteUtil.WriteInt32(bbuf, item.Key);
                SocketByteUtil.WriteInt32(bbuf, item.Value);
            }
            DoSend();
        }
        /// <summary>强化</summary>
        public void OnWeaponSpiritStrength(int index)
        {
            var bbuf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(bbuf, index);
            DoSend();
        }
        /// <summary>穿戴</summary>
        public void OnWeaponSpiritPutOn(int index, int actorId)
        {
            var bbuf = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteInt32(bbuf, index);
            SocketByteUtil.WriteInt32(bbuf, actorId);
            DoSend();
        }
        /// <summary>脱下</summary>
        public void OnWeaponSpiritTakeOff(int index)
        {
            var bbuf = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteInt32(bbuf, index);
            DoSend();
        }
    }

}
