/*
 * Keeps the client-side state for team dungeon runs: the stage and layer table from
 * TeamMountainDB, the local player's progress through it, up to three party members in fixed slots
 * with slot 0 as leader, invited guids, and the countdown text for applying to lead. Initialize
 * must run before any stage lookup, because it builds StageDict and StageList, registers one
 * red-dot node per stage and sets Stage. UpdataData moves Stage and Layer forward.
 * CheckLayerIsOpen and CheckLayerIsPass read PassLayer. The member methods keep occupied slots
 * packed at the front of MemberList. The team id itself lives in GlobalModule.SelfData, so
 * HasTeam, TeamID and TeamClear all go through it.
 */
using Proto;
using UnityEngine;
using System.Collections.Generic;
using AOT;

namespace HotUpdate.Play
{
    public class TeamData : DataSingleton<TeamData>
    {
        #region 属性

        /// <summary>
        /// 当前副本场景ID
        /// </summary>
        public int CurMatchSceneId;

        /// <summary>
        /// 当前匹配类型（本地数据，主要竞技场，非活动检测）
        /// </summary>
        public MatchType CurMatchType;

        /// <summary>
        /// 召唤限时
        /// </summary>
        public long CallTimeLimit;

        /// <summary>
        /// Read by TeamRequester.SetTeamSetting when it builds the settings request, so it must be
        /// assigned before that call.
        /// </summary>
        public TeamSet teamset;

        public const int MaxMemberCount = 3;
        public bool IsOpenReady;

        public bool HasNewJoin; //开局后如果有新成员

        public bool IgnoreInvite; //个人离线忽略邀请

        /// <summary>
        /// 自动下一层级时间
        /// </summary>
        public const int AutoEnterInterval = 8;

        /// <summary>
        /// Seconds the leader-application countdown runs; ReqLeaderTimer loads it into leaderTimer.
        /// </summary>
        public const int getLeaderTimeOut = 30; //获取队长的冷却
        public const int applyJoinBtnTimeOut = 60; //请求加入按钮的冷却
        public const int applyJoinDataTimeOut = 60; //请求加入应用数据的冷却

        public const int defaultScenID = 1;

        /// <summary>
        /// Set by TeamRequester.TramQuery before its request goes out, and kept until the next
        /// query.
        /// </summary>
        public TeamRecruitJoinType zhaomuType;

        public long readyTime;


        /// <summary>
        /// 当前阶段
        /// </summary>
        public int Stage
        {
            get; set;
        }

        /// <summary>
        /// 当前层级
        /// </summary>
        public int Layer
        {
            // The layer within Stage. UpdataData resets it to 0 when the stage rolls over.
            // GetCurTeamLayerDB compares it with the row layer.
            get; set;
        }

        public int AssistCount
        {
            get; set;
        }

        /// <summary>
        /// One row per stage: the last row Initialize met for that stage. GetStage, GetMaxLayer and
        /// IsMaxLayer treat that row's layer as the stage's top layer.
        /// </summary>
        public List<TeamMountainDB> StageList
        {
            get; set;
        } = new List<TeamMountainDB>();

        /// <summary>
        /// Every TeamMountainDB row grouped by stage, in the order DB.GetAll yields them.
        /// </summary>
        public Dictionary<int, List<TeamMountainDB>> StageDict
        {
            get; set;
        } = new Dictionary<int, List<TeamMountainDB>>();

        /// <summary>
        /// Maps a stage to the highest layer passed in it. A missing key means nothing is passed,
        /// and CheckHD, CheckLayerIsOpen and CheckLayerIsPass all branch on that.
        /// </summary>
        public Dictionary<int, int> PassLayer
        {
            get; set;
        } = new Dictionary<int, int>();

        /// <summary>
        /// 队伍的标识
        /// </summary>
        public int TeamID
        {
            // Reads and writes GlobalModule.SelfData.teamId directly, so HasTeam reflects every
            // assignment made here.
            get
            {
                return GlobalModule.SelfData.teamId;
            }
            set
            {
                GlobalModule.SelfData.teamId = value;
            }
        }

