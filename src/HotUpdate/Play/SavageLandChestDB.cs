/*
 * One SavageLand chest definition: placement and effect ids, a radius, a refresh time, a random
 * item string, a currency prize map and ad limits. Read fills them in a fixed order and returns
 * id. The prize map sits between itemRandom and adId, so its entries must be fully read before
 * adId.
 */
using System.Collections.Generic;
using SuperScrollView;

namespace HotUpdate.Play
{
    public class SavageLandChestDB : IDB
    {
        public int id{get;set;}
        public int sceneId{get;set;}
        public int groupId{get;set;}
        public int asset{get;set;}
        public int initialDirection{get;set;}
        public int lockedEffectId{get;set;}
        public int unlockAbleEffectId{get;set;}
        public float radius{get;set;}
        public long refreshTime{get;set;}
        public string itemRandom{get;set;}
        public Dictionary<int, BigInt> PRIZE_CurrencyStruct{get;set;}
        public int adId{get;set;}
        public int adCount{get;set;}
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            sceneId = buf.ReadInt();
            groupId = buf.ReadInt();
            asset = buf.ReadInt();
            initialDirection = buf.ReadInt();
            lockedEffectId = buf.ReadInt();
            unlockAbleEffectId = buf.ReadInt();
            radius = buf.ReadFloat();
            // refreshTime is read as a long, unlike the int fields before it.
            refreshTime = buf.ReadLong();
            itemRandom = buf.ReadUTFString();
            // A count of zero or less reads no entries and leaves PRIZE_CurrencyStruct null. Each
            // entry is an int key followed by a long and an int for its BigInt, and a repeated key
            // makes Add throw.
            short len= buf.ReadShort();
            if (len> 0)
            {
                PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < len; i++)
                {
                    int key = buf.ReadInt(); long v1 = buf.ReadLong(); int v2 = buf.ReadInt(); PRIZE_CurrencyStruct.Add(key, new BigInt(v1, v2)); 
                }
            }

            adId = buf.ReadInt();
            adCount = buf.ReadInt();
            
            return id;
        }
        
    }
}
