/*
 * Holds the client-side state of a guild stronghold battle and the per-stronghold objects that
 * state is built from. InitData parses the battle config tables once, and Clean resets everything
 * so they can be parsed again. StrongholdInfo.Decode reads one stronghold from the server buffer.
 * As it reads, it registers walks, guild colours and the player's own home base on the singleton.
 * StrongholdWalkInfo and StrongholdInfo then run timers to move heroes between strongholds and to
 * regenerate guard HP one point per tick, raising events for each change. Times compared with
 * ServerTime.Ins.Time are in milliseconds, and they are scaled by 0.001 before being passed to
 * Timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AOT;
using Proto;
using HotUpdate.Socket;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// Singleton store for the stronghold battle: config parsed from the DB tables, the decoded
    /// strongholds keyed by id, and lists of walks and fights that span all strongholds.
    /// </summary>
    public class StrongholdData : DataSingleton<StrongholdData>
    {
        public Dictionary<int, StrongpointDB> Data { get; set; }
        public int Round { get; set; }
        public bool IsSignUp { get; set; }
        public bool HasLastSeason { get; set; }
        public Dictionary<int, Color> ColorSource = new();
        /// <summary>
        /// True once at least one stronghold has been decoded into StrongholdDict.
        /// </summary>
        public bool HasCurSeason => ManagedSingleton<StrongholdData>.Ins.StrongholdDict.Count > 0;
        public int Score { get; set; }
        public int BeatCount { get; set; }
        public StrongpointBattleDB Db { get; set; }
        /// <summary>
        /// Maps a guild id, packed to a long, to a colour id; ColorSource turns that colour id into
        /// a Color.
        /// </summary>
        public Dictionary<long, int> GuildColorDict { get; set; } = new();

        public Dictionary<int, StrongholdInfo> StrongholdDict { get; set; } = new();
        public Dictionary<long, BigInt> HeroPower { get; set; } = new();
        public Dictionary<long, HeroProfileProto> HeroInfo { get; set; } = new();
        public bool AutoFightGuard { get; set; } = true;
        public Dictionary<int, int> ScorePrize { get; set; } = new();
        public Dictionary<int, int> DiamondPrize { get; set; } = new();
        public Dictionary<int, StrongholdActorInfo> actorDict { get; set; } = new();
        public int[] Occupy_score { get; set; }
        public int[] StrongholdHp { get; set; }
        public int GuardHpTime;
        public int costItemId;
        /// <summary>
        /// Seconds between guard HP ticks; both the one-shot delay and the loop interval in
        /// StrongholdInfo use this value.
        /// </summary>
        public int costItemCount; // 复活消耗的道具

        /// <summary>
        /// Seconds between actor HP recoveries, from the minutes value in actorHpTime multiplied by
        /// 60.
        /// </summary>
        public int actorRecoverInterval;
        public int actorRecoverHp;

        public int garrisonCount;

        public List<StrongholdTeamInfo> GarrisonTeam { get; set; } = new();

        private int curStrongholdId;
        public int CurStrongholdId => CurStronghold.db.id;
        public StrongholdTeamInfo AttactTeam;

        public List<StrongholdWalkInfo> WalkInfoList { get; set; } = new();

        public List<StrongholdFightInfo> FightInfoList { get; set; } = new();

        public LimitActivityItem ActivityItem { get; set; }

        public StrongholdInfo CurStronghold
        {
            // Finds the stronghold the player is involved in by checking, for each stronghold in
            // dictionary order, its attack list, stay list, fights and walks. In a fight the
            // player counts as the guard only when isGuard is false, because guardInfo is read
            // only in that case. When no stronghold matches, it falls back to the player's home
            // base.
            get
            {
                foreach (var item in StrongholdDict.Values)
                {
                    if (item.attackList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.Id)))
                    {
                        return item;
                    }

                    if (item.stayPlayer.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.Id)))
                    {
                        return item;
                    }

                    if (item.fightList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.attackInfo.Id) ||
                                                   (!x.isGuard &&
                                                    GlobalModule.SelfData.HeroId.IsSame(x.guardInfo.Id))))
                    {
                        return item;
                    }

                    if (item.walkList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.hero.Id)))
                    {
                        return item;
                    }
                }

                return OriginalStronghold;
            }
        }

        public StrongholdInfo OriginalStronghold { get; set; }

        /// <summary>
        /// The player is only watching when their own home base has been taken by another guild.
        /// </summary>
        public bool IsWatching => OriginalStronghold != null && OriginalStronghold.homeBase.occupied;
        public bool InSafeTime => ServerTime.Ins.Time < SafeEndTime;
        /// <summary>
        /// Absolute end of the safe period in server milliseconds, set by CheckSafeTime.
        /// </summary>
        public long SafeEndTime;
        public bool IsWalking =>
            WalkInfoList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.hero.Id));

        public bool IsFighting =>
            FightInfoList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.attackInfo.Id) ||
                                      (!x.isGuard && GlobalModule.SelfData.HeroId.IsSame(x.guardInfo.Id)));

        public bool InitedData { get; set; }
        public long GuildScore { get; set; }
        public int GuildOccupyCount { get; set; }
        public int Diamond { get; set; }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Resets the grid, the prize tables and the colour table, and clears InitedData, so the
        /// next InitData call repopulates the dictionaries with Add without duplicate-key errors.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            InitedData = false;
            StrongholdGridMgr.Ins.Clear();
            DiamondPrize.Clear();
            ScorePrize.Clear();
            ColorSource.Clear();
            Clear();
        }

        public void Clear()
        {
            FightInfoList.Clear();
            // Loops backwards because Remove deletes the entry from WalkInfoList while the loop
            // runs; Remove does nothing for a walk that is not moving.
            for (int i = WalkInfoList.Count - 1; i >= 0; i--)
            {
                WalkInfoList[i].Remove();
            }

            StrongholdDict.Clear();
            GarrisonTeam.Clear();
            AttactTeam = null;
        }

        /// <summary>
        /// Runs once per InitedData cycle. It must finish before any StrongholdInfo is constructed,
        /// because the constructor indexes StrongholdHp.
        /// </summary>
        public void InitData()
        {
            if (InitedData)
            {
                return;
            }

            InitedData = true;
            Data = DB.GetAll<StrongpointDB>();
            Db = DB.Get<StrongpointBattleDB>(1);
            StrongholdGridMgr.Ins.Initialize();
            // REVIVE_COST_item holds the item id and the count as its first two integers.
            var costItemInfo = Db.REVIVE_COST_item.ToIntArr('=');
            costItemId = costItemInfo[0];
            costItemCount = costItemInfo[1];

            // Each '_' separated entry gives a key, then a score, then diamonds. For example,
            // "1=10=5" sets ScorePrize[1]=10 and DiamondPrize[1]=5. A repeated key makes Add
            // throw.
            string[] unitPrizeArr = Db.unit_prize.Split('_');
            foreach (string s in unitPrizeArr)
            {
                int[] arr = s.ToIntArr('=');
                DiamondPrize.Add(arr[0], arr[2]);
                ScorePrize.Add(arr[0], arr[1]);
            }

            Occupy_score = Db.occupy_score.ToIntArr('=');
            StrongholdHp = Db.guardHp.ToIntArr('=');
            GuardHpTime = Db.guardHpTime;
            // actorHpTime holds minutes and an HP amount. For example, "5=10" gives an interval of
            // 300 seconds and recovers 10 HP.
            var actorHpInfo = Db.actorHpTime.ToIntArr('=');
            actorRecoverInterval = actorHpInfo[0] * 60;
            actorRecoverHp = actorHpInfo[1];
            ActivityItem = ManagedSingleton<ActivityData>.Ins.GetLimitActivityItem(12);
            foreach (var item in DB.GetAll<StrongholdColorDB>())
            {
                ColorSource.Add(item.Key, ColorUtil.HexToColor(item.Value.color));
            }
        }

        public StrongpointDB GetStrongpointDB(int id)
        {
            if (ManagedSingleton<StrongholdData>.Ins.Data.TryGetValue(id, out var db))
            {
                return db;
            }

            return null;
        }

        public RankInfo CurRankInfo { get; set; } = new();
        public RankInfo LastRankInfo { get; set; } = new();

        /// <summary>
        /// Returns the cached current-season guild rank only if it was updated within the last 3000
        /// ms. Otherwise it requests ranks 1 to 100 and returns null, so callers must handle null
        /// and read the value again later.
        /// </summary>
        public RankInfo GetCurGuildRankInfo()
        {
            if (CurRankInfo == null || ServerTime.Ins.Time - CurRankInfo.updateTime > 3000)
            {
                StrongholdRequester.Ins.OnStrongholdBattleGuildRank(true, 1, 100);
                return null;
            }

            return CurRankInfo;
        }

        /// <summary>
        /// Same 3000 ms freshness rule as GetCurGuildRankInfo, for the previous season's ranking.
        /// </summary>
        public RankInfo GetLastGuildRankInfo()
        {
            if (LastRankInfo == null || ServerTime.Ins.Time - LastRankInfo.updateTime > 3000)
            {
                StrongholdRequester.Ins.OnStrongholdBattleGuildRank(false, 1, 100);
                return null;
            }

            return LastRankInfo;
        }

        /// <summary>
        /// Starts every decoded walk that is not yet moving, since Decode only registers walks and
        /// never starts them.
        /// </summary>
        public void StartAllWalk()
        {
            for (int i = WalkInfoList.Count - 1; i >= 0; i--)
            {
                StrongholdWalkInfo info = WalkInfoList[i];
                if (!info.isMoving)
                {
                    info.Start();
                }
            }
        }

        /// <summary>
        /// A team is still usable if any of its members has HP above zero. An empty array counts as
        /// defeated.
        /// </summary>
        public bool CheckTeam(StrongpointTeamActorProto[] team)
        {
            for (int i = 0; i < team.Length; i++)
            {
                if (team[i].CurHp > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only acts while the activity is in the Start state. The safe period runs from the first
        /// start time for safeTime minutes; for example, 10 minutes gives start + 600000 ms. If
        /// that period has not ended, a one-shot timer raises StrongholdSafeEnd at the end.
        /// </summary>
        public void CheckSafeTime()
        {
            if (ActivityItem.State == EActivityState.Start)
            {
                long startTime = ActivityItem.startTime[0];
                SafeEndTime = startTime + Db.safeTime * 60 * 1000;
                if (InSafeTime)
                {
                    Timer.Once((SafeEndTime - ServerTime.Ins.Time) * 0.001f, OnSafeEnd);
                }
            }
        }

        /// <summary>
        /// Sends an attack request for the current stronghold only when auto-fight is on and the
        /// stronghold belongs to another guild. It must have no garrison and no attacker from
        /// another guild, and the player must not already be attacking in a fight there. The
        /// player's stronghold energy must also be at least atk_guard_energy.
        /// </summary>
        public void CheckAutoAttack()
        {
            if (ManagedSingleton<StrongholdData>.Ins.AutoFightGuard && !CurStronghold.IsSelf &&
                CurStronghold.garrisonList.Count == 0)
            {
                if (!CurStronghold.attackList.Exists(x => !ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(x.Gid)))
                {
                    if (!CurStronghold.fightList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.attackInfo.Id)))
                    {
                        if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.StrongholdEnergy).ToInt() >=
                            ManagedSingleton<StrongholdData>.Ins.Db.atk_guard_energy)
                        {
                            StrongholdRequester.Ins.OnStrongholdFight(CurStronghold.db.id, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// While watching, nothing is in range. Otherwise the home base itself is in range, and any
        /// other stronghold is in range if its grid distance from the home base is at most
        /// circle_radius.
        /// </summary>
        public bool CheckStrongholdInRange(StrongholdInfo info)
        {
            if (IsWatching)
            {
                return false;
            }

            if (info == OriginalStronghold)
            {
                return true;
            }

            return OriginalStronghold.cell.GetDistance(info.cell) <= Db.circle_radius;
        }

        /// <summary>
        /// Runs A* from the player's current stronghold to the target. If either end belongs to the
        /// player's guild, that path is returned unchanged.
        /// </summary>
        public List<StrongholdCell> GetWalkPath(StrongholdInfo to)
        {
            List<StrongholdCell> paths = new List<StrongholdCell>();
            StrongholdCell from = ManagedSingleton<StrongholdData>.Ins.CurStronghold.cell;
            StrongholdCell toCell = StrongholdGridMgr.Ins.GetCell(to.db.id);
            if (from.info.IsSelf || toCell.info.IsSelf) // 如果是自己的据点，那么无需判断是否被自己的领地包围
            {
                paths = StrongholdAStar.Find(from, toCell);
                return paths;
            }

            // For a route between two strongholds of other guilds, the path is kept only if A*
            // from at least one of the player's own strongholds can also reach the target.
            // Otherwise an empty list is returned.
            paths = StrongholdAStar.Find(from, toCell);
            if (paths.Count > 0)
            {
                bool isNear = false;
                foreach (var item in StrongholdDict.Values)
                {
                    if (item.IsSelf)
                    {
                        var path = StrongholdAStar.Find(item.cell, toCell);
                        if (path.Count > 0)
                        {
                            isNear = true;
                            break;
                        }
                    }
                }

                if (!isNear)
                {
                    paths.Clear();
                }
            }

            return paths;
        }

        public bool HasReviveActor()
        {
            foreach (var item in actorDict.Values)
            {
                if (item.isDead)
                {
                    return true;
                }
            }

            return false;
        }

        public void OnSafeEnd()
        {
            EventModule.Ins.TriggerEvent(EventId.StrongholdSafeEnd);
        }

        public StrongholdInfo GetStronghold(int id)
        {
            if (StrongholdDict.TryGetValue(id, out var info))
            {
                return info;
            }

            return null;
        }

        /// <summary>
        /// Formats the hero's stored power, or returns an empty string when the hero has no entry.
        /// </summary>
        public string GetMaxPower(long heroId)
        {
            if (HeroPower.TryGetValue(heroId, out var info))
            {
                return info.ToString(2, false);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gathers the ids of every hero on every stronghold and asks the server for their base
        /// info. It does nothing unless the activity is running. A hero listed in several places is
        /// sent more than once.
        /// </summary>
        public void GetAllHeroInfo()
        {
            if (ActivityItem.State != EActivityState.Start)
            {
                return;
            }

            var list = new List<HeroIDProto>();
            foreach (StrongholdInfo item in StrongholdDict.Values)
            {
                list.AddRange(item.stayPlayer.ConvertAll(x => x.Id));
                list.AddRange(item.garrisonList.ConvertAll(x => x.Id));
                list.AddRange(item.walkList.ConvertAll(x => x.hero.Id));
                list.AddRange(item.attackList.ConvertAll(x => x.Id));
                // Guard-only fights carry no guardInfo, so only the attacker is collected from
                // them.
                for (int i = 0; i < item.fightList.Count; i++)
                {
                    list.Add(item.fightList[i].attackInfo.Id);
                    if (!item.fightList[i].isGuard)
                    {
                        list.Add(item.fightList[i].guardInfo.Id);
                    }
                }
            }

            StrongholdRequester.Ins.OnStrongholdBattleHeroBaseInfo(list);
        }

        /// <summary>
        /// Copies the frame, title and head from the cached profile with the same packed id onto
        /// the incoming proto; protos with no cached entry are left unchanged.
        /// </summary>
        public void UpdateHeroInfo(HeroProfileProto proto)
        {
            long id = HeroId.ToLong(proto.Id.HeroID, proto.Id.PlatformID, proto.Id.ServerID);
            if (HeroInfo.TryGetValue(id, out var info))
            {
                proto.FrameID = info.FrameID;
                proto.WearTitle = info.WearTitle;
                proto.FrameID = info.FrameID;
                proto.HeadID = info.HeadID;
            }
        }


        /// <summary>
        /// The first colour registered for a guild is kept; later calls for the same guild are
        /// ignored.
        /// </summary>
        public void SetGuildColor(GuildId gid, int id)
        {
            long guildId = gid.ToLong();
            if (!GuildColorDict.ContainsKey(guildId))
            {
                GuildColorDict.Add(guildId, id);
            }
        }

        /// <summary>
        /// Falls back to white when the guild has no colour id or the id has no colour in
        /// ColorSource.
        /// </summary>
        public Color GetGuildColor(GuildId gid)
        {
            long guildId = gid.ToLong();
            if (GuildColorDict.TryGetValue(guildId, out var id))
            {
                if (ColorSource.TryGetValue(id, out var color))
                {
                    return color;
                }
            }

            return Color.white;
        }

        /// <summary>
        /// Creates the actor entry on first request, using the configured recovery interval and HP
        /// and an auto-revive delay of autoReviveDelay minutes converted to seconds, and caches it
        /// for later calls.
        /// </summary>
        public StrongholdActorInfo GetStrongholdActorInfo(int actorId)
        {
            if (!actorDict.TryGetValue(actorId, out var info))
            {
                info = new StrongholdActorInfo(actorId, actorRecoverInterval, actorRecoverHp,
                    Db.autoReviveDelay * 60);
                actorDict.Add(actorId, info);
            }

            return info;
        }

        public string GetStrongholdName(int strongholdId)
        {
            var info = GetStronghold(strongholdId);
            return GetStrongholdName(info);
        }

        public List<StrongholdActorInfo> GetDeadActor()
        {
            List<StrongholdActorInfo> deadActor = new();
            foreach (var actor in ManagedSingleton<StrongholdData>.Ins.actorDict.Values)
            {
                if (actor.isDead)
                {
                    deadActor.Add(actor);
                }
            }

            return deadActor;
        }

        public List<StrongholdSituationGuildInfo> situationGuildInfos { get; set; } = new();
        public List<StrongholdSituationPersonInfo> situationPersonInfos { get; set; } = new();

        /// <summary>
        /// Maps stronghold types 1 to 4 to their icon names; any other type returns a default name.
        /// </summary>
        public string GetStrongholdIcon(int type)
        {
            switch (type)
            {
                //根据TYPE获取对应类型的图标
                case 1:
                    return "icon_bg_jdzjud3.png";
                case 2:
                    return "icon_bg_jdzjud2.png";
                case 3:
                    return "icon_bg_jdzjud1.png";
                case 4:
                    return "icon_bg_jdzjud.png";
            }

            return "icon_bg_jdzjud1";
        }

        /// <summary>
        /// Non-home-base strongholds and home bases that have been taken use the table name; a home
        /// base that has not been taken uses the home-base label.
        /// </summary>
        public string GetStrongholdName(StrongholdInfo info)
        {
            if (info.homeBase == null)
            {
                return Lang.Ins.DBGet(info.db.name);
            }

            if (info.homeBase.occupied == false) // 自己大本营
            {
                return Lang.Ins.Get("大本营");
            }

            return Lang.Ins.DBGet(info.db.name);
        }
    }


    /// <summary>
    /// Power and HP of a single actor in a hero's profile.
    /// </summary>
    public class StrongholdProfileActorInfo
    {
        public int actorId;
        public BigInt power;
        public int hp;
    }


    /// <summary>
    /// Extra data that only home-base strongholds (type 1) carry, filled in by
    /// StrongholdInfo.Decode.
    /// </summary>
    public class StrongholdHomeBase
    {
        public GuildId guildId;
        public bool occupied;
        public long guildScore;
        public int guildOccupyCount;
    }

    /// <summary>
    /// One hero moving along a path of cells. path[0] is the stronghold the hero left and the last
    /// cell is the destination. Start must run before OnArrived can fire.
    /// </summary>
    public class StrongholdWalkInfo
    {
        public HeroProfileProto hero;
        public long startWalkTime;
        public long endWalkTime;
        public List<StrongholdCell> path = new List<StrongholdCell>();
        /// <summary>
        /// Walk duration in seconds, from the millisecond start and end times.
        /// </summary>
        public float totalTime => (endWalkTime - startWalkTime) * 0.001f;
        public bool isMoving;

        /// <summary>
        /// Takes the hero off the origin's stay list if the origin belongs to the hero's guild, or
        /// off its attack list otherwise, then waits out the remaining time. If the end time has
        /// already passed, no timer is set, and OnArrived then runs only through Arrive.
        /// </summary>
        public void Start()
        {
            if (isMoving == false)
            {
                isMoving = true;
                StrongholdInfo from = path[0].info;
                if (from.occupyGuildId.IsSame(hero.Gid))
                {
                    from.stayPlayer.RemoveAll(x => HeroId.IsSame(x.Id, hero.Id));
                }
                else
                {
                    from.attackList.RemoveAll(x => HeroId.IsSame(x.Id, hero.Id));
                }

                long time = Math.Max(0, endWalkTime - ServerTime.Ins.Time);
                if (time > 0)
                {
                    Timer.Once(time * 0.001f, OnArrived);
                }

                EventModule.Ins.TriggerEvent(EventId.StrongholdWalfStart, null, from.db.id);
            }
        }

        /// <summary>
        /// Finishes a walk that is in progress at once, cancelling the pending timer so OnArrived
        /// does not run a second time.
        /// </summary>
        public void Arrive()
        {
            if (isMoving)
            {
                Timer.Clear(OnArrived);
                OnArrived();
            }
        }

        /// <summary>
        /// Cancels a walk in progress without placing the hero at the destination, but still raises
        /// the walk-end event for the destination.
        /// </summary>
        public void Remove()
        {
            if (isMoving)
            {
                isMoving = false;
                var toInfo = path[path.Count - 1].info;
                toInfo.walkList.Remove(this);
                ManagedSingleton<StrongholdData>.Ins.WalkInfoList.Remove(this);
                EventModule.Ins.TriggerEvent(EventId.StrongholdWalfEnd, null, toInfo.db.id);

                Timer.Clear(OnArrived);
            }
        }

        /// <summary>
        /// Removes the hero from the origin again, then adds them to the destination's stay list if
        /// the destination belongs to their guild, or to its attack list otherwise. It then drops
        /// the walk from both the destination list and the global list.
        /// </summary>
        private void OnArrived()
        {
            isMoving = false;
            StrongholdInfo from = path[0].info;
            if (from.occupyGuildId.IsSame(hero.Gid))
            {
                from.stayPlayer.RemoveAll(x => HeroId.IsSame(x.Id, hero.Id));
            }
            else
            {
                from.attackList.RemoveAll(x => HeroId.IsSame(x.Id, hero.Id));
            }

            var toInfo = path[path.Count - 1].info;
            if (toInfo.occupyGuildId.IsSame(hero.Gid))
            {
                toInfo.stayPlayer.Add(hero);
            }
            else
            {
                toInfo.attackList.Add(hero);
            }

            toInfo.walkList.Remove(this);
            ManagedSingleton<StrongholdData>.Ins.WalkInfoList.Remove(this);

            EventModule.Ins.TriggerEvent(EventId.StrongholdWalfEnd, null, toInfo.db.id);
        }

        public bool IsEnd => ServerTime.Ins.Time > endWalkTime;
    }

    /// <summary>
    /// One fight at a stronghold. When isGuard is true, guardInfo and strike are never read by
    /// Decode and stay at their defaults, so code that checks the guard must test isGuard first.
    /// </summary>
    public class StrongholdFightInfo
    {
        public StrongholdInfo info;
        public HeroProfileProto attackInfo;
        public bool isGuard;
        public bool strike;
        public HeroProfileProto guardInfo;
        public long fightEndTime;
        public bool result;
        public bool autoFightGuard;
        public bool IsEnd => ServerTime.Ins.Time > fightEndTime;
    }

    public class StrongholdFightFactionInfo
    {
        public StrongholdInfo info;
        public HeroProfileProto hero;
    }

    /// <summary>
    /// A team of three actor slots for the given stronghold.
    /// </summary>
    public class StrongholdTeamInfo
    {
        public int strongholdId;
        public StrongpointTeamActorProto[] Team = new StrongpointTeamActorProto[3];
    }

    public class StrongholdSituationPersonInfo
    {
        public HeroProfileProto hero;
        public BigInt power;
        public int score;
        public int winCount;
    }

    public class StrongholdSituationGuildInfo
    {
        public int strongholdId;
        public long time;
        public int score;
        public int diamond;
    }

    /// <summary>
    /// One stronghold on the grid, with its owner, the heroes in each role, walks and fights
    /// heading to it, and guard HP that regenerates on a timer.
    /// </summary>
    public class StrongholdInfo
    {
        public StrongholdCell cell;
        public StrongpointDB db;
        public StrongholdHomeBase homeBase;
        public GuildId occupyGuildId;
        public string guildName;
        public List<HeroProfileProto> stayPlayer = new List<HeroProfileProto>();
        public List<HeroProfileProto> garrisonList = new List<HeroProfileProto>();
        public List<HeroProfileProto> attackList = new List<HeroProfileProto>();
        public List<StrongholdWalkInfo> walkList = new List<StrongholdWalkInfo>();
        public List<StrongholdFightInfo> fightList = new List<StrongholdFightInfo>();
        public int MaxGuardHp;
        public long updateGuardHpTime;
        public bool isRecovering;
        public int guardHp;
        public bool IsSelf => occupyGuildId.IsSame(ManagedSingleton<GuildInfoData>.Ins.ID);

        /// <summary>
        /// Reads the maximum guard HP from StrongholdHp by type, with type 1 at index 0, so
        /// InitData must have run first.
        /// </summary>
        public StrongholdInfo(StrongpointDB db, StrongholdCell cell)
        {
            this.db = db;
            this.cell = cell;
            MaxGuardHp = ManagedSingleton<StrongholdData>.Ins.StrongholdHp[this.db.type - 1];
        }

        /// <summary>
        /// Fields must be read in exactly this order, because the buffer has no field tags. Type 1
        /// strongholds carry a home-base block first. If that block names the player's guild, this
        /// stronghold becomes OriginalStronghold. Walks read here go into both this stronghold's
        /// list and the global list but are not started. Lists are appended to, not replaced, so
        /// decoding into the same object twice would duplicate entries.
        /// </summary>
        public void Decode(ByteBuf buf)
        {
            if (db.type == 1) // 大本营信息
            {
                homeBase = new StrongholdHomeBase();
                homeBase.guildId = new GuildId(buf.DeSerialize<GuildIdProto>());
                homeBase.occupied = buf.ReadBool();
                homeBase.guildScore = buf.ReadInt64();
                homeBase.guildOccupyCount = buf.ReadInt32();
                int guildColorId = buf.ReadInt32();
                ManagedSingleton<StrongholdData>.Ins.SetGuildColor(homeBase.guildId, guildColorId);
                if (homeBase.guildId.IsSame(ManagedSingleton<GuildInfoData>.Ins.ID))
                {
                    ManagedSingleton<StrongholdData>.Ins.OriginalStronghold = this;
                }
            }
            occupyGuildId = new GuildId(buf.DeSerialize<GuildIdProto>());
            guildName = buf.ReadString();
            updateGuardHpTime = buf.ReadInt64();
            guardHp = buf.ReadInt32();
            // Recovery starts from the HP and update time just read, so the first tick lines up
            // with the server's last HP change.
            StartHealthRecovery();

            int walkCount = buf.ReadInt32();
            for (int i = 0; i < walkCount; i++)
            {
                StrongholdWalkInfo walkInfo = new StrongholdWalkInfo();
                walkInfo.hero = buf.DeSerialize<HeroProfileProto>();
                int pathCount = buf.ReadInt32();
                for (int j = 0; j < pathCount; j++)
                {
                    int pathId = buf.ReadInt32();
                    walkInfo.path.Add(StrongholdGridMgr.Ins.GetCell(pathId));
                }

                walkInfo.startWalkTime = buf.ReadInt64();
                walkInfo.endWalkTime = buf.ReadInt64();
                walkList.Add(walkInfo);
                ManagedSingleton<StrongholdData>.Ins.WalkInfoList.Add(walkInfo);
            }

            int defenderCount = buf.ReadInt32();
            for (int i = 0; i < defenderCount; i++)
            {
                var defenderInfo = buf.DeSerialize<HeroProfileProto>();
                stayPlayer.Add(defenderInfo);
            }

            int garrisonCount = buf.ReadInt32();
            for (int i = 0; i < garrisonCount; i++)
            {
                var garrisonInfo = buf.DeSerialize<HeroProfileProto>();
                garrisonList.Add(garrisonInfo);
            }

            int attackerCount = buf.ReadInt32();
            for (int i = 0; i < attackerCount; i++)
            {
                var attackerInfo = buf.DeSerialize<HeroProfileProto>();
                attackList.Add(attackerInfo);
            }

            int fightCount = buf.ReadInt32();
            for (int i = 0; i < fightCount; i++)
            {
                var info = new StrongholdFightInfo();
                info.info = this;
                info.attackInfo = buf.DeSerialize<HeroProfileProto>();
                info.isGuard = buf.ReadBool();
                if (!info.isGuard)
                {
                    info.strike = buf.ReadBool();
                    info.guardInfo = buf.DeSerialize<HeroProfileProto>();
                }

                info.fightEndTime = buf.ReadInt64();
                fightList.Add(info);
            }
        }


        public void StartHealthRecovery()
        {
            if (!isRecovering && guardHp < MaxGuardHp)
            {
                // The first tick fires GuardHpTime seconds after the last HP update, e.g.
                // GuardHpTime 60 and update 20 s ago gives 40 s. If that time is already over,
                // recovery begins at once.
                long remainTime = Math.Max(0,
                    ManagedSingleton<StrongholdData>.Ins.GuardHpTime * 1000 -
                    (ServerTime.Ins.Time - updateGuardHpTime));
                isRecovering = true;
                if (remainTime > 0)
                {
                    Timer.Once(remainTime * 0.001f, InitialHealthRecovery);
                }
                else
                {
                    InitialHealthRecovery();
                }
            }
        }

        /// <summary>
        /// Adds the first point after the initial delay, then repeats every GuardHpTime seconds
        /// while HP is still below the maximum.
        /// </summary>
        private void InitialHealthRecovery()
        {
            RecoverHealth();
            if (guardHp < MaxGuardHp)
            {
                Timer.Loop(ManagedSingleton<StrongholdData>.Ins.GuardHpTime, RecoverHealth);
            }
        }

        /// <summary>
        /// Below zero HP, the method returns before stamping the update time, restarting recovery,
        /// or raising the HP change event. Otherwise recovery is restarted if it is not already
        /// running.
        /// </summary>
        public void ReduceHealth(int amount)
        {
            guardHp -= amount;
            if (guardHp <= 0)
            {
                return;
            }

            updateGuardHpTime = ServerTime.Ins.Time;
            StartHealthRecovery();
            EventModule.Ins.TriggerEvent(EventId.StrongholdHpChange, null, db.id);
        }

        /// <summary>
        /// Adds one point per tick and raises an event for it. When HP reaches the maximum, it
        /// clamps HP there and stops the loop.
        /// </summary>
        private void RecoverHealth()
        {
            if (guardHp < MaxGuardHp)
            {
                guardHp++;
                EventModule.Ins.TriggerEvent(EventId.StrongholdHpChange, null, db.id);

                if (guardHp >= MaxGuardHp)
                {
                    guardHp = MaxGuardHp;
                    StopHealthRecovery();
                }
            }
        }

        /// <summary>
        /// Stops the repeating tick and clears isRecovering, so a later StartHealthRecovery can
        /// schedule recovery again.
        /// </summary>
        public void StopHealthRecovery()
        {
            Timer.Clear(RecoverHealth);
            isRecovering = false;
        }
    }
}
