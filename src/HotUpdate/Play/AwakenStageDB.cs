/*
 * Holds one stage row: scalar ids, several display strings, two string arrays and an attribute
 * map, decoded in order by Read. The two arrays are length-prefixed independently, so beadName and
 * beadIcon can differ in length, and either one can be null.
 */
using System.Collections.Generic;
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AwakenStageDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public int maxLevel
        {
            get;
            set;
        }

        public int monsterModel
        {
            get;
            set;
        }

        public string titleName
        {
            get;
            set;
        }

        public string titleColorName
        {
            get;
            set;
        }

        public string otherColorName
        {
            get;
            set;
        }

        public string titleNameBg
        {
            get;
            set;
        }

        public string titleIcon
        {
            get;
            set;
        }

        public string titleBg
        {
            get;
            set;
        }

        public int costItemId
        {
            get;
            set;
        }

        public int dungeonId
        {
            get;
            set;
        }

        public string[] beadName
        {
            get;
            set;
        }

        public string[] beadIcon
        {
            get;
            set;
        }

        public Dictionary<int, BigInt> ATTR_AttributeStruct
        {
            get;
            set;
        }


        /// <summary>
        /// Reads eleven scalars first. Each collection that follows starts with its own short
        /// count.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            maxLevel = buf.ReadInt();
            monsterModel = buf.ReadInt();
            titleName = buf.ReadUTFString();
            titleColorName = buf.ReadUTFString();
            otherColorName = buf.ReadUTFString();
            titleNameBg = buf.ReadUTFString();
            titleIcon = buf.ReadUTFString();
            titleBg = buf.ReadUTFString();
            costItemId = buf.ReadInt();
            dungeonId = buf.ReadInt();

            //beadName
            short beadNameCount = buf.ReadShort();
            // A count of zero or below leaves beadName null. For example, a count of 3 reads three
            // strings.
            if (beadNameCount > 0)
            {
                beadName = new string[beadNameCount];
                for (int i = 0; i < beadNameCount; i++)
                {
                    beadName[i] = buf.ReadUTFString();
                }
            }

            //beadIcon
            beadNameCount = buf.ReadShort();
            // beadNameCount is reused for the icon array's own count, which is read fresh from the
            // buffer, so the two arrays need not match in size. Code that pairs names with icons
            // by index has to check both lengths and both for null.
            if (beadNameCount > 0)
            {
                beadIcon = new string[beadNameCount];
                for (int i = 0; i < beadNameCount; i++)
                {
                    beadIcon[i] = buf.ReadUTFString();
                }
            }

            //ATTR_AttributeStruct key-value
            short ATTR_AttributeStructCount = buf.ReadShort();
            // Each entry is an int key plus a long and an int for the BigInt. A duplicate key
            // throws, and a non-positive count leaves the map null.
            if (ATTR_AttributeStructCount > 0)
            {
                ATTR_AttributeStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < ATTR_AttributeStructCount; i++)
                {
                    ATTR_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }

            return id;
        }
    }
}