        /// <summary>
        /// 自动确认下一层
        /// </summary>
        public bool AutoChallenge
        {
            get; set;
        }

        /// <summary>
        /// 是否私密
        /// </summary>
        public bool IsPrivate
        {
            get; set;
        }

        /// <summary>
        /// 场景配置ID
        /// </summary>
        public int SceneCfgID { get; set; } = -1;

        /// <summary>
        /// 队员
        /// </summary>
        public TeamMember[] MemberList
        {
            // Fixed array of MaxMemberCount slots, where null means an empty slot. AddMember,
            // RemoveMember and SetLeader keep slot 0 as the leader and the filled slots at the
            // front.
            get; private set;
        } = new TeamMember[MaxMemberCount];

        public List<TeamClientProto> TeamClientProtos
        {
            get; set;
        } = new List<TeamClientProto>();

        /// <summary>
        /// 自己是否是队长
        /// </summary>
        public bool IsLeader
        {
            get
            {
                // Only an occupied slot 0 can match; an empty team yields false.
                return MemberList[0] != null && Extensions.IsSame(GlobalModule.SelfData.HeroId, MemberList[0].proto.Id);
            }
        }

        /// <summary>
        /// 当前层级是否为当前阶段的最大层级
        /// </summary>
        public bool IsMaxLayer
        {
            get
            {
                // Stage has no row in StageList after UpdataData moves it past the last stage,
                // and then no layer counts as the max layer.
                var stageDb = ManagedSingleton<TeamData>.Ins.GetStage(Stage);
                return stageDb != null && Layer == stageDb.layer;
            }
        }

        /// <summary>
        /// 是否成功加入了队伍【有场景】
        /// </summary>
        public bool HasTeam
        {
            get
            {
                return GlobalModule.SelfData.teamId > 0;
            }
        }

        /// <summary>
        /// 队伍成员数量
        /// </summary>
        public int MemberCount
        {
            get
            {
                int re = 0;
                // Counts non-null slots, so gaps would also be skipped; the member methods keep
                // filled slots contiguous.
                foreach (var item in MemberList)
                {
                    if (item != null) re++;
                }
                return re;
            }
        }

        public string applyText = Lang.Ins.Get("申请带队");
        /// <summary>
        /// 是否自动进入
        /// </summary>
        public bool IsAutoEnter
        {
            get; set;
        }

        public bool IsAutoNext
        {
            get; set;
        }

        /// <summary>
        /// 进入时间
        /// </summary>
        public long EnterTime
        {
            get; set;
        }

        /// <summary>
        /// 是否进入匹配的Scene
        /// </summary>
        public bool IsEnter
        {
            get; set;
        }

        /// <summary>
        /// 是否胜利通关
        /// </summary>
        public bool IsVictory
        {
            get; set;
        }

        /// <summary>
        /// 队长
        /// </summary>
        public TeamMember leader
        {
            get
            {
                return MemberList[0];
            }
        }

        /// <summary>
        /// Builds the stage tables from the config rows. It must run before GetStage, GetMaxLayer
        /// or UpdataData are used.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            var dict = DB.GetAll<TeamMountainDB>();
            foreach (var item in dict)
            {
                if (!StageDict.TryGetValue(item.Value.stage, out var arrary))
                {
                    arrary = new List<TeamMountainDB>();
                    StageDict.Add(item.Value.stage, arrary);
                }
                arrary.Add(item.Value);
            }

            foreach (var item in StageDict.Values)
            {
                // The last row added for a stage becomes its max-layer row, so rows within a stage
                // must come out of DB.GetAll in rising layer order. For example, rows yielded as
                // layers 1, 2 and 3 of stage 2 put layer 3 into StageList.
                var l = item[item.Count - 1];
                StageList.Add(l);
                CreateHD(l);
            }

            // Starts progress at the first stage in StageList. With an empty table, StageList[0]
            // throws.
            Stage = StageList[0].stage;
        }

