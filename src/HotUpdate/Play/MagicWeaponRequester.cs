/*
 * Builds and sends the magic weapon requests. Each method starts a buffer for module 85 with its
 * own sub-command id, from 0 (get all) to 7 (fetter reward). It then writes its int32 and string
 * fields in a fixed order and sends. The write order is the request's byte layout, so reordering
 * writes changes what is sent.
 */
using System.Collections.Generic;
using HotUpdate.Socket;
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MagicWeaponRequester : BaseRequester<MagicWeaponRequester>
    {
        /// <summary>
        /// This module id is shared by every request in this class; each method pairs it with its
        /// own sub-command id in InitSendBuf.
        /// </summary>
        private readonly int ModId = 85;
        public override void Initialize()
        {
            // Initialization only sends the get-all request and sets up nothing else.
            OnMagicWeaponGetAll();
        }

        /// <summary>
        /// 获取全部光神器
        /// </summary>
        public void OnMagicWeaponGetAll()
        {
            // Get-all writes no fields of its own.
            InitSendBuf(ModId, 0);
            DoSend(false);
        }
        /// <summary>
        /// 酬神器激活
        /// </summary>
        public void OnMagicWeaponActive(int id)
        {
            var buf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend(false);
        }
        /// <summary>
        /// 酬神器升星
        /// </summary>
        public void OnMagicWeaponStarUpgrade(int id)
        {
            var buf = InitSendBuf(ModId, 2);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend(false);
        }
        /// <summary>
        /// 酬神器共鸣升级
        /// </summary>
        public void OnMagicWeaponResonanceUpgrade(int id, int auto)
        {
            // auto is sent as an int32 right after the weapon id.
            var buf = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteInt32(buf, id);
            SocketByteUtil.WriteInt32(buf, auto);
            DoSend(false);
        }
        /// <summary>
        /// 酬神器共鸣合成
        /// </summary>
        public void OnMagicWeaponResonanceCompos(int id, int level, int count)
        {
            // The fields go out in the order id, level, count.
            var buf = InitSendBuf(ModId, 4);
            SocketByteUtil.WriteInt32(buf, id);
            SocketByteUtil.WriteInt32(buf, level);
            SocketByteUtil.WriteInt32(buf, count);
            DoSend(false);
        }
        /// <summary>
        /// 酬神器升华
        /// </summary>
        public void OnMagicWeaponSublimationUpgrade(int id)
        {
            var buf = InitSendBuf(ModId, 5);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend(false);
        }

        /// <summary>
        /// 光神器碎片转换
        /// </summary>
        /// <param name="transformData"></param>
        public void OnMagicWeaponFragmentTransfrom(List<TransformData> transformData)
        {
            var buf = InitSendBuf(ModId, 6);
            // Each entry is written as id, count, then choose, back to back with no entry count
            // ahead of them. An empty list sends a request with no fields.
            foreach (var item in transformData)
            {
                SocketByteUtil.WriteInt32(buf, item.id);
                SocketByteUtil.WriteInt32(buf, item.count);
                SocketByteUtil.WriteString(buf, item.choose);
            }
            DoSend(false);
        }
        
        /// <summary>
        /// One fragment transform entry, whose fields OnMagicWeaponFragmentTransfrom writes in
        /// declaration order.
        /// </summary>
        public class TransformData
        {
            public int id;  //道具ID
            public int count;   //数量
            public string choose;   //转换参数
        }

        /// <summary>
        /// 光神器绊印领取奖励
        /// </summary>
        public void OnMagicWeaponFetterGetReward(int group, int index)
        {
            // Group comes first, then the index of the fetter level whose reward is claimed.
            var buf = InitSendBuf(ModId, 7);
            SocketByteUtil.WriteInt32(buf, group);
            SocketByteUtil.WriteInt32(buf, index);
            DoSend(false);
        }
        
    }
}
