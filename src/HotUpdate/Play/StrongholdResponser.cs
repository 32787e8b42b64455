/*
 * Decodes the server's replies and pushes for the stronghold battle mode (module 100) and applies
 * them to the shared StrongholdData and StrongholdGridMgr state. OnInit maps each sub-message id
 * to a handler, and each handler reads its fields from the ByteBuf in a fixed order. The full
 * snapshot handler, OnStrongholdGetOk, rebuilds the state. Most later pushes check InitedData
 * first and drop their message if it is not set. After that they move hero profiles between each
 * stronghold's attackList, garrisonList, stayPlayer and walkList, and keep the player's own
 * AttactTeam and GarrisonTeam in step. Error replies read one int code and show a localized tip
 * for it, and most state changes end by raising an EventModule event so views can refresh.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using Proto;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// Holds no state of its own. Every handler reads and writes the ManagedSingleton/Singleton
    /// instances, so the order in which messages arrive decides the client state. A push handled
    /// before the snapshot is usually dropped by its InitedData check.
    /// </summary>
    public class StrongholdResponser : BaseResponser
    {
        /// <summary>
        /// The module id whose sub-messages are routed to the handlers registered in OnInit.
        /// </summary>
        public override int ModId => 100;

        /// <summary>
        /// Registers sub-message ids 0 through 37, each once, to a handler. Odd ids from 1 to 35
        /// are mostly error replies and even ids their success replies, but the pushes at 20, 21,
        /// 24, 28 and 37 break that pattern, so check the table before adding a new id.
        /// </summary>
        protected override void OnInit()
        {
            // 服务器错误
            handlers.Add(0, OnStrongholdErr);
            // 据点回包
            handlers.Add(1, OnStrongholdGetErr);
            // Sub-message 2 is the full snapshot. It resets the local stronghold state and is the
            // only place here that fills StrongholdDict from scratch.
            handlers.Add(2, OnStrongholdGetOk);
            // 报名信息回包
            handlers.Add(3, OnStrongholdSignUpGetOk);
            // 报名错误回包
            handlers.Add(4, OnStrongholdSignUpErr);
            // 报名成功回包
            handlers.Add(5, OnStrongholdSignUpOk);

            // 设置队伍错误回报
            handlers.Add(6, OnStrongholdTeamSetErr);
            // 设置队伍正确回报
            handlers.Add(7, OnStrongholdTeamSetOk);
            // 设置队伍行军错误
            handlers.Add(8, OnStrongholdTeamWalkErr);
            // 设置队伍行军正确
            handlers.Add(9, OnStrongholdTeamWalkOk);
            // 部队返回大本营错误
            handlers.Add(10, OnStrongholdTeamBackErr);
            // 部队返回大本营正确
            handlers.Add(11, OnStrongholdTeamBackOk);

            // 攻打驻守队伍错误
            handlers.Add(12, OnStrongholdFightErr);
            // 攻打驻守队伍正确
            handlers.Add(13, OnStrongholdFightOk);
            // 发起反抗错误
            handlers.Add(14, OnStrongholdResistErr);
            // 发起反抗正确
            handlers.Add(15, OnStrongholdResistOk);
            // 攻打进攻队列中的玩家错误
            handlers.Add(16, OnStrongholdStrikeAttackErr);
            // 攻打进攻队列中的玩家正确
            handlers.Add(17, OnStrongholdStrikeAttackOk);
            // 复活古神错误
            handlers.Add(18, OnStrongholdReviveErr);
            // 复活古神成功
            handlers.Add(19, OnStrongholdReviveOk);

            // 攻击结果返回
            handlers.Add(20, OnStrongholdBattleFightResult);
            // 行军队伍生命更新
            handlers.Add(21, OnStrongholdBattleActorHpChange);
            // 获取门派排行榜错误回包
            handlers.Add(22, OnStrongholdBattleGuildRankErr);
            // 获取门派排行榜成功回包
            handlers.Add(23, OnStrongholdBattleGuildRankOk);

            // 设置队伍时队伍战力推送
            handlers.Add(24, OnStrongholdTeamPowerOk);
            // 获取玩家简略信息错误回包
            handlers.Add(25, OnStrongholdBattleHeroInfoErr);
            // 获取玩家简略信息成功回包
            handlers.Add(26, OnStrongholdBattleHeroInfoOk);

            // 恢复行动力错误回包
            handlers.Add(27, OnStrongholdBattleEneryRecoverErr);
            // 据点占领变更推送
            handlers.Add(28, OnStrongholdBattleOccupyUpdate);
            // 获取据点战总情况错误
            handlers.Add(29, OnStrongholdBattleGuildInfoErr);
            // 获取据点战总情况成功
            handlers.Add(30, OnStrongholdBattleGuildInfoOk);
            // 获取古神战力错误
            handlers.Add(31, OnStrongholdBattleActorPowerGetErr);
            // 获取古神战力成功
            handlers.Add(32, OnStrongholdBattleActorPowerGetOk);
            // 据点上队伍的最高战力错误
            handlers.Add(33, OnStrongholdBattlePointTeamMaxPowerGetErr);
            // 据点上队伍的最高战力成功
            handlers.Add(34, OnStrongholdBattlePointTeamMaxPowerGetOk);
            
            // 获取玩家展示信息错误
            handlers.Add(35, OnStrongholdBattleHeroBaseInfoErr);
            // 获取玩家展示信息成功
            handlers.Add(36, OnStrongholdBattleHeroBaseInfoOk);
            // 据点战等级推送
            handlers.Add(37, OnStrongholdBattleHeroLevelGuild);
        }

        /// <summary>
        /// Sub-message 0 is registered but its body reads nothing from the buffer.
        /// </summary>
        private void OnStrongholdErr(ByteBuf buf)
        {
        }

        /// <summary>
        /// Code 1 is handled silently and no tip is shown. Any other code is shown with the generic
        /// message together with the raw code.
        /// </summary>
        private void OnStrongholdGetErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            // For example, errCode 1 shows nothing, while errCode 3 opens a tip carrying 3.
            if (errCode != 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("获取据点战信息错误未知错误ID",errCode);
            }
        }
        /// <summary>
        /// Field order: round, sign-up flag, open flag, then a branch. If the mode is closed, the
        /// handler stops. If the guild is not signed up, occupant pairs follow. If it is signed up,
        /// the guild's stats, injured actors, the attack team, garrison teams and full stronghold
        /// records follow. Every branch ends by raising StrongholdGetOk, so listeners see it
        /// whichever branch was taken.
        /// </summary>
        private void OnStrongholdGetOk(ByteBuf buf)
        {
            // InitData runs before Clear, so the containers exist before they are emptied. Every
            // later field is then written into fresh state.
            ManagedSingleton<StrongholdData>.Ins.InitData();
            ManagedSingleton<StrongholdData>.Ins.Clear();
            
            // Round and IsSignUp are stored before the open check, so even a closed-mode reply
            // updates them.
            ManagedSingleton<StrongholdData>.Ins.Round = SocketByteUtil.ReadInt32(buf);
            
            // 报名信息
            ManagedSingleton<StrongholdData>.Ins.IsSignUp = SocketByteUtil.ReadBool(buf);
            // When the mode is closed, nothing further is read and the stronghold grid cells are
            // left as they were.
            var isOpen = SocketByteUtil.ReadBool(buf);
            if (!isOpen)
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdGetOk);
                return;
            }

            // This int is consumed only to keep the read position aligned with the fields that
            // follow.
            SocketByteUtil.ReadInt32(buf);
            // Guilds that have not signed up get only the ownership of each cell. StrongholdDict,
            // the teams and the walks are not filled, and StartAllWalk is not run.
            if (!ManagedSingleton<StrongholdData>.Ins.IsSignUp)
            {
                // 未报名
                while (buf.ReadableCount > 0)
                {
                    // Each record is a grid id followed by a GuildIdProto, and records are read
                    // until the buffer is empty. GetCell must return a cell for every id sent,
                    // because its db and info are used right away.
                    var grid =SocketByteUtil.ReadInt32(buf);
                    var gid = new GuildId(MessageUtils.DeSerialize<GuildIdProto>(buf));
                    var cell = Singleton<StrongholdGridMgr>.Ins.GetCell(grid);
                    var info = new StrongholdInfo(cell.db, cell);
                    info.occupyGuildId = gid;
                    cell.info = info;
                }

                Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdGetOk);
                return;
            }

            // 门派评分
            ManagedSingleton<StrongholdData>.Ins.Score = SocketByteUtil.ReadInt32(buf);
            
            // 当前连胜场次
            ManagedSingleton<StrongholdData>.Ins.BeatCount = SocketByteUtil.ReadInt32(buf);
            
            // 已获取据点门派分
            ManagedSingleton<StrongholdData>.Ins.GuildScore = SocketByteUtil.ReadInt64(buf);
            
            // 已占领据点数
            ManagedSingleton<StrongholdData>.Ins.GuildOccupyCount = SocketByteUtil.ReadInt32(buf);
            // 受伤古神名单
            var injureCount = SocketByteUtil.ReadInt32(buf);
            // Each injured actor's health is stored as 100 minus the percent lost, then recovery
            // is started from the server's recover time. For example, HurtHpPer 35 gives a health
            // of 65.
            for (int i = 0; i < injureCount; i++)
            {
                var data = MessageUtils.DeSerialize<StrongpointInjuredActorProto>(buf);
                var actor = ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(data.ActorId);
                // SetHealth runs before the times are assigned here, while the HP-change push sets
                // the times first. Keep each order as it is unless the actor class is checked.
                actor.SetHealth(100 - data.HurtHpPer);
                actor.reviveTime = data.ReviveTime;
                actor.updateHpTime = data.RecoverTime;
                actor.StartHealthRecovery();
            }

            // 战斗队伍
            injureCount = SocketByteUtil.ReadInt32(buf);
            // A new attack team object is created only when at least one member is sent. With a
            // count of 0, AttactTeam keeps whatever value InitData and Clear left.
            if (injureCount > 0)
            {
                ManagedSingleton<StrongholdData>.Ins.AttactTeam = new StrongholdTeamInfo();
            }

            // Members are written by slot index 0, 1, 2 in the order received, so the count must
            // not exceed the size of the Team array.
            for (int i = 0; i < injureCount; i++)
            {
                ManagedSingleton<StrongholdData>.Ins.AttactTeam.Team[i] =
                    MessageUtils.DeSerialize<StrongpointTeamActorProto>(buf);
            }

            // 驻守队伍名单
            injureCount = SocketByteUtil.ReadInt32(buf);
            // Each garrison record is a stronghold id followed by exactly three team-actor protos.
            // The inner loop is fixed at 3 and does not read a count.
            for (int i = 0; i < injureCount; i++)
            {
                var info = new StrongholdTeamInfo();
                info.strongholdId = SocketByteUtil.ReadInt32(buf);
                // The count 3 here must match the server layout. Reading a different number would
                // shift every field after it.
                for (int j = 0; j < 3; j++)
                {
                    info.Team[j] = MessageUtils.DeSerialize<StrongpointTeamActorProto>(buf);
                }

                ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Add(info);
            }
            
            // 行军和战斗队伍
            // 行军和战斗队伍名单
            ManagedSingleton<StrongholdData>.Ins.StrongholdDict.Clear();
            // Each record is a grid id followed by a StrongholdInfo payload, which Decode reads
            // from the buffer. The same StrongholdInfo object is set on the grid cell and stored
            // in StrongholdDict under its grid id, so changes made through either are visible
            // through the other.
            injureCount = SocketByteUtil.ReadInt32(buf);
            for (int i = 0; i < injureCount; i++)
            {
                var grid = SocketByteUtil.ReadInt32(buf);
                var cell = Singleton<StrongholdGridMgr>.Ins.GetCell(grid);
                var info = new StrongholdInfo(cell.db, cell);
                info.Decode(buf);
                cell.info = info;
                ManagedSingleton<StrongholdData>.Ins.StrongholdDict.Add(grid, info);
            }
            
            // Walks are started and the safe time is checked only after StrongholdDict is
            // complete, so both can look up any stronghold in the snapshot.
            ManagedSingleton<StrongholdData>.Ins.StartAllWalk();
            ManagedSingleton<StrongholdData>.Ins.CheckSafeTime();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdGetOk);
        }

        /// <summary>
        /// The reply carries one int, the sign-up price, which is passed straight to the sign-up
        /// popup as its open argument.
        /// </summary>
        private void OnStrongholdSignUpGetOk(ByteBuf buf)
        {
            var price = SocketByteUtil.ReadInt32(buf);
            Singleton<WindowManager>.Ins.Open<StrongholdSignUpWindow>(UIRootType.PopUI,price);
        }

        /// <summary>
        /// Codes 1 to 7 each have their own message. Any other value falls to the default tip,
        /// which still shows the raw code.
        /// </summary>
        private void OnStrongholdSignUpErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            // Each branch passes the same errCode along with its text, so the tip can show the
            // number next to the message.
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("没有权限",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在报名阶段",errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("已报名",errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("报名门派数量上限",errCode);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("报名门派成员数量限制",errCode);
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips("报名门派等级限制",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("据点战报名错误未知错误ID",errCode);
                    break;
            }
        }

        /// <summary>
        /// The body is empty. Receiving this reply is enough to mark the guild as signed up and
        /// notify listeners, without waiting for a new snapshot.
        /// </summary>
        private void OnStrongholdSignUpOk(ByteBuf buf)
        {
            ManagedSingleton<StrongholdData>.Ins.IsSignUp = true;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdSignUp);
        }

        /// <summary>
        /// Codes 1 to 16 each have their own message, and anything else gets the generic
        /// team-setting tip.
        /// </summary>
        private void OnStrongholdTeamSetErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未报名",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在开战阶段",errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误",errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("没有解锁古神",errCode);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("古神已死亡",errCode);
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips("重复古神",errCode);
                    break;
                case 8:
                    TipsUtils.ServerErrorCodeOpenTips("古神数量不足",errCode);
                    break;
                case 9:
                    TipsUtils.ServerErrorCodeOpenTips("在进攻队伍中",errCode);
                    break;
                case 10:
                    TipsUtils.ServerErrorCodeOpenTips("在驻守队伍中",errCode);
                    break;
                case 11:
                    TipsUtils.ServerErrorCodeOpenTips("已上阵",errCode);
                    break;
                case 12:
                    TipsUtils.ServerErrorCodeOpenTips("进攻队伍未在目标点",errCode);
                    break;
                case 13:
                    TipsUtils.ServerErrorCodeOpenTips("队伍战斗中",errCode);
                    break;
                case 14:
                    TipsUtils.ServerErrorCodeOpenTips("大本营已被攻占",errCode);
                    break;
                case 15:
                    TipsUtils.ServerErrorCodeOpenTips("驻守据点数量上限",errCode);
                    break;
                case 16:
                    TipsUtils.ServerErrorCodeOpenTips("据点不存在",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("设置队伍错误未知错误ID",errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Field order: hero profile, stronghold id, attack flag, a cooldown int64, then three
        /// team-actor protos. The flag decides whether the hero is tracked as attacking or
        /// garrisoning that stronghold.
        /// </summary>
        private void OnStrongholdTeamSetOk(ByteBuf buf)
        {
            // Dropped until the snapshot has been applied, because the stronghold lookup below
            // depends on that state.
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }

            // All fields must be read in this order whatever branch is taken, because each later
            // read depends on the read position left by the earlier ones.
            var hero = MessageUtils.DeSerialize<HeroProfileProto>(buf);
            var strongholdId = SocketByteUtil.ReadInt32(buf);
            var isAttack = SocketByteUtil.ReadBool(buf);
            var cd = SocketByteUtil.ReadInt64(buf);
            // 队伍
            var team = new StrongpointTeamActorProto[3];
            // The returned info is used without a null check in both branches, so the id must name
            // a known stronghold.
            var info = ManagedSingleton<StrongholdData>.Ins.GetStronghold(strongholdId);
            for (int j = 0; j < team.Length; j++)
            {
                team[j] = MessageUtils.DeSerialize<StrongpointTeamActorProto>(buf);
            }

            // In the attack branch, only the player's own hero updates AttactTeam. Any hero, the
            // player's or another, is then added to this stronghold's stayPlayer once, because the
            // Exists check keeps a repeated push from adding a duplicate.
            if (isAttack)
            {
                // 自己设置的进攻队伍
                if (GlobalModule.SelfData.HeroId.IsSame(hero.Id))
                {
                    // When no attack team exists yet, one is created and bound to this stronghold
                    // id. When one exists, only its three slots are replaced and its strongholdId
                    // stays as it was.
                    if (ManagedSingleton<StrongholdData>.Ins.AttactTeam == null)
                    {
                        // 门派大本营
                        var stTeamInfo = new StrongholdTeamInfo();
                        stTeamInfo.strongholdId = strongholdId;
                        for (int i = 0; i < team.Length; i++)
                        {
                            stTeamInfo.Team[i] = team[i];
                        }
                        ManagedSingleton<StrongholdData>.Ins.AttactTeam = stTeamInfo;
                    }
                    else
                    {
                        // Slots are copied by index, so a team that changes keeps the same
                        // StrongholdTeamInfo object that other code may be holding.
                        for (int i = 0; i < team.Length; i++)
                        {
                            ManagedSingleton<StrongholdData>.Ins.AttactTeam.Team[i] = team[i];
                        }
                    }
                }
                // 据点上进攻列表
                if (!info.stayPlayer.Exists(x => HeroId.IsSame(x.Id, hero.Id)))
                {
                    info.stayPlayer.Add(hero);
                }
            }
            else
            {
                // 自己设置的驻守队伍
                if (GlobalModule.SelfData.HeroId.IsSame(hero.Id))
                {
                    // Own garrison teams are keyed by stronghold id. An existing entry is updated
                    // in place, and otherwise a new one is appended, so each stronghold has at
                    // most one own garrison entry along this path.
                    var stTeamInfo = ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Find(x=>x.strongholdId == strongholdId);
                    if (stTeamInfo != null)
                    {
                        for (int i = 0; i < team.Length; i++)
                        {
                            stTeamInfo.Team[i] =team[i];
                        }
                    }
                    else
                    {
                        stTeamInfo = new StrongholdTeamInfo();
                        stTeamInfo.strongholdId = strongholdId;
                        for (int i = 0; i < team.Length; i++)
                        {
                            stTeamInfo.Team[i] = team[i];
                        }
                        ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Add(stTeamInfo);
                    }
                }
                // 据点的驻守列表
                if (!info.garrisonList.Exists(x => HeroId.IsSame(hero.Id, x.Id)))
                {
                    info.garrisonList.Add(hero);
                }
            }

            // The stronghold id is passed as the event argument so that listeners can refresh just
            // that stronghold.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdTeamSet,null,strongholdId);
        }

        /// <summary>
        /// Codes 1 to 14 each have their own message, and any other value gets the generic march
        /// tip.
        /// </summary>
        private void OnStrongholdTeamWalkErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未报名",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在开战阶段",errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足",errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("不可行走，路径错误",errCode);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("路径点重复",errCode);
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips("队伍战斗中",errCode);
                    break;
                case 8:
                    TipsUtils.ServerErrorCodeOpenTips("所有古神已死亡",errCode);
                    break;
                case 9:
                    TipsUtils.ServerErrorCodeOpenTips("进攻队伍未在目标点",errCode);
                    break;
                case 10:
                    TipsUtils.ServerErrorCodeOpenTips("大本营保护期",errCode);
                    break;
                case 11:
                    TipsUtils.ServerErrorCodeOpenTips("没有设置进攻队伍",errCode);
                    break;
                case 12:
                    TipsUtils.ServerErrorCodeOpenTips("大本营已被攻占",errCode);
                    break;
                case 13:
                    TipsUtils.ServerErrorCodeOpenTips("路径经过其它门派据点",errCode);
                    break;
                case 14:
                    TipsUtils.ServerErrorCodeOpenTips("据点不存在",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("行军错误未知错误ID",errCode);
                    break;
            }
        }

        /// <summary>
        /// Builds a march from a hero, an ordered list of grid cells, and start and end times, then
        /// attaches it to the destination and to the global walk list before starting it.
        /// </summary>
        private void OnStrongholdTeamWalkOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            
            var hero = MessageUtils.DeSerialize<HeroProfileProto>(buf);
            var walkInfo = new StrongholdWalkInfo();
            walkInfo.hero = hero;
            // 目标点数量
            var injureCount = SocketByteUtil.ReadInt32(buf);
            // The path is read as a count followed by that many grid ids, and GetCell resolves
            // each id to a cell in order.
            for (int i = 0; i < injureCount; i++)
            {
                var grid = SocketByteUtil.ReadInt32(buf);
                walkInfo.path.Add(Singleton<StrongholdGridMgr>.Ins.GetCell(grid));
            }

            // Both times are int64 values read right after the path, in this order: start, then
            // end.
            walkInfo.startWalkTime = SocketByteUtil.ReadInt64(buf);
            walkInfo.endWalkTime = SocketByteUtil.ReadInt64(buf);
            // The last path cell is the destination, and it is that cell's info that tracks the
            // incoming walk. An empty path would make ^1 throw, and the destination cell's info
            // must already be set.
            walkInfo.path[^1].info.walkList.Add(walkInfo);
            // The walk is registered in both places before Start is called, so anything Start
            // triggers can already find it.
            ManagedSingleton<StrongholdData>.Ins.WalkInfoList.Add(walkInfo);
            walkInfo.Start();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdTeamWalk,null,walkInfo);
        }

        /// <summary>
        /// Codes 1 to 7 each have their own message, and any other value gets the generic
        /// withdrawal tip.
        /// </summary>
        private void OnStrongholdTeamBackErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未报名",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在开战阶段",errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误",errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("没有队伍",errCode);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("队伍战斗中",errCode);
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips("大本营已被攻占",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("撤军错误未知错误ID",errCode);
                    break;
            }
        }

        /// <summary>
        /// Removes a hero's team from a stronghold and, for attackers, puts the hero back at their
        /// guild's home base. It also updates the player's own team records when the hero is the
        /// player.
        /// </summary>
        private void OnStrongholdTeamBackOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            
            // Field order: hero id, guild id, stronghold id, attack flag. HeroId and GuildId
            // decode themselves from the buffer.
            var heroId = new HeroId();
            heroId.Decode(buf);
            var gid = new GuildId();
            gid.Decode(buf);
            var strongholdId = SocketByteUtil.ReadInt32(buf);
            var isAttack = SocketByteUtil.ReadBool(buf);
            // 据点上的行军信息
            var stInfo = ManagedSingleton<StrongholdData>.Ins.GetStronghold(strongholdId);
            // An unknown stronghold id skips the list updates, but the own-team update and the
            // event below still run.
            if (stInfo != null)
            {
                // An attacker is searched for in attackList first, then in stayPlayer, then among
                // the walks heading here. The first list that holds the hero is the one the hero
                // is taken from.
                if (isAttack)
                {
                    // 从据点上的攻击列表中移除
                    var hero = stInfo.attackList.FirstOrDefault(x => heroId.IsSame(x.Id));
                    if (hero == null)
                    {
                        // 从据点上的驻守名单中移除
                        hero = stInfo.stayPlayer.FirstOrDefault(x => heroId.IsSame(x.Id));
                        if (hero != null)
                        {
                            stInfo.stayPlayer.Remove(hero);
                        }
                        else
                        {
                            // 移动过程中的行军信息,把这个路线取消了
                            var walkInfo=stInfo.walkList.FirstOrDefault(x => heroId.IsSame(x.hero.Id));
                            // A march still on its way is cancelled through walkInfo.Remove, and
                            // its hero profile is reused for the move home.
                            if (walkInfo != null)
                            {
                                hero = walkInfo.hero;
                                walkInfo.Remove();
                            }
                        }
                    }
                    else
                    {
                        stInfo.attackList.Remove(hero);
                    }

                    // If none of the three lists held the hero, an error is logged and nothing is
                    // added below.
                    if (hero == null)
                    {
                        LogUtil.LogError("据点战战斗结束数据出错！");
                    }
                    // 加到所属门派大本营的驻守名单
                    foreach (var stronghold in ManagedSingleton<StrongholdData>.Ins.StrongholdDict.Values)
                    {
                        // Every stronghold whose home base belongs to the hero's guild gets the
                        // hero in its stayPlayer. The loop scans all of StrongholdDict and does
                        // not stop at the first match.
                        if (hero != null && stronghold.homeBase != null && stronghold.homeBase.guildId.IsSame(gid))
                        {
                            stronghold.stayPlayer.Add(hero);
                        }
                    }
                }
                else
                {
                    // 从据点上的驻守列表中移除
                    var hero = stInfo.garrisonList.FirstOrDefault(x => heroId.IsSame(x.Id));
                    if (hero != null)
                    {
                        stInfo.garrisonList.Remove(hero);
                    }
                }
            }

            // This runs whether or not the stronghold lookup succeeded, so the player's own team
            // state follows the server even when the stronghold is unknown.
            if (GlobalModule.SelfData.HeroId.IsSame(heroId))
            {
                // The attack team is moved back to the id of OriginalStronghold's db, which
                // assumes both AttactTeam and OriginalStronghold are set. A withdrawn garrison
                // drops every own entry for that stronghold.
                if (isAttack)
                {
                    // 进攻队伍回家
                    ManagedSingleton<StrongholdData>.Ins.AttactTeam.strongholdId = ManagedSingleton<StrongholdData>.Ins.OriginalStronghold.db.id;
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdGoBackHome);
                }
                else
                {
                    // 驻守队伍回家
                    // 从自己的驻守队伍中移除
                    ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.RemoveAll(x=>x.strongholdId == strongholdId);
                }
            }
            
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdTeamBack,null,strongholdId);
        }

        /// <summary>
        /// Codes 1 to 15 each have their own message, and any other value gets the generic
        /// attack-start tip.
        /// </summary>
        private void OnStrongholdFightErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未报名",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在开战阶段",errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误",errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("进攻队伍未在目标点",errCode);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("目标对手未在目标点",errCode);
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips("队伍战斗中",errCode);
                    break;
                case 8:
                    TipsUtils.ServerErrorCodeOpenTips("对方战斗中",errCode);
                    break;
                case 9:
                    TipsUtils.ServerErrorCodeOpenTips("大本营已被攻占",errCode);
                    break;
                case 10:
                    TipsUtils.ServerErrorCodeOpenTips("大本营保护期",errCode);
                    break;
                case 11:
                    TipsUtils.ServerErrorCodeOpenTips("还有玩家正在驻守，不能攻打守卫",errCode);
                    break;
                case 12:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足",errCode);
                    break;
                case 13:
                    TipsUtils.ServerErrorCodeOpenTips("据点不存在",errCode);
                    break;
                case 14:
                    TipsUtils.ServerErrorCodeOpenTips("所有古神已死亡",errCode);
                    break;
                case 15:
                    TipsUtils.ServerErrorCodeOpenTips("对方大本营已被攻占",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("发起攻击错误未知错误ID",errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Starts a fight. The attacker and, unless the target is the guard, the defending garrison
        /// hero are taken out of their lists and kept in a StrongholdFightInfo until the result
        /// push returns them.
        /// </summary>
        private void OnStrongholdFightOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            // The stronghold must be known, because attackList is read from it right away.
            var strongholdId = SocketByteUtil.ReadInt32(buf);
            var info = ManagedSingleton<StrongholdData>.Ins.GetStronghold(strongholdId);
            var fightInfo = new StrongholdFightInfo();
            fightInfo.info = info;
            // The attacker is removed from attackList before the fight is recorded. If the
            // attacker is not found, attackInfo is null and RecordFight declines the fight, yet
            // the event still fires.
            var attackHeroId = MessageUtils.DeSerialize<HeroIDProto>(buf);
            var attackHero =
                info.attackList.FirstOrDefault(x => HeroId.IsSame(attackHeroId, x.Id));
            if (attackHero != null)
            {
                info.attackList.Remove(attackHero);
            }

            fightInfo.attackInfo = attackHero;
            // isGuard decides the layout of the rest of the message. When it is true, no defender
            // id follows and guardInfo stays unset.
            fightInfo.isGuard = SocketByteUtil.ReadBool(buf);
            // A garrisoned player is the defender here. Their profile leaves garrisonList for the
            // length of the fight.
            if (!fightInfo.isGuard)
            {
                var guardHeroId = MessageUtils.DeSerialize<HeroIDProto>(buf);
                var guardHero =
                    info.garrisonList.FirstOrDefault(x => HeroId.IsSame(guardHeroId, x.Id));
                if (guardHero != null)
                {
                    info.garrisonList.Remove(guardHero);
                }

                fightInfo.guardInfo = guardHero;
            }

            // The end time is the last field. It is read in both layouts, after the optional
            // defender id.
            fightInfo.fightEndTime = SocketByteUtil.ReadInt64(buf);
            // Recording happens after both profiles have been pulled from their lists, so the
            // fight entry holds the only reference to them until the result arrives.
            RecordFight(info, fightInfo);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdFight, null, strongholdId);
        }

        /// <summary>
        /// A missing attacker is only logged, and the fight is not recorded: no result could
        /// close it, and every reader of the fight lists reads its attacker. The fight is kept
        /// both on the stronghold and in the global list. The result handler removes it from both.
        /// </summary>
        private void RecordFight(StrongholdInfo info, StrongholdFightInfo fightInfo)
        {
            // The check runs before either list is touched, so the two lists stay in step: a fight
            // is in both or in neither.
            if (fightInfo.attackInfo == null)
            {
                LogUtil.LogError("据点战数据出错！");
                return;
            }
            // Both lists hold the same object, which lets the result handler drop it from each by
            // reference.
            info.fightList.Add(fightInfo);
            ManagedSingleton<StrongholdData>.Ins.FightInfoList.Add(fightInfo);
        }

        /// <summary>
        /// Codes 1 to 10 each have their own message, and any other value gets the generic resist
        /// tip.
        /// </summary>
        private void OnStrongholdResistErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未报名",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在开战阶段",errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误",errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("驻守队伍未在目标点",errCode);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("目标对手未在目标点",errCode);
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips("队伍战斗中",errCode);
                    break;
                case 8:
                    TipsUtils.ServerErrorCodeOpenTips("对方战斗中",errCode);
                    break;
                case 9:
                    TipsUtils.ServerErrorCodeOpenTips("大本营已被攻占",errCode);
                    break;
                case 10:
                    TipsUtils.ServerErrorCodeOpenTips("对方大本营已被攻占",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("发起反抗错误未知错误ID",errCode);
                    break;
            }
        }
        
        /// <summary>
        /// The same flow as the attack start, except that the defender id is always present and
        /// isGuard keeps its default value.
        /// </summary>
        private void OnStrongholdResistOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            
            var strongholdId = SocketByteUtil.ReadInt32(buf);
            var info = ManagedSingleton<StrongholdData>.Ins.GetStronghold(strongholdId);
            var fightInfo = new StrongholdFightInfo();
            fightInfo.info = info;
            var attackHeroId = MessageUtils.DeSerialize<HeroIDProto>(buf);
            var attackHero =
                info.attackList.FirstOrDefault(x => HeroId.IsSame(attackHeroId, x.Id));
            if (attackHero != null)
            {
                info.attackList.Remove(attackHero);
            }

            fightInfo.attackInfo = attackHero;
            // Unlike the attack start, the message has no isGuard flag, so the defender id is read
            // straight after the attacker id.
            var guardHeroId = MessageUtils.DeSerialize<HeroIDProto>(buf);
            var guardHero =
                info.garrisonList.FirstOrDefault(x => HeroId.IsSame(guardHeroId, x.Id));
            if (guardHero != null)
            {
                info.garrisonList.Remove(guardHero);
            }

            fightInfo.guardInfo = guardHero;
            fightInfo.fightEndTime = SocketByteUtil.ReadInt64(buf);
            // The resist fight goes through the same recording and result path as a normal attack,
            // and only the raised event is different.
            RecordFight(info, fightInfo);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdResist, null, strongholdId);
        }
        
        /// <summary>
        /// Codes 1 to 10 each have their own message, and any other value gets the generic tip for
        /// striking a queued attacker.
        /// </summary>
        private void OnStrongholdStrikeAttackErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未报名",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在开战阶段",errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误",errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("驻守队伍未在目标点",errCode);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("目标对手未在目标点",errCode);
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips("队伍战斗中",errCode);
                    break;
                case 8:
                    TipsUtils.ServerErrorCodeOpenTips("对方战斗中",errCode);
                    break;
                case 9:
                    TipsUtils.ServerErrorCodeOpenTips("大本营已被攻占",errCode);
                    break;
                case 10:
                    TipsUtils.ServerErrorCodeOpenTips("对方大本营已被攻占",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("攻打进攻队列中的玩家错误未知错误ID",errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Both fighters come from this stronghold's attackList, and strike is set to true. The
        /// first id read is stored as guardInfo and the second as attackInfo.
        /// </summary>
        private void OnStrongholdStrikeAttackOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            
            var strongholdId = SocketByteUtil.ReadInt32(buf);
            var info = ManagedSingleton<StrongholdData>.Ins.GetStronghold(strongholdId);
            var fightInfo = new StrongholdFightInfo();
            // The strike flag is set before recording, so readers of the fight list can tell this
            // kind of fight apart from the other fights.
            fightInfo.strike = true;
            fightInfo.info = info;
            var attackHeroId = MessageUtils.DeSerialize<HeroIDProto>(buf);
            var attackHero =
                info.attackList.FirstOrDefault(x => HeroId.IsSame(attackHeroId, x.Id));
            if (attackHero != null)
            {
                info.attackList.Remove(attackHero);
            }

            // The hero named first is stored as the guard. The result handler finds fights by
            // attackInfo, so this fight is matched later by the second id read.
            fightInfo.guardInfo = attackHero;
            var guardHeroId = MessageUtils.DeSerialize<HeroIDProto>(buf);
            var guardHero =
                info.attackList.FirstOrDefault(x => HeroId.IsSame(guardHeroId, x.Id));
            if (guardHero != null)
            {
                info.attackList.Remove(guardHero);
            }

            // If the second hero is not in attackList, attackInfo is null and RecordFight logs an
            // error instead of recording the fight.
            fightInfo.attackInfo = guardHero;
            
            fightInfo.fightEndTime = SocketByteUtil.ReadInt64(buf);
            RecordFight(info, fightInfo);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdStrikeAttack, null, strongholdId);
        }

        /// <summary>
        /// Codes 1 to 6 each have their own message, and any other value gets the generic revive
        /// tip.
        /// </summary>
        private void OnStrongholdReviveErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未报名",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在开战阶段",errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("参数重复",errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("没有死亡的古神",errCode);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("复活古神",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("复活古神未知错误ID",errCode);
                    break;
            }
        }
        
        /// <summary>
        /// The body is a bare list of actor ids, read until the buffer is empty. Each actor must be
        /// resolvable, because OnRevive is called on it without a check.
        /// </summary>
        private void OnStrongholdReviveOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            // An empty body revives nothing, but the revive event is still raised.
            while (buf.ReadableCount > 0)
            {
                var actorId = SocketByteUtil.ReadInt32(buf);
                var actor = ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(actorId);
                actor.OnRevive();
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdReviveActor);
        }

        /// <summary>
        /// Ends a fight. It removes the fight record, then sends each fighter to a list chosen by
        /// two flags: whether the attacker won and whether the stronghold changed hands. A grid id
        /// is read only in some branches.
        /// </summary>
        private void OnStrongholdBattleFightResult(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }

            // Field order: stronghold id, the attacker's hero id, attack-won flag, occupy flag,
            // then an optional grid id.
            var strongholdId = SocketByteUtil.ReadInt32(buf);
            var info = ManagedSingleton<StrongholdData>.Ins.GetStronghold(strongholdId);
            var proto = MessageUtils.DeSerialize<HeroIDProto>(buf);
            var isSelfEnd = false;
            // The player is involved as the attacker when the id in the message is their own. The
            // defender side is checked further down.
            if (GlobalModule.SelfData.HeroId.IsSame(proto))
            {
                isSelfEnd = true;
            }

            // A fight is found by its attacker id. Fights with a null attackInfo are skipped
            // by this lookup.
            var fightInfo = info.fightList.FirstOrDefault(x=>x.attackInfo != null && HeroId.IsSame(x.attackInfo.Id,proto));
            // When no matching fight exists, the handler logs and returns before reading the two
            // flags. The rest of the message is left unread and no end event is raised.
            if (fightInfo != null)
            {
                ManagedSingleton<StrongholdData>.Ins.FightInfoList.Remove(fightInfo);
                info.fightList.Remove(fightInfo);
            }
            else
            {
                LogUtil.LogError("据点战战斗结束数据出错！");
                return;
            }
            // The two flags pick one of four branches. A grid id follows only when the attacker
            // won and took the stronghold, or when the attacker lost.
            var isAttackWin = SocketByteUtil.ReadBool(buf);
            var isOccupy = SocketByteUtil.ReadBool(buf);
            // A winning attacker goes back into this stronghold's attackList. Whether the defender
            // is moved depends on the occupy flag.
            if (isAttackWin)
            {
                info.attackList.Add(fightInfo.attackInfo);
                // When the stronghold is taken, the defender goes to the stayPlayer of the grid
                // named by the server. When the player was that defender, the result view is
                // opened for them as well.
                if (isOccupy)
                {
                    var grid = SocketByteUtil.ReadInt32(buf);
                    // 驻守失败，被占领
                    var target = ManagedSingleton<StrongholdData>.Ins.GetStronghold(grid);
                    // A fight against the guard has no guardInfo, so nothing is moved for it.
                    if (fightInfo.guardInfo != null)
                    {
                        target.stayPlayer.Add(fightInfo.guardInfo);
                        if (GlobalModule.SelfData.HeroId.IsSame(fightInfo.guardInfo.Id))
                        {
                            isSelfEnd = true;
                        }
                    }
                }
                else
                {
                    // 加守卫准备回家
                    if (!fightInfo.isGuard)
                    {
                        // 驻守失败，回家
                        if (GlobalModule.SelfData.HeroId.IsSame(fightInfo.guardInfo.Id))
                        {
                            isSelfEnd = true;
                            // 从自己的驻守队伍中移除
                            ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.RemoveAll(x=>x.strongholdId == strongholdId);
                        }
                    }
                    else
                    {
                        // 守卫失败，扣血
                        info.ReduceHealth(1);
                    }
                }
            }
            else
            {
                // A losing attacker is sent to the stayPlayer of the grid named by the server. The
                // defender stays or returns depending on the two flags.
                var grid = SocketByteUtil.ReadInt32(buf);
                // 进攻失败
                var target = ManagedSingleton<StrongholdData>.Ins.GetStronghold(grid);
                // For example, an attack on stronghold 5 that fails with grid 2 sends the attacker
                // to stronghold 2's stayPlayer.
                target.stayPlayer.Add(fightInfo.attackInfo);
                // 加守卫准备回家
                if (isOccupy)
                {
                    // 进攻成功，被占领
                    info.attackList.Add(fightInfo.guardInfo);
                }
                else
                {
                    // A garrisoned defender who won without an occupation returns to garrisonList.
                    // After a fight against the guard, the guard side of the lists is left
                    // unchanged.
                    if (!fightInfo.isGuard)
                    {
                        info.garrisonList.Add(fightInfo.guardInfo);
                    }
                }
            }
            // The result view is opened only when the player was one of the fighters. The result
            // passed is whether the attacker won, not whether the player won.
            if (isSelfEnd)
            {
                Singleton<ViewManager>.Ins.Open<StrongholdFightResultView>(UIRootType.AfficheUI,
                    new StrongholdFightResultView.Data()
                    {
                        fightInfo = fightInfo,
                        result = isAttackWin
                    });
            }

            // 我进攻了别人，还是守卫，检查自动攻打
            if (GlobalModule.SelfData.HeroId.IsSame(fightInfo.attackInfo.Id) && fightInfo.isGuard)
            {
                // After the player's own fight against the guard, the auto-attack check is
                // scheduled one second later through Timer.Once and is not run in this handler.
                Timer.Once(1f,ManagedSingleton<StrongholdData>.Ins.CheckAutoAttack);
            }
            // 战斗结束处理
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdBattleFightEnd, null, strongholdId);
        }

        /// <summary>
        /// Applies a batch of actor health updates, read until the buffer is empty. It raises the
        /// dead event once if any updated actor ends up dead.
        /// </summary>
        private void OnStrongholdBattleActorHpChange(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            var isDead = false;
            // Each record is a StrongpointInjuredActorProto. Health is set to 100 minus HurtHpPer,
            // so a value of 100 gives 0.
            while (buf.ReadableCount > 0)
            {
                var proto = MessageUtils.DeSerialize<StrongpointInjuredActorProto>(buf);
                var actor = ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(proto.ActorId);
                // Here the revive and recover times are set before SetHealth and
                // StartHealthRecovery, so both calls see the new times.
                actor.reviveTime = proto.ReviveTime;
                actor.updateHpTime = proto.RecoverTime;
                actor.SetHealth(100-proto.HurtHpPer);
                actor.StartHealthRecovery();
                if (actor.isDead)
                {
                    isDead = true;
                }
            }

            // The flag combines every record, so three updates with one death raise the event a
            // single time. With no deaths, no event is raised at all.
            if (isDead)
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdActorDead);
            }
        }

        /// <summary>
        /// Codes 1 to 4 each have their own message, and any other value gets the generic ranking
        /// tip.
        /// </summary>
        private void OnStrongholdBattleGuildRankErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("页数非法",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("每页数量非法",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("数据未加载好",errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("不在结算阶段",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("据点战门派排行榜获取错误未知错误ID",errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Rebuilds the current or the previous guild ranking page from the reply. The page is
        /// rebuilt in full, not merged with older data.
        /// </summary>
        private void OnStrongholdBattleGuildRankOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            // isCur picks the target: true writes CurRankInfo and false writes LastRankInfo. The
            // same flag is passed on with the event.
            var isCur = SocketByteUtil.ReadBool(buf);
            var count = SocketByteUtil.ReadInt32(buf);
            var pageNum = SocketByteUtil.ReadInt32(buf);
            var pageSize = SocketByteUtil.ReadInt32(buf);
            // The chosen ranking object is reused, and its update time, self entry and list are
            // reset before any entry is read.
            var rankInfo = isCur?ManagedSingleton<StrongholdData>.Ins.CurRankInfo:ManagedSingleton<StrongholdData>.Ins.LastRankInfo;
            rankInfo.updateTime = Singleton<ServerTime>.Ins.Time;
            rankInfo.selfRank = null;
            rankInfo.rankList.Clear();
            // Entries are read until the buffer is empty. Each entry is a rank, an int, a
            // HeroProfileProto, a GuildId, then the guild's totem, name, level, count and an int64
            // score.
            while (buf.ReadableCount>0)
            {
                var info = new RankingStrongholdGuildInfo();
                info.Rank = SocketByteUtil.ReadInt32(buf);
                var hid = SocketByteUtil.ReadInt32(buf);
                var proto = MessageUtils.DeSerialize<HeroProfileProto>(buf);
                info.HeroId = new HeroId();
                info.HeroId.Decode(proto.Id);
                info.Name = proto.Name.ToStringUtf8();
                info.Race = proto.Race;
                info.Level = proto.Level;
                info.Power = new BigInt(proto.Power);
                info.FrameId = proto.FrameID;
                info.VipLv = proto.VipLevel;
                info.MainDungeonLayer = proto.MainDungeonLayer;
                info.MainDungeonWave = proto.MainDungeonWave;
                info.HeadId = proto.HeadID;
                info.TitleId = proto.TitleID;
                info.WearTitle = proto.WearTitle;
                info.guildId = new GuildId();
                info.guildId.Decode(buf);
                info.totem = SocketByteUtil.ReadInt32(buf);
                info.GuildName = SocketByteUtil.ReadString(buf);
                info.level = SocketByteUtil.ReadInt32(buf);
                info.count = SocketByteUtil.ReadInt32(buf);
                info.score = SocketByteUtil.ReadInt64(buf);
                rankInfo.rankList.Add(info);
            }
            // 查看是否自己是排行第一
            if (rankInfo.rankList.Count>0)
            {
                // Only the first entry is checked. When its hero id matches the current guild
                // leader's id, that entry leaves the list and becomes selfRank. In every other
                // case selfRank stays null.
                var first = rankInfo.rankList[0];
                // The ids are compared through ToLong. When no leader is loaded, the first entry
                // stays in the list.
                if (ManagedSingleton<GuildInfoData>.Ins.Leader != null && first.HeroId.ToLong() == ManagedSingleton<GuildInfoData>.Ins.Leader.heroId.ToLong())
                {
                    rankInfo.rankList.RemoveAt(0);
                    rankInfo.selfRank = first;
                }
            }
            // Listeners are told which ranking changed through the isCur argument.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdBattleGuildRankGet, null, isCur);
        }


        /// <summary>
        /// Each record is an int followed by three BigInt values, read until the buffer is empty.
        /// The event fires after all the records have been read.
        /// </summary>
        private void OnStrongholdTeamPowerOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            // All three values must be decoded to reach the next record, because each record
            // starts right after the third BigInt.
            while (buf.ReadableCount>0)
            {
                // 不关心英雄id
                var heroid = SocketByteUtil.ReadInt32(buf);
                for (int i = 0; i < 3; i++)
                {
                    var power = BigInt.Decode(buf);
                }
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdTeamPowerUpdate);
        }
        
        /// <summary>
        /// Codes 1 to 9 each have their own message, and any other value gets the generic tip for
        /// brief hero info.
        /// </summary>
        private void OnStrongholdBattleHeroInfoErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未报名",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在开战阶段",errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("大本营已被攻占",errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("据点不存在",errCode);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误",errCode);
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips("对方大本营已被攻占",errCode);
                    break;
                case 8:
                    TipsUtils.ServerErrorCodeOpenTips("进攻队伍未在目标点",errCode);
                    break;
                case 9:
                    TipsUtils.ServerErrorCodeOpenTips("目标对手未在目标点",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("获取玩家简略信息错误未知错误ID",errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Opens the profile window for one hero. It reads an int id, the hero profile, then actor
        /// records until the buffer is empty.
        /// </summary>
        private void OnStrongholdBattleHeroInfoOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            // The leading int is read before the profile so that the profile decodes from the
            // right position.
            var id = SocketByteUtil.ReadInt32(buf);
            var hero = MessageUtils.DeSerialize<HeroProfileProto>(buf);
            var data = new List<StrongholdProfileActorInfo>();
            // Each actor record is an actor id, a BigInt power and an int hp, in that order.
            while (buf.ReadableCount > 0)
            {
                var info = new StrongholdProfileActorInfo();
                info.actorId = SocketByteUtil.ReadInt32(buf);
                info.power = BigInt.Decode(buf);
                info.hp = SocketByteUtil.ReadInt32(buf);
                data.Add(info);
            }
            // A fresh list is built for each reply and handed to the window, so no data from an
            // earlier reply carries over.
            Singleton<WindowManager>.Ins.Open<StrongholdProfileWindow>(UIRootType.PopUI, new StrongholdProfileWindow.Data()
            {
                proto = hero,
                data = data
            });
        }
        
        /// <summary>
        /// Codes 1 to 3 each have their own message, and any other value gets the generic
        /// energy-recovery tip.
        /// </summary>
        private void OnStrongholdBattleEneryRecoverErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("道具不够",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("恢复体力错误未知错误ID",errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Handles a change of ownership of one stronghold. It moves the heroes the server lists to
        /// new strongholds, turns the former attackers into the stronghold's stayers, and shows
        /// occupation notices. When a home base not yet marked occupied falls, its guild is removed
        /// from every stronghold.
        /// </summary>
        private void OnStrongholdBattleOccupyUpdate(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            // The stronghold must be known, because homeBase, db and the lists are read from it
            // with no null check.
            var oldStrongholdId = SocketByteUtil.ReadInt32(buf);
            var oldInfo = ManagedSingleton<StrongholdData>.Ins.GetStronghold(oldStrongholdId);
            // This is computed before occupied is set to true below. It is true only the first
            // time a home base falls, so the guild cleanup runs once.
            var isSelfHomeBase = oldInfo.homeBase != null && (!oldInfo.homeBase.occupied);
            // 据点名
            var name = ManagedSingleton<StrongholdData>.Ins.GetStrongholdName(oldInfo.db.id);

            // A home base stays marked occupied from this point on, so a later push for the same
            // stronghold finds isSelfHomeBase false.
            if (oldInfo.homeBase != null)
            {
                oldInfo.homeBase.occupied = true;
            }

            // Compared against the previous occupant, before occupyGuildId is overwritten with the
            // new one below. It is true when the player's guild lost this stronghold.
            var isSelfOccupy = ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(oldInfo.occupyGuildId);
            // 原来的门派名
            var oldGuildName = oldInfo.guildName;
            // 占领门派信息
            oldInfo.occupyGuildId.Decode(buf);
            // After this point guildName holds the new occupant's name. oldGuildName keeps the
            // previous name for the broadcast.
            oldInfo.guildName = SocketByteUtil.ReadString(buf);
            // 行军信息处理
            while (buf.ReadableCount>0)
            {
                // 角色id
                var hid = new HeroId();
                hid.Decode(buf);
                // 据点
                var grid =  SocketByteUtil.ReadInt32(buf);
                var newInfo=ManagedSingleton<StrongholdData>.Ins.GetStronghold(grid);
                // 是否是进攻方
                var isAttack = SocketByteUtil.ReadBool(buf);
                // Each record is a hero id, a target grid id and an attack flag. The hero is
                // looked up in the old attackList or the old stayPlayer and added to the target's
                // stayPlayer. The hero is not removed from the old list here, because both old
                // lists are reset below.
                if (isAttack)
                {
                    // 进攻方
                    var hero = oldInfo.attackList.FirstOrDefault(x => hid.IsSame(x.Id));
                    if (hero != null)
                    {
                        // 加新的据点上驻守
                        newInfo.stayPlayer.Add(hero);
                    }
                }
                else
                {
                    // 驻守方  
                    var hero = oldInfo.stayPlayer.FirstOrDefault(x => hid.IsSame(x.Id));
                    if (hero != null)
                    {
                        // 加新的据点上驻守
                        newInfo.stayPlayer.Add(hero);
                    }
                }
            }
            
            // 战斗信息处理
            // 驻守变更
            oldInfo.stayPlayer.Clear();
            // The attackers that remain become the new stayers of the stronghold, and the attack
            // list is emptied. Heroes moved elsewhere by the records above are still in this copy.
            oldInfo.stayPlayer.AddRange(oldInfo.attackList);
            oldInfo.attackList.Clear();
            oldInfo.guardHp = oldInfo.MaxGuardHp;
            
            // 驻守变更,移除这个据点的所有驻守信息
            // 删除这个据点的驻守信息
            oldInfo.garrisonList.Clear();
            // Every garrison on this stronghold is dropped, both from its own list and from the
            // player's GarrisonTeam.
            ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.RemoveAll(x=>x.strongholdId == oldStrongholdId);
            
            // 提示被占领
            if (isSelfOccupy)
            {
                // 弹出被据点占领窗口
                Singleton<ViewManager>.Ins.Open<StrongholdOccupyView>(UIRootType.Tip,new StrongholdOccupyView.Data()
                {
                    tips1 = string.Format(Singleton<Lang>.Ins.Get("本门派的[{0}]已被攻占"), name),
                    tips2 = string.Format(Singleton<Lang>.Ins.Get("攻占者：{0}"), oldInfo.guildName)
                });
            }

            // For strongholds where IsSelf is true, a broadcast line is added to chat.
            // occupyTxt[0] takes only the stronghold name and is used when there was no previous
            // owner name. occupyTxt[1] takes the previous owner, then the stronghold name.
            if (oldInfo.IsSelf)
            {
                // 公告行 系统 消息
                var str = "";
                // For example, an unowned stronghold uses template 0, while one taken from a named
                // guild uses template 1 with that guild's name.
                if (string.IsNullOrEmpty(oldGuildName))
                {
                    str =  string.Format(ManagedSingleton<StrongholdData>.Ins.Db.occupyTxt[0], name); 
                }
                else
                {
                    str =  string.Format(ManagedSingleton<StrongholdData>.Ins.Db.occupyTxt[1], oldGuildName,name);
                }
                ManagedSingleton<ChatData>.Ins.OnGMBroadcast(str);
                Singleton<EventModule>.Ins.TriggerEvent(EventId.OnGMBroadcast);
            }

            // The fallen guild loses every stronghold it occupied, and those strongholds get full
            // guard HP. Its members are removed from every attack, garrison, stay and walk list.
            if (isSelfHomeBase)
            {
                // 踢出门派，除了初始原点，部队全部收回到自己的门派大本营
                var guildId = oldInfo.homeBase.guildId;
                foreach (var stInfo in ManagedSingleton<StrongholdData>.Ins.StrongholdDict.Values)
                {
                    // 大本营战旗设置为门派自带
                    if (stInfo.occupyGuildId.IsSame(guildId))
                    {
                        // Clearing occupyGuildId and guildName returns the stronghold to the state
                        // of having no owner.
                        stInfo.occupyGuildId.Clear();
                        stInfo.guildName = "";
                        stInfo.guardHp = stInfo.MaxGuardHp;
                    }
                    
                    // 从据点上的攻击列表中移除
                    for (int i = stInfo.attackList.Count - 1; i >= 0; i--)
                    {
                        // The list is walked from the end, so RemoveAt at the current index does
                        // not skip the element after it.
                        if (guildId.IsSame(stInfo.attackList[i].Gid))
                        {
                            stInfo.attackList.RemoveAt(i);
                        }
                    }

                    // 从据点上的驻守列表中移除
                    for (int i = stInfo.garrisonList.Count - 1; i >= 0; i--)
                    {
                        if (guildId.IsSame(stInfo.garrisonList[i].Gid))
                        {
                            stInfo.garrisonList.RemoveAt(i);
                        }
                    }
                    
                    // 从据点上的驻守名单中移除
                    for (int i = stInfo.stayPlayer.Count - 1; i >= 0; i--)
                    {
                        if (guildId.IsSame(stInfo.stayPlayer[i].Gid))
                        {
                            stInfo.stayPlayer.RemoveAt(i);
                        }
                    }

                    // 从据点上的行军名单中移除
                    for (int i = stInfo.walkList.Count - 1; i >= 0; i--)
                    {
                        // Walks are cancelled through Remove, and the loop also runs backwards in
                        // case Remove takes the entry out of this same list.
                        if (guildId.IsSame(stInfo.walkList[i].hero.Gid))
                        {
                            stInfo.walkList[i].Remove();
                        }
                    }
                }
            }
            
            // The event carries the id of the stronghold that changed hands, and it is raised
            // whichever notices were shown.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdGuildTransfer,null, oldStrongholdId);
        }
        
        /// <summary>
        /// Codes 1 to 3 each have their own message, and any other value falls to the default tip.
        /// </summary>
        private void OnStrongholdBattleGuildInfoErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未报名",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在开战阶段",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("恢复体力错误未知错误ID",errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Updates the guild's totals, then replaces one of two overview lists. The bool read after
        /// the totals selects which list.
        /// </summary>
        private void OnStrongholdBattleGuildInfoOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            // 返回自己门派情况信息玩家排行榜
            // 已获取据点门派分
            ManagedSingleton<StrongholdData>.Ins.GuildScore = SocketByteUtil.ReadInt64(buf);
            
            // 已占领据点数
            ManagedSingleton<StrongholdData>.Ins.GuildOccupyCount = SocketByteUtil.ReadInt32(buf);
            
            // 据点总金钻获取
            ManagedSingleton<StrongholdData>.Ins.Diamond = SocketByteUtil.ReadInt32(buf);
            
            // 是否玩家总览
            var isGuild = SocketByteUtil.ReadBool(buf);
            
            // When isGuild is true, the per-player list is rebuilt from hero, power, score and
            // win-count records. When it is false, the per-stronghold list is rebuilt from id,
            // time, score and diamond records. Both lists are cleared first, so an empty body
            // leaves the chosen list empty.
            if (isGuild)
            {
                ManagedSingleton<StrongholdData>.Ins.situationPersonInfos.Clear();
                while (buf.ReadableCount > 0)
                {
                    var info = new StrongholdSituationPersonInfo();
                    info.hero = MessageUtils.DeSerialize<HeroProfileProto>(buf);
                    info.power = BigInt.Decode(buf);
                    info.score = SocketByteUtil.ReadInt32(buf);
                    info.winCount = SocketByteUtil.ReadInt32(buf);
                    ManagedSingleton<StrongholdData>.Ins.situationPersonInfos.Add(info);
                }
            }
            else
            {
                ManagedSingleton<StrongholdData>.Ins.situationGuildInfos.Clear();
                while (buf.ReadableCount > 0)
                {
                    var info = new StrongholdSituationGuildInfo();
                    info.strongholdId = SocketByteUtil.ReadInt32(buf);
                    info.time = SocketByteUtil.ReadInt64(buf);
                    info.score = SocketByteUtil.ReadInt32(buf);
                    info.diamond = SocketByteUtil.ReadInt32(buf);
                    ManagedSingleton<StrongholdData>.Ins.situationGuildInfos.Add(info);
                }
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdSituationGet,null,isGuild);
        }

        /// <summary>
        /// Codes 1 to 3 each have their own message, and any other value gets the generic
        /// actor-power tip.
        /// </summary>
        private void OnStrongholdBattleActorPowerGetErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("没有解锁古神",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("获取上阵古神战力错误未知错误ID",errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Collects up to three BigInt power values in the order received and passes the array
        /// itself as the event argument.
        /// </summary>
        private void OnStrongholdBattleActorPowerGetOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            // The array has room for three values. If fewer are sent, the remaining slots keep
            // their default value.
            var actorPower = new BigInt[3];
            var index = 0;
            // Reading continues until the buffer is empty, and there is no count prefix.
            while (buf.ReadableCount > 0)
            {
                actorPower[index] = BigInt.Decode(buf);
                index++;
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdActorPowerGet,null,actorPower);
        }
        
        /// <summary>
        /// Codes 1 to 5 each have their own message, and any other value gets the generic max-power
        /// tip.
        /// </summary>
        private void OnStrongholdBattlePointTeamMaxPowerGetErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未报名",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在开战阶段",errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("大本营已被攻占",errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("参数错误",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("获取据点上队伍的最高战力错误未知错误ID",errCode);
                    break;
            }
        }
        
        /// <summary>
        /// Stores each hero's highest team power, keyed by the long form of their id, and then
        /// reports which grid the reply was for.
        /// </summary>
        private void OnStrongholdBattlePointTeamMaxPowerGetOk(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            // The grid id comes first and is only passed on with the event. Hero power pairs
            // follow until the buffer is empty.
            var grid = SocketByteUtil.ReadInt32(buf);
            while (buf.ReadableCount > 0)
            {
                var heroId=new HeroId();
                heroId.Decode(buf);
                // The indexer overwrites any earlier value, so the newest reply wins for each
                // hero.
                ManagedSingleton<StrongholdData>.Ins.HeroPower[heroId.ToLong()] = BigInt.Decode(buf);
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdTeamMaxPowerGet,null,grid);
        }
        
        // 英雄个性化信息
        private void OnStrongholdBattleHeroBaseInfoErr(ByteBuf buf)
        {
            var errCode = SocketByteUtil.ReadInt32(buf);
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有帮派",errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未报名",errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不在开战阶段",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("获取据点上队伍的最高战力错误未知错误ID",errCode);
                    break;
            }
        }
        
        // 英雄个性化信息
        private void OnStrongholdBattleHeroBaseInfoOk(ByteBuf buf)
        {
            // The InitedData check is part of the loop condition, so before initialisation no
            // record is read and no event is raised.
            while (ManagedSingleton<StrongholdData>.Ins.InitedData && buf.ReadableCount > 0)
            {
                var heroId = new HeroId();
                heroId.Decode(buf);
                var id = heroId.ToLong();
                // Profiles are created on first sight and then updated in place, so other code
                // holding a profile sees the new head, frame and title.
                if (!ManagedSingleton<StrongholdData>.Ins.HeroInfo.TryGetValue(id,out var info))
                {
                    info = new HeroProfileProto();
                    ManagedSingleton<StrongholdData>.Ins.HeroInfo.Add(id,info);
                }
                var hname = SocketByteUtil.ReadString(buf);
                // The name string is read before these fields only to advance the read position.
                // The four ints then follow in the order head, frame, title, wear title.
                info.HeadID = SocketByteUtil.ReadInt32(buf);
                info.FrameID = SocketByteUtil.ReadInt32(buf);
                info.TitleID = SocketByteUtil.ReadInt32(buf);
                info.WearTitle = SocketByteUtil.ReadInt32(buf);
            }
        }
        
        /// <summary>
        /// Removes one hero from every stronghold's attack, garrison and stay lists, and cancels
        /// that hero's march, across all of StrongholdDict.
        /// </summary>
        private void OnStrongholdBattleHeroLevelGuild(ByteBuf buf)
        {
            if (!ManagedSingleton<StrongholdData>.Ins.InitedData)
            {
                return;
            }
            // The message holds only the hero id, decoded in place.
            var heroId = new HeroId();
            heroId.Decode(buf);
            // 所有据点中的展示出来的队伍等级删除
            foreach (var info in ManagedSingleton<StrongholdData>.Ins.StrongholdDict.Values)
            {
                // RemoveAll removes every matching entry, so duplicates of the hero are removed as
                // well.
                info.attackList.RemoveAll(x=>HeroId.IsSame(heroId,x.Id));
                
                info.garrisonList.RemoveAll(x=>HeroId.IsSame(heroId,x.Id));

                info.stayPlayer.RemoveAll(x=>HeroId.IsSame(heroId,x.Id));

                // Only the first matching walk in each stronghold is cancelled. The break ends the
                // enumeration right after Remove is called, so the loop does not go on over a list
                // that may have just changed.
                foreach (var walkInfo in info.walkList)
                {
                    if (HeroId.IsSame(heroId,walkInfo.hero.Id))
                    {
                        walkInfo.Remove();
                        break;
                    }
                }
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.StrongholdActorPowerGet);
        }
    }
}
