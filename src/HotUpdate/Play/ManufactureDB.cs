/*
 * Holds one manufacture recipe row read from a ByteBuf and derives two values from its strings on
 * demand. Costs merges the pieces of specialCost with costEquip into one map. ItemId takes an id
 * from the item string. Both cache their result in public fields and need Read to have run first.
 */
using System.Collections.Generic;
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ManufactureDB : IDB
    {
        public int id
        {
            get;
            set;
        }

        public int firstTypeId
        {
            get;
            set;
        }

        public int secondTypeId
        {
            get;
            set;
        }

        public int thirdTypeId
        {
            get;
            set;
        }

        public int raceId
        {
            get;
            set;
        }

        public string item
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string specialCost
        {
            get;
            set;
        }

        public int costEquip
        {
            get;
            set;
        }

        public int COST_silver
        {
            get;
            set;
        }

        public int sucPer
        {
            get;
            set;
        }

        public int canUseMedicine
        {
            get;
            set;
        }

        public Dictionary<int, int> costs;
        public int itemId;

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            firstTypeId = buf.ReadInt();
            secondTypeId = buf.ReadInt();
            thirdTypeId = buf.ReadInt();
            raceId = buf.ReadInt();
            item = buf.ReadUTFString();
            name = buf.ReadUTFString();
            specialCost = buf.ReadUTFString();
            costEquip = buf.ReadInt();
            COST_silver = buf.ReadInt();
            sucPer = buf.ReadInt();
            canUseMedicine = buf.ReadInt();
            return id;
        }

        public ManufactureDB()
        {
        }

        public Dictionary<int, int> Costs
        {
            get
            {
                if (costs == null)
                {
                    costs = new();
                    // Pieces are split on '_' and empty ones are skipped, so an empty specialCost
                    // yields only the costEquip entry. Each non-empty piece must contain '=', or
                    // indexing [1] throws.
                    foreach (var cost in specialCost.Split('_'))
                    {
                        if (!string.IsNullOrEmpty(cost))
                        {
                            int key = cost.Split('=')[0].ToInt();
                            int value = cost.Split('=')[1].ToInt();
                            costs.Add(key, value);
                        }
                    }

                    // costEquip is added with amount 1 after the special costs. If it also appears
                    // in specialCost, or two pieces share a key, Dictionary.Add throws. Example:
                    // "100=2_200=5" with costEquip 300 gives {100:2, 200:5, 300:1}.
                    costs.Add(costEquip, 1);
                }

                return costs;
            }
        }

        public int ItemId
        {
            get
            {
                // 0 doubles as "not yet computed", so a parsed id of 0 is parsed again on every
                // access. The id is the second '='-separated part of the first '_' piece, so
                // "3=5001_4=6" gives 5001.
                if (itemId == 0)
                {
                    var item3 = item.Split('_');
                    itemId = item3[0].Split('=')[1].ToInt();
                }

                return itemId;
            }
        }
    }
}
