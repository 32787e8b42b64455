/*
 * Holds the client state of the guild practice (train room) system and the reward logic built on
 * it. Initialize resets the counters, builds seven per-day damage records and one claim-status
 * slot per section prize, and then adds the HD nodes whose check callbacks read that state. Data
 * comes in through SetPracticeHurtRecord, UpdatePracticeData and InitStagePrizeInfo. Every damage
 * update ends in SetLevel, which turns the guild total into the current and finished section
 * levels that the prize queries use. The prize tables are loaded lazily from DB and keyed by their
 * level column.
 */
namespace HotUpdate.Play
{
    using System.Collections.Generic;
    using System.Linq;
    using HotUpdate.Event;

    public class GuildPracticeData : DataSingleton<GuildPracticeData>
    {
        /// <summary>
        /// Keyed by day, 1 to 7; InitData replaces the whole dictionary rather than clearing it.
        /// </summary>
        public Dictionary<int, GuildTrainRoomRecordInfo> PracticeHurtRecordDic;
        /// <summary>
        /// Guild-wide damage total; SetLevel and GetTotalStageAwardLevel compare it against the
        /// section thresholds.
        /// </summary>
        public BigInt TrainRoomHurt { get; set; }
        public int CurLevel { get; set; }

        public int CurFinishLevel { get; set; }

        /// <summary>
        /// Counts calls to UpdatePracticeData since the last InitData.
        /// </summary>
        public int trainRoomUseTimes { get; set; }

        public BigInt Hurt;

        /// <summary>
        /// Best single-run damage; only Initialize sets it to zero, so it survives the weekly
        /// InitData.
        /// </summary>
        public BigInt MaxHurt;

        public BigInt personCurHurt { get; set; }

        public bool IsNewRecord { get; set; }

        /// <summary>
        /// Index 0 is unused; index n holds the claim state of section level n, where 1 means
        /// claimed and 0 means not yet claimed.
        /// </summary>
        private List<int> trainRoomPrizeStatus;
        private Dictionary<int, TrainRoomPersonalPrizeDB> personalPrizeList;

        private Dictionary<int, TrainRoomSectionPrizeDB> sectionPrizeList;

        /// <summary>
        /// Built on first access from TrainRoomPersonalPrizeDB and keyed by each row's level; two
        /// rows with the same level make Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, TrainRoomPersonalPrizeDB> PersonalPrizeList
        {
            get
            {
                if (personalPrizeList == null)
                {
                    personalPrizeList = new Dictionary<int, TrainRoomPersonalPrizeDB>();
                    var tempList = DB.GetAll<TrainRoomPersonalPrizeDB>();
                    foreach (var item in tempList)
                    {
                        personalPrizeList.Add(item.Value.level, item.Value);
                    }
                }
                return personalPrizeList;
            }
        }

        /// <summary>
        /// Built the same way for section prizes. Loops over its Values depend on insertion order
        /// following ascending level and hurt, because SetLevel and GetSectionCumulativePrizes stop
        /// at the first row that fails their test.
        /// </summary>
        public Dictionary<int, TrainRoomSectionPrizeDB> SectionPrizeList
        {
            get
            {
                if (sectionPrizeList == null)
                {
                    sectionPrizeList = new Dictionary<int, TrainRoomSectionPrizeDB>();
                    var tempList = DB.GetAll<TrainRoomSectionPrizeDB>();
                    foreach (var item in tempList)
                    {
                        sectionPrizeList.Add(item.Value.level, item.Value);
                    }
                }
                return sectionPrizeList;
            }
        }

        public GuildPracticeInfo PracticeInfo { get; set; } = new();

        /// <summary>
        /// InitData must run before the HD setup because it sizes the claim-status list from
        /// SectionPrizeList. InitHD adds the GuildTrainRoom parent node, and RegisterHD then hangs
        /// one child per section level under it.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            MaxHurt = new BigInt(0);
            InitData();
            InitHD();

            foreach (var item in SectionPrizeList.Values)
            {
                RegisterHD(item);
            }
        }

