/*
 * Keeps eight skin ids in a shared static array. It is filled either from eight consecutive ints
 * in a buffer or from a proto list that puts each Id at its Idx. Both getters return 0 for every
 * race, so the stored ids are not consulted by them.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public static class SkinInfoReader
    {
        /// <summary>
        /// The length of 8 fixes how many ints Read consumes.
        /// </summary>
        private static readonly int[] skins = new int[8];
        
        public static void Read(ByteBuf buf)
        {
            for (int i = 0, len = skins.Length; i < len; ++i)
            {
                skins[i] = SocketByteUtil.ReadInt32(buf);
            }
        }

        /// <summary>
        /// The array is zeroed first, so slots absent from the list read as 0. Each Idx must be 0
        /// to 7, or the array indexing throws.
        /// </summary>
        public static void ReadList(List<HeroProfileSkinProto> protos)
        {
            for (int i = 0; i < skins.Length; ++i)
            {
                skins[i] = 0;
            }
            for (int i = 0, len = protos.Count; i < len; ++i)
            {
                skins[protos[i].Idx] = protos[i].Id;
            }
        }

        public static int GetWeapon(int race)
        {
            // 写死为0，武神模型改为不显示
            return 0;
        }
        
        public static int GetAsset(int race)
        {
            // 写死为0，武神模型改为不显示
            return 0;
        }
    }
}
