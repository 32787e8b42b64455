/*
 * Holds the session state of the gods-fight battle: the scoreboard, status and timer fields, and
 * prize tables built from DB records. GetPlayerData seeds the board from a server list plus a
 * synthesized entry for the local player. ScoreChange and NewPlayerAdd then update the board, and
 * each read through GetPlayerList, GetMyRank or GetMyData re-sorts the list and rewrites every
 * rankidx. Rank and survival prize lists are parsed on first request and kept in fields for later
 * calls. GodsFightPrizeInfo and GodsWarScoreData are the plain records handed to the UI.
 */
using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class GodsFightData : DataSingleton<GodsFightData>
    {
        /// <summary>
        /// Shared scoreboard; GetPlayerData replaces it with the caller's list object, so later
        /// edits also change that list.
        /// </summary>
        private List<GodsWarScoreData> Player = new List<GodsWarScoreData>();
        public GodsWarDB           db;
        private List<GodsFightPrizeInfo> RankPrize = new List<GodsFightPrizeInfo>();
        private List<GodsFightPrizeInfo> LifePrize = new List<GodsFightPrizeInfo>();
        public int status; //状态
        public int heroCount; //人数
        public int nextGivePrizeHeroCount;
        public int reviveCount;
        public long endTime; //结束时间
        public int score; //得分    
        /// <summary>
        /// Winner's hero id; GetFirst searches the board for it and returns null while it is unset.
        /// </summary>
        public HeroId first;
        public override void Initialize()
        {
            base.Initialize();
            // Settings record loaded with key 0 at initialization.
            db = DB.Get<GodsWarDB>(0);
        }
        public override void Clean()
        {
            base.Clean();
            Clear();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void GetData()
        {
        }

        public void Clear()
        {
        }

        public void GetPlayerData(List<GodsWarScoreData> ls)
        {
            // The caller's list is stored by reference and the local player's entry is appended to
            // it, taking its score from the current score field and a kill count of zero.
            Player = ls;
            var data = new GodsWarScoreData();
            data.heroId = GlobalModule.SelfData.HeroId;
            data.Frame = GlobalModule.SelfData.frameId;
            data.Head = GlobalModule.SelfData.headId;
            data.GuildName = GlobalModule.SelfData.guildName;
            data.TitleId = ManagedSingleton<AwakenData>.Ins.Stage;
            data.name = GlobalModule.SelfData.Name;
            data.score = score;
            data.killCount = 0;
            Player.Add((data));
        }

        public void ScoreChange(GodsWarScoreData temp)
        {
            // Copies score and kills onto the first board entry with the same hero id; an unknown
            // id changes nothing.
            foreach (var t in Player)
            {
                if (temp.heroId.Id == t.heroId.Id)
                {
                    t.score = temp.score;
                    t.killCount = temp.killCount;
                    break;
                }
            }

            // Refreshes the local score from the board after the update; this needs the local
            // player's entry to be on the board.
            var data = GetMyData();
            score = data.score;
        }

        public void NewPlayerAdd(GodsWarScoreData temp)
        {
            Player.Add(temp);
        }

        public List<GodsWarScoreData> GetPlayerList()
        {
            Player.Sort(Sort);
            for (int i = 0; i < Player.Count; i++)
            {
                Player[i].rankidx = i;
            }

            return Player;
        }

        public GodsWarScoreData GetFirst()
        {
            if (first != null)
            {
                for (int i = 0; i < Player.Count; i++)
                {
                    if (Player[i].heroId.Id == first.Id)
                    {
                        return Player[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Comparer: higher score first, then more kills, then smaller hero id. E.g. score 100 with
        /// 3 kills sorts before score 100 with 2 kills, and entries tied on both fall back to id
        /// order.
        /// </summary>
        public int Sort(GodsWarScoreData a, GodsWarScoreData b)
        {
            if (a.score > b.score) return -1;

            if (a.score < b.score) return 1;

            if (a.killCount > b.killCount) return -1;

            if (a.killCount < b.killCount) return 1;


            return a.heroId.Id - b.heroId.Id;
        }

        public int GetMyRank()
        {
            // Before an end time is set, rank 1 is reported without touching the board.
            if (endTime <= 0)
            {
                return 1;
            }

            Player.Sort(Sort);
            for (int i = 0; i < Player.Count; i++)
            {
                Player[i].rankidx = i;
            }

            foreach (var t in Player)
            {
                if (GlobalModule.SelfData.HeroId.Id == t.heroId.Id)
                {
                    // rankidx is zero-based, so the top entry reports 1; a result of 0 means the
                    // local player is not on the board.
                    return t.rankidx + 1;
                }
            }

            return 0;
        }

        public GodsWarScoreData GetMyData()
        {
            Player.Sort(Sort);
            for (int i = 0; i < Player.Count; i++)
            {
                Player[i].rankidx = i;
            }

            foreach (var t in Player)
            {
                if (GlobalModule.SelfData.HeroId.Id == t.heroId.Id)
                {
                    return t;
                }
            }

            return null;
        }

        public List<GodsFightPrizeInfo> GetRankPrizeLs()
        {
            // Cached after the first build; an empty table is rebuilt on every call.
            if (RankPrize.Count != 0)
            {
                return RankPrize;
            }

            var tempDic = DB.GetAll<GodsWarRankAwardDB>();
         
            foreach (var keyValuePair in tempDic)
            {
                //排名
                var tempInfo = new GodsFightPrizeInfo();
                tempInfo.type = 1;
                tempInfo.idx = keyValuePair.Value.id;
                // The ranks text holds min=max, e.g. "1=3" gives rankMin 1 and rankMax 3.
                var ranks = keyValuePair.Value.ranks.Split('=');
                tempInfo.rankMin = ranks[0].ToInt();
                tempInfo.rankMax = ranks[1].ToInt();
                // Silver and bound gold become entries with item ids 2 and 1 when non-zero.
                if (keyValuePair.Value.PRIZE_silver != 0)
                    tempInfo.prizeLs.Add(new ItemEntity(2,
                        keyValuePair.Value.PRIZE_silver));
                if (keyValuePair.Value.PRIZE_gold_bound != 0)
                    tempInfo.prizeLs.Add(new ItemEntity(1,
                        keyValuePair.Value.PRIZE_gold_bound));
                foreach (var t in keyValuePair.Value.PRIZE_item)
                {
                    if (t != null && !string.IsNullOrEmpty(t))
                    {
                        // Each prize entry is split on '_' and each half on '=', taking the value
                        // after '='; e.g. "x=1001_y=5" gives item 1001 with second value 5.
                        var temps = t.Split('_');
                        if (temps.Length != 0)
                        {
                            var temp = temps[0].Split('=')[1].ToInt();
                            var show = temps[1].Split('=')[1].ToInt();
                            tempInfo.prizeLs.Add(new ItemEntity(temp, show));
                        }
                    }
                }

                RankPrize.Add(tempInfo);
            }

            // Rank prize indexes follow the table's order.
            for (int i = 0; i < RankPrize.Count; i++)
            {
                RankPrize[i].rankidx = i;
            }

            return RankPrize;
        }

        public List<GodsFightPrizeInfo> GetLifePrizeLs()
        {
            if (LifePrize.Count != 0)
            {
                return LifePrize;
            }

            var tempDic = DB.GetAll<GodsWarSurvivalAwardDB>();
            var ls = new List<GodsFightPrizeInfo>();
            if (tempDic.Count == 0)
            {
                return LifePrize;
            }

            foreach (var keyValuePair in tempDic)
            {
                //生存
                var tempInfo = new GodsFightPrizeInfo();
                tempInfo.type = 0;
                tempInfo.idx = keyValuePair.Value.id;
                // The condition text is parsed like the ranks text, as min=max.
                var conditions = keyValuePair.Value.condition.Split('=');
                tempInfo.rankMin = conditions[0].ToInt();
                tempInfo.rankMax = conditions[1].ToInt();
                if (keyValuePair.Value.PRIZE_silver != 0)
                    tempInfo.prizeLs.Add(new ItemEntity(2,
                        keyValuePair.Value.PRIZE_silver));
                if (keyValuePair.Value.PRIZE_gold_bound != 0)
                    tempInfo.prizeLs.Add(new ItemEntity(1,
                        keyValuePair.Value.PRIZE_gold_bound));
                foreach (var t in keyValuePair.Value.PRIZE_item)
                {
                    if (t != null && !string.IsNullOrEmpty(t))
                    {
                        var temps = t.Split('_');
                        var temp = temps[0].Split('=')[1].ToInt();
                        var show = temps[1].Split('=')[1].ToInt();
                        tempInfo.prizeLs.Add(new ItemEntity(temp, show));
                    }
                }

                ls.Add(tempInfo);
            }

            // Survival rows are reversed before indexing, so rankidx 0 is the table's last row.
            ls.Reverse();
            for (int i = 0; i < ls.Count; i++)
            {
                ls[i].rankidx = i;
            }

            // The cache takes the list only after every row is built.
            LifePrize = ls;
            return LifePrize;
        }
    }

    public class GodsFightPrizeInfo
    {
        /// <summary>
        /// Position in the built prize list, assigned after building.
        /// </summary>
        public int rankidx;
        public int idx;
        /// <summary>
        /// 1 for rank prizes and 0 for survival prizes, as set by the two builders.
        /// </summary>
        public int type;
        /// <summary>
        /// Bounds parsed from the table's min=max text; for survival rows they hold the condition
        /// values.
        /// </summary>
        public int rankMin;
        public int rankMax;

        public List<ItemEntity> prizeLs = new List<ItemEntity>();
    }

    public class GodsWarScoreData
    {
        public HeroId heroId;
        /// <summary>
        /// Zero-based board position, rewritten by each sorting read.
        /// </summary>
        public int rankidx;
        public int Frame;
        public int Head;
        public string GuildName;
        public int TitleId;
        public string name;
        public int killCount;
        public int score;
    }
}