        private void InitData()
        {
            // Seven entries, for days 1 through 7, each starting at zero damage and level 1.
            PracticeHurtRecordDic = new(7);
            for (int i = 1; i < 8; i++)
            {
                PracticeHurtRecordDic.Add(i, new GuildTrainRoomRecordInfo(i));
            }

            TrainRoomHurt = new BigInt(0);
            SetLevel();
            // The extra slot lets section levels serve directly as indices. The loop below fills
            // slots up to Capacity because a new list's Count is zero.
            trainRoomPrizeStatus = new(SectionPrizeList.Count + 1);
            Hurt = new BigInt(0);
            personCurHurt = new BigInt(0);
            trainRoomUseTimes = 0;
            for (int i = 0; i < trainRoomPrizeStatus.Capacity; i++)
            {
                trainRoomPrizeStatus.Add(0);
            }
        }

        /// <summary>
        /// Copies one day's record from the server message, decoding the hero id and the profile
        /// fields. A day outside 1 to 7 runs only the second loop.
        /// </summary>
        public void SetPracticeHurtRecord(Proto.GuildTrainRoomRecordProto proto)
        {
            int day = proto.Day;
            if (PracticeHurtRecordDic.ContainsKey(day))
            {
                PracticeHurtRecordDic[day].Level = proto.Level;
                PracticeHurtRecordDic[day].Hurt = new BigInt(proto.Hurt);
                HeroId id = new HeroId();
                id.Decode(proto.HeroProfile.Id);
                PracticeHurtRecordDic[day].heroId = id;
                PracticeHurtRecordDic[day].name = proto.HeroProfile.Name.ToStringUtf8();
                PracticeHurtRecordDic[day].frameID = proto.HeroProfile.FrameID;
                PracticeHurtRecordDic[day].headPhotoID = proto.HeroProfile.HeadID;
                PracticeHurtRecordDic[day].wearTitle = proto.HeroProfile.WearTitle;
                PracticeHurtRecordDic[day].vipLevel = proto.HeroProfile.VipLevel;
                PracticeHurtRecordDic[day].TitleId = proto.HeroProfile.TitleID;
                PracticeHurtRecordDic[day].mainDungeonLayer = proto.HeroProfile.MainDungeonLayer;
                PracticeHurtRecordDic[day].mainDungeonWave = proto.HeroProfile.MainDungeonWave;
            }
            // Every later day inherits this day's level. For example, a proto for day 3 with level
            // 4 sets days 4 to 7 to level 4 until their own records arrive.
            foreach (var item in PracticeHurtRecordDic)
            {
                if (item.Key > day)
                {
                    item.Value.Level = proto.Level;
                }
            }
        }

        /// <summary>
        /// 按周输出从大到小
        /// </summary>
        public List<GuildMemberInfo> GetMemberHurtRankOfWeek()
        {
            // Sorts the member list it receives by weekly damage, highest first, and writes
            // 1-based ranks. Members with equal damage get consecutive ranks in whatever order the
            // sort leaves them.
            List<GuildMemberInfo> memberInfos = ManagedSingleton<GuildInfoData>.Ins.GuildMemberList;
            memberInfos.Sort((a, b) => {
                if (a.trainRoomWeeklyHurt > b.trainRoomWeeklyHurt)
                {
                    return -1;
                }
                else if (a.trainRoomWeeklyHurt == b.trainRoomWeeklyHurt)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            });
            for (int i = 0; i < memberInfos.Count; i++)
            {
                memberInfos[i].Rank = i + 1;
            }

            return memberInfos;
        }

        /// <summary>
        /// 1.整个门派伤害更新（scene_end） 2.个人伤害更新（门派记录不更新）
        /// </summary>
        /// <param name="guildHurt">1</param>
        /// <param name="personCumHurt">2</param>
        /// <param name="hurt">2</param>
        public void UpdatePracticeData(BigInt guildHurt, BigInt personCumHurt = null, BigInt hurt = null)
        {
            // The guild total is always replaced and the use counter always grows, whichever
            // optional values are passed.
            TrainRoomHurt = guildHurt.Clone();
            trainRoomUseTimes ++;
            // A personal run counts as a successful challenge in PracticeInfo.
            if(hurt != null)
            {
                PracticeInfo.UpdateData(true);
                personCurHurt = hurt.Clone();
            }
            
            if (personCumHurt != null)
            {
                Hurt = personCumHurt.Clone();
                // The record check compares the single-run damage, not the cumulative total,
                // against MaxHurt.
                if (MaxHurt < hurt)
                {
                    MaxHurt = hurt.Clone();
                    IsNewRecord = true;
                }
                else
                {
                    IsNewRecord = false;
                }
            }
            // Recomputes CurLevel and CurFinishLevel from the new guild total.
            SetLevel();
        }

