/*
 * Holds the player's guild drinking state: wine slots with an attribute and a lock flag, and how
 * many drinks were taken today. Remaining drinks are the guild's daily allowance minus DrinkCount.
 * InitHd registers CheckHD with HDManager, tied to the guild get, drink, lock and leave events.
 * CheckHD returns true when the player is in a guild, has drinks left, and not every slot is
 * locked. GuildWineInfo maps a slot's value to a quality tier using the shared WinePools table.
 */
using System.Collections.Generic;
using AOT;
namespace HotUpdate.Play
{
    public class GuildWineData : DataSingleton<GuildWineData>
    {
        /// <summary>
        /// Static cache filled on first access to WinePools and shared by every GuildWineInfo.
        /// </summary>
        static Dictionary<int, WinePoolDB> winePools;
        public GuildWineInfo[] GuildWineArr { get; set; }
        public int DrinkCount { get; set; }
        /// <summary>
        /// Drinks left today; for example, a dailyDrink of 3 with DrinkCount 1 gives 2.
        /// </summary>
        public int HoldDrinkCount => ManagedSingleton<GuildInfoData>.Ins.GuildDB.dailyDrink - DrinkCount;

        public static Dictionary<int, WinePoolDB> WinePools
        {
            get
            {
                if (winePools == null)
                {
                    winePools = DB.GetAll<WinePoolDB>();
                }
                return winePools;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            InitHd();
            GuildWineArr = new GuildWineInfo[ManagedSingleton<GuildInfoData>.Ins.GuildDB.drinkRandomCount];
        }

        /// <summary>
        /// Allocates the slot array on demand, sized to drinkRandomCount, then creates or
        /// overwrites the slot at index, including its lock flag.
        /// </summary>
        public void SetGuildWineArr(int index, int attrType, long attr, bool locked)
        {
            if (GuildWineArr == null)
            {
                GuildWineArr = new GuildWineInfo[ManagedSingleton<GuildInfoData>.Ins.GuildDB.drinkRandomCount];
            }
            if (GuildWineArr[index] == null)
            {
                GuildWineArr[index] = new GuildWineInfo(attrType, attr, locked);
            }
            else
            {
                GuildWineArr[index].attrType = attrType;
                GuildWineArr[index].attr = attr;
                GuildWineArr[index].locked = locked;
            }
        }


        /// <summary>
        /// Updates a slot's attribute without touching its lock flag. The array must already exist.
        /// </summary>
        public void SetGuildWineArr(int index, int attrType, long attr)
        {
            if (GuildWineArr[index] == null)
            {
                GuildWineArr[index] = new GuildWineInfo(attrType, attr, false);
            }
            else
            {
                GuildWineArr[index].attrType = attrType;
                GuildWineArr[index].attr = attr;
            }
        }

        /// <summary>
        /// A null slot counts as unlocked. A zero-length array returns true.
        /// </summary>
        public bool CheckAllLock()
        {
            bool allLock = true;
            foreach (var item in GuildWineArr)
            {
                if (item == null || item.locked == false)
                {
                    allLock = false;
                    break;
                }
            }
            return allLock;
        }

        void InitHd()
        {
            var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(69L), HDManager.GetHDID(73L), CheckHD);
            node.RegisterEvent(EventId.Guild_Get_Ok);
            node.RegisterEvent(EventId.Guild_Drink_Lock_Ok);
            node.RegisterEvent(EventId.Guild_Drink_Ok);
            node.RegisterEvent(EventId.Guild_Leave_Ok);
        }

        public bool CheckHD()
        {
            // A null guild ID means no guild. With no slot array yet and drinks left, the check
            // still returns true.
            if (ManagedSingleton<GuildInfoData>.Ins.ID != null && HoldDrinkCount > 0)
            {
                if (GuildWineArr == null)
                {
                    return true;
                }
                else
                {
                    if (CheckAllLock())
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class GuildWineInfo
    {
        public int attrType;
        public long attr;
        public bool locked;
        public GuildWineInfo(int attrType, long attr, bool locked)
        {
            this.attrType = attrType;
            this.attr = attr;
            this.locked = locked;
        }
        /// <summary>
        /// Each db.value entry is an inclusive "min=max" range. The index of the first range
        /// containing attr is returned; for ranges "1=10" and "11=20", an attr of 15 gives 1. An
        /// unknown attrType or no match gives 0.
        /// </summary>
        public int GetQuality()
        {
            if (GuildWineData.WinePools.TryGetValue(attrType, out WinePoolDB db))
            {
                for (int i = 0; i < db.value.Length; i++)
                {
                    int[] range = StringExtensions.ToIntArr(db.value[i], '=');
                    if (range[0] <= attr && range[1] >= attr)
                    {
                        return i;
                    }
                }
            }
            return 0;
        }
    }
}
