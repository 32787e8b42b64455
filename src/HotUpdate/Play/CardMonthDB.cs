/*
 * Holds one card offer row: identity and sale settings, four prize maps, and a long run of bonus
 * fields, all decoded in sequence by Read. The maps are read in a fixed order: one-time currency
 * and items, then daily currency and items. Each has its own short count, and a map whose count is
 * zero or below stays null. After the maps come two strings, then a block of int counters with one
 * string among them, eight more ints and a closing string. Nothing in the data marks field
 * boundaries, so the reads must follow the writer's order exactly.
 */
using System.Collections.Generic;
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CardMonthDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public int type
        {
            get;
            set;
        }

        public int targetCard
        {
            get;
            set;
        }

        public string typeName
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string change_img_name
        {
            get;
            set;
        }

        public int rmb
        {
            get;
            set;
        }

        public string sellTime
        {
            get;
            set;
        }

        public int open
        {
            get;
            set;
        }

        public int expireDay
        {
            get;
            set;
        }

        public int PRIZE_vip_exp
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

        public Dictionary<int, BigInt> DAILYPRIZE_CurrencyStruct
        {
            get;
            set;
        }

        public Dictionary<int, int> DAILYPRIZE_ItemStruct
        {
            get;
            set;
        }

        public string Privilege
        {
            get;
            set;
        }

        public string privilegeTypes
        {
            get;
            set;
        }

        public int addDiamondTimes
        {
            get;
            set;
        }

        public int addSilverTimes
        {
            get;
            set;
        }

        public int addSpellTimes
        {
            get;
            set;
        }

        public int addPetTimes
        {
            get;
            set;
        }

        public int addGodProtectTimes
        {
            get;
            set;
        }

        /// <summary>
        /// Declared as a string, unlike the other add...Times counters, so it is stored unparsed.
        /// </summary>
        public string addWuxingTimes
        {
            get;
            set;
        }

        public int addRuneTimes
        {
            get;
            set;
        }

        public int addPokerTimes
        {
            get;
            set;
        }

        public int addNecklaceTimes
        {
            get;
            set;
        }

        public int subSilverPer
        {
            get;
            set;
        }

        public int addRoleExpPer
        {
            get;
            set;
        }

        public int addOfflinePer
        {
            get;
            set;
        }

        public int addMainTaskPer
        {
            get;
            set;
        }

        public int addDailyTaskPer
        {
            get;
            set;
        }

        public int addWuXingHurtPer
        {
            get;
            set;
        }

        public int addPokerFragmentPer
        {
            get;
            set;
        }

        public int bossChallengeTime
        {
            get;
            set;
        }

        public string addAdTimes
        {
            get;
            set;
        }


        /// <summary>
        /// Reads ten header fields and PRIZE_vip_exp before the maps.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            type = buf.ReadInt();
            targetCard = buf.ReadInt();
            typeName = buf.ReadUTFString();
            name = buf.ReadUTFString();
            change_img_name = buf.ReadUTFString();
            rmb = buf.ReadInt();
            sellTime = buf.ReadUTFString();
            open = buf.ReadInt();
            expireDay = buf.ReadInt();

            PRIZE_vip_exp = buf.ReadInt();

            //PRIZE_CurrencyStruct key-value
            short PRIZE_CurrencyStructCount = buf.ReadShort();
            // Currency entries read an int key, then a long and an int that the BigInt constructor
            // receives left to right. A repeated key makes Dictionary.Add throw and leaves the
            // remaining fields unread.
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
            // The same local count holds each later map's count in turn, each read fresh from the
            // buffer. Item entries are two ints, key then amount.
            if (PRIZE_CurrencyStructCount > 0)
            {
                PRIZE_ItemStruct = new Dictionary<int, int>();
                for (int i = 0; i < PRIZE_CurrencyStructCount; i++)
                {
                    PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }

            //DAILYPRIZE_CurrencyStruct key-value
            PRIZE_CurrencyStructCount = buf.ReadShort();
            // The daily maps mirror the layouts of the one-time maps and are filled only when
            // their own counts are positive. So a row can have one-time prizes and null daily
            // ones, or the reverse.
            if (PRIZE_CurrencyStructCount > 0)
            {
                DAILYPRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < PRIZE_CurrencyStructCount; i++)
                {
                    DAILYPRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }

            //DAILYPRIZE_ItemStruct key-value
            PRIZE_CurrencyStructCount = buf.ReadShort();
            if (PRIZE_CurrencyStructCount > 0)
            {
                DAILYPRIZE_ItemStruct = new Dictionary<int, int>();
                for (int i = 0; i < PRIZE_CurrencyStructCount; i++)
                {
                    DAILYPRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }

            // Privilege and privilegeTypes are kept as raw strings, and nothing here parses them.
            Privilege = buf.ReadUTFString();

            privilegeTypes = buf.ReadUTFString();

            addDiamondTimes = buf.ReadInt();

            addSilverTimes = buf.ReadInt();

            addSpellTimes = buf.ReadInt();

            addPetTimes = buf.ReadInt();

            addGodProtectTimes = buf.ReadInt();

            // addWuxingTimes is a string while its neighbours are ints. Reading it with ReadInt
            // would consume different bytes and misalign every field after it.
            addWuxingTimes = buf.ReadUTFString();
            addRuneTimes = buf.ReadInt();
            addPokerTimes = buf.ReadInt();
            addNecklaceTimes = buf.ReadInt();

            // Eight ints follow in this exact order, ending with bossChallengeTime.
            subSilverPer = buf.ReadInt();
            addRoleExpPer = buf.ReadInt();
            addOfflinePer = buf.ReadInt();
            addMainTaskPer = buf.ReadInt();
            addDailyTaskPer = buf.ReadInt();
            addWuXingHurtPer = buf.ReadInt();
            addPokerFragmentPer = buf.ReadInt();
            bossChallengeTime = buf.ReadInt();
            // addAdTimes, also a string, is the last value of the row.
            addAdTimes = buf.ReadUTFString();

            return id;
        }
    }
}