        /// <summary>
        /// Adds this system's node under the node for id 69, then two children: last index 0 for
        /// claimable stage rewards and last index 1 for no challenges left. Each child is
        /// re-checked on the guild events registered for it.
        /// </summary>
        private void InitHD()
        {
            AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(69),
                HDManager.GetHDID(SystemDefine.GuildTrainRoom), null);

            HDNode stageReward = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(SystemDefine.GuildTrainRoom),
                HDManager.GetHDID(SystemDefine.GuildTrainRoom, 0, 0, 0), CheckStageRewardHD);
            stageReward.RegisterEvent(EventId.Guild_Get_Ok);
            stageReward.RegisterEvent(EventId.Guild_Leave_Ok);
            stageReward.RegisterEvent(EventId.Guild_Practice_Scene_End);
            stageReward.RegisterEvent(EventId.Guild_Practice_Section_Prize_Get_Ok);

            HDNode challengeNoTimes = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(SystemDefine.GuildTrainRoom),
                HDManager.GetHDID(SystemDefine.GuildTrainRoom, 0, 0, 1), CheckChallengeHD);
            challengeNoTimes.RegisterEvent(EventId.Guild_Get_Ok);
            challengeNoTimes.RegisterEvent(EventId.Guild_Leave_Ok);
            challengeNoTimes.RegisterEvent(EventId.Guild_Practice_Scene_End);
        }

        /// <summary>
        /// Shows only when the system is open, the player has a guild ID, and no challenge times
        /// are left.
        /// </summary>
        private bool CheckChallengeHD()
        {
            if (!SystemOpener.Ins.IsOpened(SystemDefine.GuildTrainRoom)) return false;
            if (ManagedSingleton<GuildInfoData>.Ins.ID == null) return false;
            if (PracticeInfo.ChallengeTimes <= 0) return true;

            return false;
        }
        /// <summary>
        /// Adds one child node per section level whose check is CheckPrizeHD for that level; the
        /// lambda captures db, so each node checks its own level.
        /// </summary>
        private void RegisterHD(TrainRoomSectionPrizeDB db)
        {
            HDNode nextStageReward = AOT.Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(SystemDefine.GuildTrainRoom),
                HDManager.GetHDID(SystemDefine.GuildTrainRoom, db.level), ()=>CheckPrizeHD(db.level));
            nextStageReward.RegisterEvent(EventId.Guild_Get_Ok);
            nextStageReward.RegisterEvent(EventId.Guild_Leave_Ok);
            nextStageReward.RegisterEvent(EventId.Guild_Practice_Scene_End);
            nextStageReward.RegisterEvent(EventId.Guild_Practice_Section_Prize_Get_Ok);
        }

        /// <summary>
        /// Copies server claim states into slots 1 onward. Entry 0 of the input is skipped, extra
        /// input entries are ignored, and slots past the input's length keep their values. Does
        /// nothing before InitData has run.
        /// </summary>
        public void InitStagePrizeInfo(List<int> _trainRoomPrizeStaus)
        {
            if(trainRoomPrizeStatus == null) return;
            for (int i = 1; i < trainRoomPrizeStatus.Count; i++)
            {
                if(i < _trainRoomPrizeStaus.Count)
                {
                    trainRoomPrizeStatus[i] = _trainRoomPrizeStaus[i];
                }
            }
        }

        /// <summary>
        /// True only when the section has been reached (its level is at most CurFinishLevel) and
        /// has not been claimed yet.
        /// </summary>
        private bool CheckPrizeHD(int level)
        {
            if (!SystemOpener.Ins.IsOpened(SystemDefine.GuildTrainRoom)) return false;
            if (level > CurFinishLevel) return false;
            if (GetStagePrizeStatus(level)) return false;
            return true;
        }

        private bool CheckStageRewardHD()
        {
            if (!SystemOpener.Ins.IsOpened(SystemDefine.GuildTrainRoom)) return false;
            if (GetTotalStageAwardLevel().Count > 0) return true;

            return false;
        }

        /// <summary>
        /// Level 0 and levels at or past Count are ignored.
        /// </summary>
        public void SetStagePrizeStatus(int level)
        {
            if(level == 0 || trainRoomPrizeStatus.Count <= level) return;
            
            trainRoomPrizeStatus[level] = 1;
        }

        /// <summary>
        /// Returns false for level 0, for levels out of range, and for any state other than 1.
        /// </summary>
        public bool GetStagePrizeStatus(int level)
        {
            if (level == 0 || trainRoomPrizeStatus.Count <= level) return false;

            if (trainRoomPrizeStatus[level] != 1) return false;
            return true;
        }

        /// <summary>
        /// Lists unclaimed levels whose damage threshold the guild total has met. It reads
        /// SectionPrizeList[i] for each i from 1 to Count-1, so section levels must run exactly
        /// from 1 to N.
        /// </summary>
        public List<int> GetTotalStageAwardLevel()
        {
            var pop = new List<int>(); 
            for (int i = 1; i < trainRoomPrizeStatus.Count; i++)
            {
                if (trainRoomPrizeStatus[i] == 0 && TrainRoomHurt >= SectionPrizeList[i].hurt)
                {
                    pop.Add(i);
                }
            }
            return pop;
        }

        /// <summary>
        /// Sums the item rewards of the sections from the first row up to CurFinishLevel, merging
        /// counts by item id. For example, level 1 giving item 100 x5 and level 2 giving item 100
        /// x10, with CurFinishLevel 2, yield one entry of item 100 x15. Currency rewards are not
        /// included.
        /// </summary>
        public List<CommonItemData> GetSectionCumulativePrizes()
        {
            var result = new Dictionary<int, CommonItemData>();
            int level = CurFinishLevel;
            foreach (var item in SectionPrizeList.Values)
            {
                if (level < item.level)
                {
                    break;
                }

                if (item.PRIZE_ItemStruct != null)
                {
                    foreach (var kv in item.PRIZE_ItemStruct)
                    {
                        if (!result.ContainsKey(kv.Key))
                        {
                            result.Add(kv.Key, new CommonItemData(kv.Key, 0));
                        }
                        result[kv.Key].IntNum += kv.Value;
                    }
                }   
            }
            return result.Values.ToList();
        }

        /// <summary>
        /// Does the same merge for an explicit list of levels. Unknown levels are skipped, and a
        /// level that appears twice is counted twice.
        /// </summary>
        public List<CommonItemData> GetTotalReceivedPrizes(List<int> levelList)
        {
            var result = new Dictionary<int, CommonItemData>();
            foreach (var level in levelList)
            {
                if (SectionPrizeList.ContainsKey(level))
                {
                    if (SectionPrizeList[level].PRIZE_ItemStruct != null) 
                    {
                        foreach (var kv in SectionPrizeList[level].PRIZE_ItemStruct)
                        {
                            if (!result.ContainsKey(kv.Key))
                            {
                                result.Add(kv.Key, new CommonItemData(kv.Key, 0));
                            }
                            result[kv.Key].IntNum += kv.Value;
                        }
                    }   
                }
            }
            return result.Values.ToList();
        }

        /// <summary>
        /// Rebuilds the per-day records, counters and claim states, then asks the server for guild
        /// data.
        /// </summary>
        public void WeeklyUpdate()
        {
            InitData();
            BaseRequester<GuildRequester>.Ins.OnGuildGet();
        }

        /// <summary>
        /// Returns the level of the last personal prize row whose threshold is at most
        /// personCurHurt, defaulting to 1 and capped at the row count. With thresholds 0, 1000 and
        /// 5000 at levels 1 to 3, a run of 3000 gives level 2 and a run of 5000 gives level 3.
        /// </summary>
        public int GetPersonPrizeLevel()
        {
            int level = 1;
            foreach (var i in PersonalPrizeList.Values)
            {
                if (i.hurt < personCurHurt)
                {
                    level = i.level;
                }
                else if (personCurHurt == i.hurt)
                {
                    level = i.level;
                }
            }
            if (level > PersonalPrizeList.Count) level = PersonalPrizeList.Count;
                return level;
        }

        /// <summary>
        /// Returns the items and currencies of the personal prize row for the level the current run
        /// reached, as one list; the list is empty if that level has no row.
        /// </summary>
        public List<CommonItemData> GetPersonalResultPrize()
        {
            var result = new List<CommonItemData>();
            int tempLevel = GetPersonPrizeLevel();

            if (PersonalPrizeList.TryGetValue(tempLevel, out var db))
            {
                if (db.PRIZE_ItemStruct != null)
                {
                    foreach (var kv in db.PRIZE_ItemStruct)
                    {
                        result.Add(new CommonItemData(kv.Key, kv.Value));
                    }
                }

                if (db.PRIZE_CurrencyStruct != null)
                {
                    foreach (var kv in db.PRIZE_CurrencyStruct)
                    {
                        result.Add(new CommonItemData(kv.Key, kv.Value));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Walks the sections in table order and stops at the first threshold above the guild
        /// total. With thresholds 100, 500 and 1000 at levels 1 to 3 and a total of 600, CurLevel
        /// becomes 3 and CurFinishLevel 2. A total of 1000 or more sets both to 3, and a total
        /// under 100 gives CurFinishLevel 0.
        /// </summary>
        public void SetLevel()
        {
            foreach (var item in SectionPrizeList.Values)
            {
                CurLevel = item.level;
                if (TrainRoomHurt < item.hurt)
                {
                    CurFinishLevel = CurLevel - 1;
                    return;
                }
            }

            CurFinishLevel = CurLevel;
        }

        /// <summary>
        /// Returns null for a level with no row.
        /// </summary>
        public TrainRoomSectionPrizeDB GetSectionPrzieDb(int level)
        {
            if (SectionPrizeList.ContainsKey(level))
            {
                 return SectionPrizeList[level];
            }
            return null;
        }

        /// <summary>
        /// Returns copies of each section's damage threshold, in table order.
        /// </summary>
        public List<BigInt> GetAllHurt()
        {
            var result = new List<BigInt>();
            foreach(var level in SectionPrizeList.Values)
            {
                result.Add(level.hurt.Clone());
            }

            return result;
        }
    }

    /// <summary>
    /// Dungeon info for guild practice: it tracks the remaining Times and the ChallengeTimes used,
    /// and reads its cost rule from the first TrainRoomMountainDB row.
    /// </summary>
    public class GuildPracticeInfo : IDungeonInfo
    {
        private TrainRoomMountainDB mountainDB;
        public int Times { get; set; }

        public int ChallengeTimes { get; set; }

        public TrainRoomMountainDB MountainDB
        {
            get
            {
                if (mountainDB == null)
                {
                    mountainDB = DB.GetAll<TrainRoomMountainDB>().Values.First();
                }

                return mountainDB;
            }
        }
        public int Type { get; set; }
        public int Index { get; set; }
        public int SystemID { get; set; }

        public int Layer { get; set; }

        public GuildPracticeInfo()
        {
            SystemID = SystemDefine.GuildTrainRoom;
            Type = 22;
        }

        public void Reset()
        {
            
        }

        /// <summary>
        /// A success always counts as a challenge; a failure counts only when the mountain's
        /// BaseCostType is 1. A counted run lowers Times by one but not below zero, and both
        /// refresh events fire even when nothing changed.
        /// </summary>
        public void UpdateData(bool succ)
        {
            if (succ)
            {
                ChallengeTimes++;
                if (Times > 0)
                {
                    Times--;
                }
            }
            else
            {
                if (MountainDB.BaseCostType == 1)
                {
                    ChallengeTimes++;
                    if (Times > 0)
                    {
                        Times--;
                    }
                }
            }
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungenon_Freshed, null, 98);
            AOT.Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, 98));
        }
    }
}
