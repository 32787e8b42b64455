/*
 * Keeps the guilds shown on the join page as one shared list and orders it for display.
 * GuildListSort does the ordering, and GuildInfo is the plain record for each entry.
 */
using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    
    public class GuildCreateData : DataSingleton<GuildCreateData>
    {
        /// <summary>
        /// Null until GetGuildList first runs, which then creates it.
        /// </summary>
        private List<GuildInfo> guildList ;

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Creates an empty list on the first call, then sorts it in place and returns the same
        /// instance each time, so every caller sees the same ordered list.
        /// </summary>
        public List<GuildInfo> GetGuildList()
        {
            if (guildList == null)
            {
                guildList = new List<GuildInfo>();
            }

            guildList.Sort(GuildListSort);
            return guildList;
        }

        /// <summary>
        /// Orders by level, highest first, then by powerValue, highest first. For example, levels 5
        /// and 3 put the level-5 guild first. Power is compared by the sign of its long difference
        /// rather than returning that difference, which would not fit the int result.
        /// </summary>
        public int GuildListSort(GuildInfo a, GuildInfo b)
        {
            if (b.level != a.level)
            {
                return b.level - a.level;
            }

            long power = b.powerValue - a.powerValue;
            if (power > 0)
            {
                return 1;
            }
            else if (power < 0)
            {
                return -1;
            }

            return 0;
        }
    }

    /// <summary>
    /// One guild entry. RefreshList filters on name, joinLayer and joinMode, and GuildItem renders
    /// totem, level, memberCount and joinLayer.
    /// </summary>
    public class GuildInfo
    {
        public GuildId guildId;
        public int index;
        public string name;
        public int totem;
        public int level;
        public int memberCount;
        public long powerValue;
        public EJoinGuildMode joinMode;
        public long joinLayer;
        public string guildNotice;
        public HeroId leaderID;
        public string leaderName;
        public int leaderRace;
        public int leaderFrame;
        public int isApplyed;
        public long expiredTime;
    }
}