        public override void Clean()
        {
            StageList.Clear();
            StageDict.Clear();
            Stage = 0;
            Layer = 0;
            HasNewJoin = false;
            readyTime = 0;
            System.Array.Clear(MemberList, 0, MemberList.Length);
            // Stops the countdown loop, and then ClearLeaderTimer zeroes the counter so
            // ReqLeaderTimer can start a new one.
            Timer.Clear(LeaderTimer);
            ClearLeaderTimer();
            applyText = Lang.Ins.Get("申请带队");
        }

        /// <summary>
        /// Returns the stage's max-layer row from StageList, not its first layer, or null for an
        /// unknown stage.
        /// </summary>
        public TeamMountainDB GetStage(int stage)
        {
            foreach (var item in StageList)
            {
                if (item.stage == stage)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the exact row for stage and layer, or null when either is unknown.
        /// </summary>
        public TeamMountainDB GetStage(int stage, int layer)
        {
            if (StageDict.TryGetValue(stage, out var d))
            {
                foreach (var item in d)
                {
                    if (item.layer == layer)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        public List<TeamMountainDB> GetLayerListByStage(int stage)
        {
            if (StageDict.TryGetValue(stage, out var d))
            {
                return d;
            }
            return null;
        }

        public TeamMountainDB GetCurTeamLayerDB()
        {
            // Stage must have rows in StageDict; otherwise list is null and the loop throws. After
            // a rollover Layer is 0, so the result is null unless a row has layer 0.
            var list = GetLayerListByStage(Stage);
            foreach (var item in list)
            {
                if (item.layer == Layer)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans every row of every stage for a matching id. The cost grows with the table size,
        /// and the result is null when nothing matches.
        /// </summary>
        public TeamMountainDB GetLayerDBBySceneId(int sceneId)
        {
            foreach (var item in StageDict.Values)
            {
                foreach (var item2 in item)
                {
                    if (item2.id == sceneId)
                    {
                        return item2;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same lookup as GetStage(stage, layer), but an unknown stage makes the loop throw instead
        /// of returning null.
        /// </summary>
        public TeamMountainDB GetLayerDB(int stage, int layer)
        {
            var list = GetLayerListByStage(stage);
            foreach (var item in list)
            {
                if (item.layer == layer)
                {
                    return item;
                }
            }
            return null;
        }

        public int GetMaxLayer(int stage)
        {
            // Throws for a stage with no row in StageList, since GetStage returns null.
            return GetStage(stage).layer;
        }

        /// <summary>
        /// Layers up to one past the highest passed layer count as open. For example, with
        /// PassLayer[2] = 3, layers 1 to 4 are open and layer 5 is not. A stage with no entry opens
        /// only layer 1.
        /// </summary>
        public bool CheckLayerIsOpen(int stage, int layer)
        {
            if (!PassLayer.ContainsKey(stage))
            {
                return layer == 1;
            }
            else
            {
                return PassLayer[stage] + 1 >= layer;
            }
        }

        /// <summary>
        /// For example, with PassLayer[2] = 3, layers 1 to 3 count as passed; a stage with no entry
        /// has none passed.
        /// </summary>
        public bool CheckLayerIsPass(int stage, int layer)
        {
            if (!PassLayer.ContainsKey(stage))
            {
                return false;
            }
            else
            {
                return PassLayer[stage] >= layer;
            }
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public void UpdataData(int stage, int layer)
        {
            // Reports for any stage other than the current one are ignored.
            if (stage != Stage)
            {
                return;
            }
            if (layer <= Layer)//小于或则等于当前等级不更新
            {
                return;
            }

            // Compares the reported layer, not Layer + 1, with the stage's top layer. For example,
            // with Stage 2, Layer 1 and a top layer of 5, UpdataData(2, 5) moves to Stage 3 with
            // Layer 0.
            if (layer == GetMaxLayer(Stage))
            {
                Stage++;
                Layer = 0;
                return;
            }

            // Advances one layer however far ahead the reported layer is. For example, with Layer
            // 1, UpdataData(2, 3) leaves Layer at 2.
            Layer++;
        }

        /// <summary>
        /// 自己在队列中的位置
        /// </summary>
        public int GetSelfIndexInQueue()
        {
            if (!HasTeam)
            {
                return -1;
            }

            var guid = GlobalModule.SelfData.Guid;
            for (int i = 0, imax = MemberList.Length; i < imax; i++)
            {
            }
            return -1;
        }

        public bool IsEmptyTargetID(int sceneid)
        {
            // A non-positive id or defaultScenID both mean no target scene.
            return sceneid <= 0 || sceneid == defaultScenID;
        }

        public void ClearLeaderTimer()
        {
            leaderTimer = 0;
        }
        /// <summary>
        /// Does nothing while a countdown is running. Otherwise it loads getLeaderTimeOut seconds
        /// and ticks LeaderTimer once per second.
        /// </summary>
        public void ReqLeaderTimer()
        {
            if (leaderTimer > 0) return;
            leaderTimer = getLeaderTimeOut;
            Timer.Loop(1f, LeaderTimer);
        }
        /// <summary>
        /// Ticks show the countdown from 30 down to 1. On the tick that finds 0, it restores the
        /// default text and stops the loop; the decrement after it leaves the counter at -1, which
        /// still lets ReqLeaderTimer start again.
        /// </summary>
        void LeaderTimer()
        {
            if (leaderTimer == 0)
            {
                applyText = Lang.Ins.Get("申请带队");
                Timer.Clear(LeaderTimer);
            }
            else
                applyText = string.Format(Lang.Ins.Get("申请中({0}S)"), leaderTimer);
            leaderTimer--;
        }
        /// <summary>
        /// Seconds left on the application countdown. Values of 0 or below mean no countdown is
        /// running.
        /// </summary>
        int leaderTimer = 0;
        /// <summary>
        /// Guids recorded by AddInviteMember, without duplicates. It is emptied only by
        /// InviteClearAll.
        /// </summary>
        private List<long> inviteTeams = new List<long>();
        public bool IsInvite(long guid)
        {
            return inviteTeams.Contains(guid);
        }
        public void AddInviteMember(long guid)
        {
            if (IsInvite(guid)) return;
            inviteTeams.Add(guid);
        }

        public void InviteClearAll()
        {
            inviteTeams.Clear();
        }

        public void TeamMemberLevelChange(long guid, int level)
        {
        }

        /// <summary>
        /// 等级变化通知红点
        /// </summary>
        public void AnalysisAllTarget()
        {
        }

        /// <summary>
        /// 检查成员段位是否一致
        /// </summary>
        public void CheckMemberSectionGap()
        {
        }
        /// <summary>
        /// A team counts as full only when none of the MaxMemberCount slots is null.
        /// </summary>
        public bool IsTeamFull()
        {
            foreach (var item in MemberList)
            {
                if (item == null)
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsLeaderByProto(Proto.HeroIDProto hero)
        {
            return MemberList[0] != null && MemberList[0].proto.Id == hero;
        }

        /// <summary>
        /// Compares the three id parts one by one: HeroID, PlatformID and ServerID.
        /// </summary>
        public bool IsLeaderByProto(Proto.HeroProfileProto hero)
        {
            var leader = MemberList[0];
            return leader != null
                        && leader.proto.Id.HeroID == hero.Id.HeroID
                        && leader.proto.Id.PlatformID == hero.Id.PlatformID
                        && leader.proto.Id.ServerID == hero.Id.ServerID;
        }

        public bool IsInTeam(Proto.HeroIDProto hero)
        {
            return false;
        }

        public void TeamClear()
        {
            // Writing -1 through TeamID sets SelfData.teamId, so HasTeam turns false.
            TeamID = -1;
            IsAutoEnter = false;
            EnterTime = 0;
            HasNewJoin = false;
            SceneCfgID = -1;
            CurMatchType = MatchType.None;
            CurMatchSceneId = -1;
            ClearAllMembers();
        }

        public void ClearAllMembers()
        {
            System.Array.Clear(MemberList, 0, MemberList.Length);
        }

        /// <summary>
        /// Swaps the matching member into slot 0 and the old leader into that member's slot.
        /// Nothing changes if no member matches. The idx stored in each TeamMember isn't updated by
        /// the swap.
        /// </summary>
        public void SetLeader(HeroId playerid)
        {
            int old = -1;
            for (int i = 0; i < 3; i++)
            {
                if (MemberList[i] != null && playerid.IsSame(MemberList[i].proto.Id))
                {
                    old = i;
                    break;
                }
            }
            if (old != -1)
            {
                //交换
                TeamMember temp = MemberList[0];
                MemberList[0] = MemberList[old];
                MemberList[old] = temp;
            }
        }

        /// <summary>
        /// 添加队伍成员
        /// </summary>
        public void AddMember(TeamMemberClientProto msg)
        {
            // Fills the first empty slot, which is right after the packed members. When all slots
            // are full the message is dropped without notice.
            int emptyIndex = -1;
            for (int i = 0; i < MaxMemberCount; i++)
            {
                if (MemberList[i] == null)
                {
                    emptyIndex = i;
                    break;
                }
            }
            if (emptyIndex != -1)
            {
                // The slot index is stored in the member as idx at creation time.
                TeamMember m = new TeamMember(emptyIndex, msg);
                MemberList[emptyIndex] = m;
            }
        }

        /// <summary>
        /// Clears the matching slot and shifts each later member down one slot. For example,
        /// removing A from [A, B, C] leaves [B, C, null], so B becomes leader. It returns the
        /// removed member, or null if none matched.
        /// </summary>
        public TeamMember RemoveMember(HeroId playerid)
        {
            TeamMember d = null;
            int i2 = -1;
            for (int i = 0; i < 3; i++)
            {
                if (i2 == -1)
                {
                    if (MemberList[i] != null && playerid.IsSame(MemberList[i].proto.Id))
                    {
                        d = MemberList[i];
                        MemberList[i] = null;
                        i2 = i;
                    }
                }
                else if (MemberList[i] != null)
                {
                    MemberList[i2] = MemberList[i];
                    MemberList[i] = null;
                    i2++;
                }
            }
            return d;
        }

        public TeamMember GetMember(HeroIDProto playerid)
        {
            for (int i = 0; i < MaxMemberCount; i++)
            {
                // Matches on HeroID alone, unlike the HeroId overload, which compares through
                // IsSame.
                if (MemberList[i] != null && playerid.HeroID == MemberList[i].proto.Id.HeroID)
                {
                    return MemberList[i];
                }
            }
            return null;
        }

        public TeamMember GetSelfInfo()
        {
            return GetMember(GlobalModule.SelfData.HeroId);
        }

        public TeamMember GetMember(HeroId playerid)
        {
            for (int i = 0; i < MaxMemberCount; i++)
            {
                if (MemberList[i] != null && playerid.IsSame(MemberList[i].proto.Id))
                {
                    return MemberList[i];
                }
            }
            return null;
        }

        public TeamMember GetMember(long playerid)
        {
            return null;
        }

        /// <summary>
        /// 进入副本
        /// 有队伍的玩家进入副本需要选择离开队伍
        /// </summary>
        public void EnterDungeonChestHasTeam(System.Action ac)
        {
            // Any team membership goes through a confirm popup first. Confirming sends QuitTeam
            // and then calls ac right away, without waiting for a reply, while the cancel button
            // has no callback.
            if (ManagedSingleton<TeamData>.Ins.HasTeam)
            {
                // An Arena3V3 team gets its own prompt text, with no stage or layer in it.
                if (CurMatchType == MatchType.Arena3V3)
                {
                    TipsUtils.OpenPopView(Lang.Ins.Get("您当前在[高级竞技场]队伍中，是否离开队伍，挑战当前副本"), () =>
                    {
                        BaseRequester<TeamRequester>.Ins.QuitTeam();

                        if (ac != null)
                        {
                            ac();
                        }
                    }, null, Lang.Ins.Get("挑战副本"), "取消", "提示", true);
                    return;
                }

                // curScene is null if SceneCfgID is not a known layer id, and the prompt then
                // shows the stage and layer as blank.
                var curScene = GetLayerDBBySceneId(ManagedSingleton<TeamData>.Ins.SceneCfgID);
                TipsUtils.OpenPopView(string.Format(Lang.Ins.Get("您当前在[{0}-{1}阶段]队伍中，是否离开队伍，挑战当前副本"), curScene?.StageName, curScene?.layer), () =>
                {
                    BaseRequester<TeamRequester>.Ins.QuitTeam();

                    if (ac != null)
                    {
                        ac();
                    }
                }, null, Lang.Ins.Get("挑战副本"), "取消", "提示", true);
                return;
            }

            // Without a team, ac runs at once with no prompt.
            if (ac != null)
            {
                ac();
            }
        }

        /// <summary>
        /// 为阶段创建红点节点
        /// </summary>
        public void CreateHD(TeamMountainDB db)
        {
            // Adds a child node for this stage under the shared parent node 139, with CheckHD as
            // its test. The node is re-checked on each of the four team events registered below.
            var hdNode = HDManager.Ins.AddNode(HDManager.GetHDID(139), HDManager.GetHDID(139, db.stage), () => CheckHD(db));
            hdNode.RegisterEvent(EventId.TeamUpGetOk);
            hdNode.RegisterEvent(EventId.TeamUpDungeonSettle);
            hdNode.RegisterEvent(EventId.TeamUpDailyReset);
            hdNode.RegisterEvent(EventId.TeamUpSweep);
        }

        /// <summary>
        /// The dot shows only when the local MeridianData stage meets the stage's minimum and
        /// PassLayer has no entry for that stage.
        /// </summary>
        public bool CheckHD(TeamMountainDB db)
        {
            if (ManagedSingleton<MeridianData>.Ins.Stage < db.minMeridianStage)
            {
                return false;
            }

            if (PassLayer.ContainsKey(db.stage))
            {
                return false;
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// One team slot built from the server's member message. passLayer stays empty when TeamUp is
    /// absent, so every stage counts as not passed.
    /// </summary>
    public class TeamMember
    {
        public Proto.HeroProfileProto proto;
        public Dictionary<int, int> passLayer;
        public int sectionId;
        public int idx = -1;
        public TeamMember(int idx, TeamMemberClientProto proto)
        {
            this.proto = proto.Member;
            sectionId = proto.Arena3V3SectionId;
            passLayer = new Dictionary<int, int>();
            if (proto.TeamUp == null) return;
            for (int i = 0; i < proto.TeamUp.TodayMaxLayer.Count; i++)
            {
                // Only stages with a positive MaxLayer are recorded, so a zero entry is treated
                // the same as a missing stage.
                if(proto.TeamUp.TodayMaxLayer[i].MaxLayer > 0)
                {
                    passLayer[proto.TeamUp.TodayMaxLayer[i].Stage] = proto.TeamUp.TodayMaxLayer[i].MaxLayer;
                }
            }
        }

        /// <summary>
        /// Applies the CheckLayerIsOpen rule to this member's own progress, after first checking
        /// the member's MeridianStage. For example, with passLayer[1] = 2 the member may enter
        /// layers up to 3 of stage 1; with no entry, only layer 1.
        /// </summary>
        public bool CanEnter(TeamMountainDB db)
        {
            if (db.minMeridianStage > proto.MeridianStage)
            {
                return false;
            }
            if (passLayer.ContainsKey(db.stage))
            {
                return passLayer[db.stage] + 1 >= db.layer;
            }
            else
            {
                return 1 >= db.layer;
            }
        }
    }

    /// <summary>
    /// Holds one hero's result from a cleared run: whether it was a first pass, and the prize.
    /// </summary>
    public class VictoryData
    {
        public HeroProfileProto heroProto;
        public bool firstPass;
        public PrizeProto prize;
        public VictoryData(HeroProfileProto proto, bool firstPass, PrizeProto prize)
        {
            heroProto = proto;
            this.firstPass = firstPass;
            this.prize = prize;
        }
    }

    /// <summary>
    /// Pairs an inviting hero's profile with a layer number.
    /// </summary>
    public class TeamInviteInfo
    {
        public HeroProfileProto heroProto;
        public int layer;
        public TeamInviteInfo(HeroProfileProto proto, int layer)
        {
            heroProto = proto;
            this.layer = layer;
        }
    }
}
