/*
 * Defines four task and reward tables. Each is filled by a Read that takes its fields from the
 * buffer in a fixed order and returns id as the row key. BattlepassTargetDB and GrowingUpDB
 * describe task targets. GrowingUpScoreAwardDB and GrowingUpTaskAwardDB hold item and currency
 * prizes as maps from key to BigInt. Arrays and maps are prefixed by a short count, and reading
 * any field out of order shifts every later value.
 */
using System.Collections.Generic;
using SuperScrollView;

namespace HotUpdate.Play
{
    /// <summary>
    /// One battle pass task. extraArg holds a variable number of extra integer arguments, placed
    /// between targetCount and count.
    /// </summary>
    public class BattlepassTargetDB : IDB
    {
        public int id{get;set;}
        public int taskType{get;set;}
        public string title{get;set;}
        public string titleIcon{get;set;}
        public int type{get;set;}
        public int targetID{get;set;}
        public int targetCount{get;set;}
        public int[] extraArg{get;set;}
        public int count{get;set;}
        public string name{get;set;}
        public string desc{get;set;}
        public int exp{get;set;}
        public int gotoType{get;set;}
        public int funcOpenId{get;set;}
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            taskType = buf.ReadInt();
            title = buf.ReadUTFString();
            titleIcon = buf.ReadUTFString();
            type = buf.ReadInt();
            targetID = buf.ReadInt();
            targetCount = buf.ReadInt();
            // The short count decides how many ints follow. At zero or below, the loop is skipped
            // and extraArg stays null rather than becoming an empty array.
            short len__extraArg = buf.ReadShort();
            if (len__extraArg> 0)
            {
                extraArg = new int[len__extraArg];
                for (int i = 0; i < len__extraArg; i++)
                {
                    extraArg[i] = buf.ReadInt();
                }
            }

            count = buf.ReadInt();
            name = buf.ReadUTFString();
            desc = buf.ReadUTFString();
            exp = buf.ReadInt();
            gotoType = buf.ReadInt();
            funcOpenId = buf.ReadInt();
            return id;
        }
    }
    /// <summary>
    /// One growing-up task row with no arrays or maps. Read takes thirteen values, all ints except
    /// the three strings tagName, taskName and taskDesc.
    /// </summary>
    public class GrowingUpDB : IDB
    {
        public int id{get;set;}
        public int openDay{get;set;}
        public int tagId{get;set;}
        public string tagName{get;set;}
        public string taskName{get;set;}
        public string taskDesc{get;set;}
        public int type{get;set;}
        public int targetID{get;set;}
        public int targetCount{get;set;}
        public int prizeType{get;set;}
        public int gotoType{get;set;}
        public int funcOpenId{get;set;}
        public int targetParam{get;set;}
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            openDay = buf.ReadInt();
            tagId = buf.ReadInt();
            tagName = buf.ReadUTFString();
            taskName = buf.ReadUTFString();
            taskDesc = buf.ReadUTFString();
            type = buf.ReadInt();
            targetID = buf.ReadInt();
            targetCount = buf.ReadInt();
            prizeType = buf.ReadInt();
            gotoType = buf.ReadInt();
            funcOpenId = buf.ReadInt();
            targetParam = buf.ReadInt();
            return id;
        }
    }
    /// <summary>
    /// A score milestone reward for a given day. It has two prize maps, with showPic read after
    /// both of them.
    /// </summary>
    public class GrowingUpScoreAwardDB : IDB
    {
        public int id{get;set;}
        public int day{get;set;}
        public int needScore{get;set;}
        public Dictionary<int, BigInt> PRIZE_ItemStruct2 { get; set; }
        public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set; }
        public string showPic{get;set;}
        public int Read(ByteBuf buf)
        {
                id = buf.ReadInt();
                day = buf.ReadInt();
                needScore = buf.ReadInt();
                // Each map entry is an int key followed by a long and an int that build one
                // BigInt. A count of zero or less leaves the map null.
                short len = buf.ReadShort();
                if (len > 0)
                {
                    PRIZE_ItemStruct2 = new Dictionary<int, BigInt>();
                    for (int i = 0; i < len; i++)
                    {
                        // Dictionary.Add throws on a repeated key, which stops the whole row read.
                        int key = buf.ReadInt(); long v1 = buf.ReadLong(); int v2 = buf.ReadInt();
                        PRIZE_ItemStruct2.Add(key, new BigInt(v1, v2));
                    }
                }

                // The same len variable is reused for the currency map, so the item loop must have
                // read exactly len entries before this count is read.
                len = buf.ReadShort();
                if (len > 0)
                {
                    PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                    for (int i = 0; i < len; i++)
                    {
                        int key = buf.ReadInt(); long v1 = buf.ReadLong(); int v2 = buf.ReadInt();
                        PRIZE_CurrencyStruct.Add(key, new BigInt(v1, v2));
                    }
                }

                showPic = buf.ReadUTFString();
            return id;
        }
    }
    /// <summary>
    /// Like GrowingUpScoreAwardDB, but it carries type and score and has no picture. Its two maps
    /// use the same count-prefixed layout.
    /// </summary>
    public class GrowingUpTaskAwardDB : IDB
    {
        public int id{get;set;}
        public int type{get;set;}
        public int score{get;set;}
        public Dictionary<int, BigInt> PRIZE_ItemStruct2 { get; set; }
        public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            type = buf.ReadInt();
            score = buf.ReadInt();
            short len = buf.ReadShort();
            if (len > 0)
            {
                PRIZE_ItemStruct2 = new Dictionary<int, BigInt>();
                for (int i = 0; i < len; i++)
                {
                    int key = buf.ReadInt(); long v1 = buf.ReadLong(); int v2 = buf.ReadInt();
                    PRIZE_ItemStruct2.Add(key, new BigInt(v1, v2));
                }
            }

            // This currency count is read correctly only if the item loop above read exactly len
            // entries.
            len = buf.ReadShort();
            if (len > 0)
            {
                PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < len; i++)
                {
                    int key = buf.ReadInt(); long v1 = buf.ReadLong(); int v2 = buf.ReadInt();
                    PRIZE_CurrencyStruct.Add(key, new BigInt(v1, v2));
                }
            }
            return id;
        }
    }

}
