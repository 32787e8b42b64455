/*
 * Defines the client's record for one player shown in the friend, blacklist, request, search and
 * recommend lists, which FriendResponser.ReadFriendInfo fills, and the comparer FriendData uses to
 * order its lists.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class FriendInfo
    {
        public HeroId heroId;
        public string name;
        public int level;
        public int headId;
        public int frameId;
        public int vip;
        public int WearTitle;
        public int mainDungeonLayer;
        public int mainDungeonWave;
        public int teamUpStage;
        public int meridianStage;
        public int zoneID;
        public bool blackListed;
        public bool online;
        public BigInt Power;
        public GuildId guildId;
        public string guildName;
        public int awaken;

        public int sectionId;
        /// <summary>
        /// Overwrites this object's fields from info so the entry updates in place. WearTitle,
        /// teamUpStage, meridianStage and zoneID are not among the copied fields and keep their
        /// values.
        /// </summary>
        public void Copy(FriendInfo info)
        {
            heroId = info.heroId;
            name = info.name;
            level = info.level;
            headId = info.headId;
            frameId = info.frameId;
            vip = info.vip;
            Power = info.Power;
            mainDungeonLayer = info.mainDungeonLayer;
            mainDungeonWave = info.mainDungeonWave;
            blackListed = info.blackListed;
            online = info.online;
            guildId = info.guildId;
            guildName = info.guildName;
            awaken = info.awaken;
            sectionId = info.sectionId;
        }
    }

    public class FriendInfoComparer : IComparer<FriendInfo>
    {
        /// <summary>
        /// Puts online players before offline ones, then orders by mainDungeonLayer descending and
        /// breaks ties by mainDungeonWave descending. For two online players on layers 3 and 5, the
        /// one on 5 comes first; on the same layer, wave 7 comes before wave 2.
        /// </summary>
        public int Compare(FriendInfo x, FriendInfo y)
        {
            if (x.online != y.online)
            {
                if (x.online)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            if (x.mainDungeonLayer != y.mainDungeonLayer)
            {
                // The CompareTo arguments are swapped to give descending order.
                return y.mainDungeonLayer.CompareTo(x.mainDungeonLayer);
            }
            else
            {
                return y.mainDungeonWave.CompareTo(x.mainDungeonWave);
            }
        }
    }
}
