/*
 * Holds one arena rank award row. Read fills it from a ByteBuf field by field, in a fixed order
 * that has to match the order the values were written.
 */
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class Arena3V3RankAwardDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public string section
        {
            get;
            set;
        }

        public string ranks
        {
            get;
            set;
        }

        public int name
        {
            get;
            set;
        }

        public int PRIZE_silver
        {
            get;
            set;
        }

        public int PRIZE_gold_bound
        {
            get;
            set;
        }

        public int PRIZE_prestige
        {
            get;
            set;
        }

        public string[] PRIZE_item
        {
            get;
            set;
        }

        public string champion_model
        {
            get;
            set;
        }

        public string champion_weapon_model
        {
            get;
            set;
        }

        public string champion_model_name
        {
            get;
            set;
        }


        /// <summary>
        /// Each read advances the buffer, so the fields must be read strictly in this sequence.
        /// Reordering, adding or removing a single read shifts every later field and misreads the
        /// rest of the row. Returns the id read first.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            section = buf.ReadUTFString();
            ranks = buf.ReadUTFString();
            name = buf.ReadInt();

            PRIZE_silver = buf.ReadInt();

            PRIZE_gold_bound = buf.ReadInt();

            PRIZE_prestige = buf.ReadInt();

            //PRIZE_item
            short PRIZE_itemCount = buf.ReadShort();
            // A count of zero or below leaves PRIZE_item untouched, so on a fresh object it stays
            // null rather than becoming an empty array, and callers must check for null. A count
            // of 2 reads exactly two strings before champion_model.
            if (PRIZE_itemCount > 0)
            {
                PRIZE_item = new string[PRIZE_itemCount];
                for (int i = 0; i < PRIZE_itemCount; i++)
                {
                    PRIZE_item[i] = buf.ReadUTFString();
                }
            }

            champion_model = buf.ReadUTFString();

            champion_weapon_model = buf.ReadUTFString();

            champion_model_name = buf.ReadUTFString();

            return id;
        }
    }
}
