/*
 * Defines two rune tables that are read from the buffer. BigRuneDB rows carry display data per
 * layer, and GetId maps a quality to a row id. RuneDB rows carry layer, quality and upgrade data,
 * plus an attribute map read from a count-prefixed list of key, long and int triples.
 */
using System.Collections.Generic;
using SuperScrollView;

namespace HotUpdate.Play
{
    public class BigRuneDB : IDB
    {
        /// <summary>
        /// Row ids are one higher than quality: quality 0 gives id 1, and quality 4 gives id 5.
        /// </summary>
        public static int GetId(int quality)
        {
            return quality + 1;
        }
        public int id{get;set;}
        public string name{get;set;}
        public string icon{get;set;}
        public string bg{get;set;}
        public int layer{get;set;}
        public string color{get;set;}
        public int Read(ByteBuf buf)
        {
                id = buf.ReadInt();
                name = buf.ReadUTFString();
                icon = buf.ReadUTFString();
                bg = buf.ReadUTFString();
                layer = buf.ReadInt();
                color = buf.ReadUTFString();
            return id;
        }
    }

    public class RuneDB : IDB
    {
        public int id {  get; set; }
        public int layer { get; set; }
        public int quality { get; set; }
        public int maxLevel { get; set; }
        public string upgradeCost { get; set; }
        public int sucPer { get; set; }
        public Dictionary<int, BigInt> ATTR_AttributeStruct { get; set; }
        public string name { get; set; }
        public string icon { get; set; }
        /// <summary>
        /// Fields are read in a fixed order, and the attribute map sits between sucPer and name.
        /// Its entries must be fully read before name is read.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            layer = buf.ReadInt();
            quality = buf.ReadInt();
            maxLevel = buf.ReadInt();
            upgradeCost = buf.ReadUTFString();
            sucPer = buf.ReadInt();
            // A count of zero or less reads no entries and leaves ATTR_AttributeStruct null. A
            // repeated key makes Dictionary.Add throw and ends the row read.
            short len= buf.ReadShort();
            if (len> 0)
            {
                ATTR_AttributeStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < len; i++)
                {
                    // Each entry is an int key followed by a long and an int, which together build
                    // one BigInt.
                    int key = buf.ReadInt(); long v1 = buf.ReadLong(); int v2 = buf.ReadInt(); ATTR_AttributeStruct.Add(key, new BigInt(v1, v2)); 
                }
            }

            name = buf.ReadUTFString();
            icon = buf.ReadUTFString();
            
            return id;
        }
    }
}
