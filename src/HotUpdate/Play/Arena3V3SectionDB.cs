/*
 * Represents one section row: identifiers, display strings, numeric settings and four prize maps,
 * all decoded by Read from a ByteBuf. The four maps are read in a fixed order: win currency, win
 * items, lose currency, lose items. Each map is prefixed by its own short count, and a map whose
 * count is zero or below stays null. One local count variable holds all four counts in turn.
 */
using System.Collections.Generic;
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class Arena3V3SectionDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public int section
        {
            get;
            set;
        }

        public int subSection
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string subName
        {
            get;
            set;
        }

        public string color
        {
            get;
            set;
        }

        public string showColor
        {
            get;
            set;
        }

        public string subImageBgName
        {
            get;
            set;
        }

        public string subImageName
        {
            get;
            set;
        }

        public string imageName
        {
            get;
            set;
        }

        public int star
        {
            get;
            set;
        }

        public int notice
        {
            get;
            set;
        }

        public int winCount
        {
            get;
            set;
        }

        public int maxBless
        {
            get;
            set;
        }

        public Dictionary<int, BigInt> WIN_PRIZE_CurrencyStruct
        {
            get;
            set;
        }

        public Dictionary<int, int> WIN_PRIZE_ItemStruct
        {
            get;
            set;
        }

        public Dictionary<int, BigInt> LOSE_PRIZE_CurrencyStruct
        {
            get;
            set;
        }

        public Dictionary<int, int> LOSE_PRIZE_ItemStruct
        {
            get;
            set;
        }


        /// <summary>
        /// Reads fourteen scalar fields in declaration order before the maps. Any change to this
        /// sequence must mirror the writer, or every later field shifts.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            section = buf.ReadInt();
            subSection = buf.ReadInt();
            name = buf.ReadUTFString();
            subName = buf.ReadUTFString();
            color = buf.ReadUTFString();
            showColor = buf.ReadUTFString();
            subImageBgName = buf.ReadUTFString();
            subImageName = buf.ReadUTFString();
            imageName = buf.ReadUTFString();
            star = buf.ReadInt();
            notice = buf.ReadInt();
            winCount = buf.ReadInt();
            maxBless = buf.ReadInt();

            //WIN_PRIZE_CurrencyStruct key-value
            short WIN_PRIZE_CurrencyStructCount = buf.ReadShort();
            // Currency entries consume an int key, then a long and an int that are passed to the
            // BigInt constructor. C# evaluates arguments left to right, so the call itself fixes
            // the order in which the long and the int are read.
            if (WIN_PRIZE_CurrencyStructCount > 0)
            {
                WIN_PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < WIN_PRIZE_CurrencyStructCount; i++)
                {
                    WIN_PRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }

            //WIN_PRIZE_ItemStruct key-value
            WIN_PRIZE_CurrencyStructCount = buf.ReadShort();
            // Item entries are two ints, key then value. A duplicate key makes Dictionary.Add
            // throw and abandons the rest of the row, including both lose maps.
            if (WIN_PRIZE_CurrencyStructCount > 0)
            {
                WIN_PRIZE_ItemStruct = new Dictionary<int, int>();
                for (int i = 0; i < WIN_PRIZE_CurrencyStructCount; i++)
                {
                    WIN_PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }

            //LOSE_PRIZE_CurrencyStruct key-value
            WIN_PRIZE_CurrencyStructCount = buf.ReadShort();
            // Same layout as the win currency map, stored separately in the lose map and filled
            // only when this freshly read count is positive.
            if (WIN_PRIZE_CurrencyStructCount > 0)
            {
                LOSE_PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < WIN_PRIZE_CurrencyStructCount; i++)
                {
                    LOSE_PRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }

            //LOSE_PRIZE_ItemStruct key-value
            WIN_PRIZE_CurrencyStructCount = buf.ReadShort();
            // Last block of the row. Finishing it leaves the buffer just past this record.
            if (WIN_PRIZE_CurrencyStructCount > 0)
            {
                LOSE_PRIZE_ItemStruct = new Dictionary<int, int>();
                for (int i = 0; i < WIN_PRIZE_CurrencyStructCount; i++)
                {
                    LOSE_PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }

            return id;
        }
    }
}
