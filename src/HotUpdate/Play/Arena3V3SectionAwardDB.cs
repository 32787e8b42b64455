/*
 * Describes one section award row read from a ByteBuf: scalar fields first, then two
 * length-prefixed maps, one of currency prizes and one of item prizes.
 */
using System.Collections.Generic;
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class Arena3V3SectionAwardDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        /// <summary>
        /// Write-only: the string itself is not kept. Assigning it replaces sectionArray with the
        /// result of ToIntArr called with '=' as its separator argument, so the raw text cannot be
        /// read back.
        /// </summary>
        public string section
        {
            set
            {
                sectionArray = value.ToIntArr('=');
            }
        }

        public int[] sectionArray
        {
            get;
            private set;
        }

        public int idx
        {
            get;
            set;
        }

        public int sectionId
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public Dictionary<int, BigInt> PRIZE_CurrencyStruct
        {
            get;
            set;
        }

        public Dictionary<int, int> PRIZE_ItemStruct
        {
            get;
            set;
        }


        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            // This assignment goes through the section setter, so sectionArray is rebuilt here
            // during Read.
            section = buf.ReadUTFString();
            idx = buf.ReadInt();

            sectionId = buf.ReadInt();

            name = buf.ReadUTFString();

            //PRIZE_CurrencyStruct key-value
            short PRIZE_CurrencyStructCount = buf.ReadShort();
            // Each entry is an int key followed by a long and an int that build the BigInt. A
            // non-positive count leaves the map null, and a repeated key makes Dictionary.Add
            // throw, stopping the read mid-row.
            if (PRIZE_CurrencyStructCount > 0)
            {
                PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < PRIZE_CurrencyStructCount; i++)
                {
                    PRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }

            //PRIZE_ItemStruct key-value
            PRIZE_CurrencyStructCount = buf.ReadShort();
            // The count variable is reused for the item map's own count, read fresh. Entries here
            // are two ints, key then amount, with the same null and duplicate rules.
            if (PRIZE_CurrencyStructCount > 0)
            {
                PRIZE_ItemStruct = new Dictionary<int, int>();
                for (int i = 0; i < PRIZE_CurrencyStructCount; i++)
                {
                    PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }

            return id;
        }
    }
}
