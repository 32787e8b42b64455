/*
 * Holds one pet row. Read fills the scalar fields, then four attribute maps, each stored as a
 * short count followed by int key and value pairs, then walkSpeed and infoYPos. id is returned as
 * the key.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class PetDB : IDB
    {
        #region 自动生成
        public int id { get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public int model { get; set; }
        public float modelScale { get; set; }
        public int quality { get; set; }
        public string jieLevel { get; set; }
        public string icon { get; set; }
        public int maxLevel { get; set; }
        public int targetId { get; set; }
        public int beizhu { get; set; }
        public string upgradeCost { get; set; }
        /// <summary>
        /// Each of these four maps is null when its stored count is zero or less; none is ever an
        /// empty dictionary.
        /// </summary>
        public Dictionary<int, int> GROWTH_INIT_AttributeStruct1 { get; set; }
        public Dictionary<int, int> FIGHT_INIT_AttributeStruct1 { get; set; }
        public Dictionary<int, int> GROWTH_AttributeStruct1 { get; set; }
        public Dictionary<int, int> FIGHT_AttributeStruct1 { get; set; }

        /// <summary>
        /// 行走速度
        /// </summary>
        public int walkSpeed { get; set; }

        /// <summary>
        /// 宠物名字Y轴偏移
        /// </summary>
        public float infoYPos { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            type = buf.ReadInt();
            model = buf.ReadInt();
            modelScale = buf.ReadFloat();
            quality = buf.ReadInt();
            jieLevel = buf.ReadUTFString();
            icon = buf.ReadUTFString();
            maxLevel = buf.ReadInt();
            targetId = buf.ReadInt();
            beizhu = buf.ReadInt();
            upgradeCost = buf.ReadUTFString();
            // The same count variable is reused for all four maps. Each count is read even when it
            // is zero, because it takes up space in the data.
            short count = buf.ReadShort();
            if(count > 0)
            {
                GROWTH_INIT_AttributeStruct1 = new Dictionary<int, int>();
                for(int i = 0;i < count;i++)
                {
                    
                    // The key is read before the value because C# evaluates arguments left to
                    // right. A duplicate key makes Add throw.
                    GROWTH_INIT_AttributeStruct1.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            count = buf.ReadShort();
            if(count > 0)
            {
                FIGHT_INIT_AttributeStruct1 = new Dictionary<int, int>();
                for(int i = 0;i < count;i++)
                {
                    
                    FIGHT_INIT_AttributeStruct1.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            count = buf.ReadShort();
            if(count > 0)
            {
                GROWTH_AttributeStruct1 = new Dictionary<int, int>();
                for(int i = 0;i < count;i++)
                {
                    
                    GROWTH_AttributeStruct1.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            count = buf.ReadShort();
            if(count > 0)
            {
                FIGHT_AttributeStruct1 = new Dictionary<int, int>();
                for(int i = 0;i < count;i++)
                {
                    
                    FIGHT_AttributeStruct1.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            // These two fields follow the maps in the data, so they read correctly only if all
            // four maps were fully consumed.
            walkSpeed = buf.ReadInt();
            infoYPos = buf.ReadFloat();
            return id;
        }
        #endregion
    }
}
