/*
 * Turns scene-module server messages into client-side unit data and behaviors: joining a scene,
 * units entering and leaving view, movement, teleports, HP changes, monster and companion AI,
 * fences and PK mode. OnInit binds each Protocol value to a handler that reads a ByteBuf, and
 * OnInitPriority attaches a priority to most of them. Enter-view and leave-view messages pack
 * several records back to back. Each record starts with a header read into the shared
 * Singleton<SceneObject>, whose Type picks the per-kind reader. The create branch and skip branch
 * of each reader read the same fields in the same order, so the next record starts at the right
 * byte.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AOT;
using HotUpdate.Socket;
using HotUpdate.Event;
using SuperScrollView;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class SceneResponser : BaseResponser
    {
        /// <summary>
        /// Scratch HeroId reused for every hero that enters view. It is filled from the current
        /// object guid and then copied into that hero's own HeroId, so one instance serves all
        /// heroes.
        /// </summary>
        private HeroId heroId;
        /// <summary>
        /// Self unit captured once at init as a UnitLeader. The jump handlers use it to run the
        /// failure jump behavior. If SelfData.Unit is not a UnitLeader at init time, the `as` cast
        /// leaves this null.
        /// </summary>
        private UnitLeader Leader;

        /// <summary>
        /// Module number for this responser. The value is fixed at 4.
        /// </summary>
        public override int ModId
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Allocates the HeroId scratch and caches the leader before binding handlers, since the
        /// hero enter-view and jump handlers rely on both fields. Each binding casts a private
        /// Protocol value to int and maps it to a method that takes the message buffer.
        /// </summary>
        protected override void OnInit()
        {
            heroId = new HeroId();
            Leader = GlobalModule.SelfData.Unit as UnitLeader;

            handlers.Add((int)Protocol.ENTER_SCENE_PERPARE, OnEnterScenePerpare);
            handlers.Add((int)Protocol.ENTER_SCENE, OnEnterScene);
            handlers.Add((int)Protocol.TELEPORT_LAST_SCENE_ERR, OnTeleportLastSceneErr);
            handlers.Add((int)Protocol.ADD_SCENE_OBJ_VIEW, OnSceneObjEnterView);
            handlers.Add((int)Protocol.REMOVE_SCENE_OBJ_VIEW, OnSceneObjLeaveView);
            handlers.Add((int)Protocol.MONSTER_BATI_CHANGED, OnMonsterBaTiChanged);
            handlers.Add((int)Protocol.MONSTER_REVIVE, OnMonsterRevive);
            handlers.Add((int)Protocol.MONSTER_AI_CHANGE, OnMonsterAIChanged);
            handlers.Add((int)Protocol.OBJECT_PROVOKE, OnObjectProvoke);
            handlers.Add((int)Protocol.MONSTER_TRANSFIGURATION, OnMonsterTransfiguration);
            handlers.Add((int)Protocol.PET_AI_CHANGE, OnPetAIChange);
            handlers.Add((int)Protocol.GOD_PROTECT_AI_CHANGE, OnGodProtectAIChange);
            handlers.Add((int)Protocol.OBJECT_MOVING_PATH, OnObjectMovingPath);
            handlers.Add((int)Protocol.OBJECT_STOP_MOVING, OnObjectStopMoving);
            handlers.Add((int)Protocol.SELF_MOVE_ERR, OnSelfMoveErr);
            handlers.Add((int)Protocol.TELEPORT_BY_GATE_ERR, OnTeleportByGateErr);
            handlers.Add((int)Protocol.TELEPORT_BY_MAP_ERR, OnTeleportByMapErr);
            handlers.Add((int)Protocol.TELEPORT_ERR, OnTeleportErr);
            handlers.Add((int)Protocol.TELEPORT_IN_SCENE, OnTeleportInScene);
            handlers.Add((int)Protocol.TELEPORT_TO_POINT_ERR, OnTeleportToPointErr);
            handlers.Add((int)Protocol.OBJECT_HP_CHANGE, OnHpChanged);
            handlers.Add((int)Protocol.ADD_FENCE, OnAddFence);
            handlers.Add((int)Protocol.REMOVE_FENCE, OnRemoveFence);
            handlers.Add((int)Protocol.WUXING_CHANGE, OnWuXingChange);
            handlers.Add((int)Protocol.PKMODE_CHANGED_ERR, OnPKModeChangeErr);
            handlers.Add((int)Protocol.CHANGE_PKMODE_OK, OnPKModeChangeOK);
        }

        /// <summary>
        /// Calls the base first so its registrations stay in place. Among the ids listed here,
        /// ENTER_SCENE is the only one given priority 3; all the others get 0.
        /// </summary>
        protected override void OnInitPriority()
        {
            base.OnInitPriority();

            RegisterProtoPriority((int)Protocol.ENTER_SCENE_PERPARE, 0);
            RegisterProtoPriority((int)Protocol.ENTER_SCENE, 3);
            RegisterProtoPriority((int)Protocol.TELEPORT_LAST_SCENE_ERR, 0);
            RegisterProtoPriority((int)Protocol.ADD_SCENE_OBJ_VIEW, 0);
            RegisterProtoPriority((int)Protocol.REMOVE_SCENE_OBJ_VIEW, 0);
            RegisterProtoPriority((int)Protocol.MONSTER_BATI_CHANGED, 0);
            RegisterProtoPriority((int)Protocol.MONSTER_REVIVE, 0);
            RegisterProtoPriority((int)Protocol.MONSTER_AI_CHANGE, 0);
            RegisterProtoPriority((int)Protocol.OBJECT_PROVOKE, 0);
            RegisterProtoPriority((int)Protocol.MONSTER_TRANSFIGURATION, 0);
            RegisterProtoPriority((int)Protocol.PET_AI_CHANGE, 0);
            RegisterProtoPriority((int)Protocol.GOD_PROTECT_AI_CHANGE, 0);
            RegisterProtoPriority((int)Protocol.OBJECT_MOVING_PATH, 0);
            RegisterProtoPriority((int)Protocol.OBJECT_STOP_MOVING, 0);
            RegisterProtoPriority((int)Protocol.SELF_MOVE_ERR, 0);
            RegisterProtoPriority((int)Protocol.TELEPORT_IN_SCENE, 0);
            RegisterProtoPriority((int)Protocol.TELEPORT_TO_POINT_ERR, 0);
            RegisterProtoPriority((int)Protocol.OBJECT_HP_CHANGE, 0);
            RegisterProtoPriority((int)Protocol.ADD_FENCE, 0);
            RegisterProtoPriority((int)Protocol.REMOVE_FENCE, 0);
            RegisterProtoPriority((int)Protocol.WUXING_CHANGE, 0);
            RegisterProtoPriority((int)Protocol.PKMODE_CHANGED_ERR, 0);
            RegisterProtoPriority((int)Protocol.CHANGE_PKMODE_OK, 0);
        }

        #region 进入场景
        /// <summary>
        /// First half of joining a scene. The buffer holds, in order, the scene id, an int32 stored
        /// as enterSceneSer, and the spawn coordinates. Once all of these are in SelfData, the
        /// escrower is stopped and the map is opened at the scene's config id and the spawn point.
        /// OnEnterScene later reads the rest of the self state and creates the self unit.
        /// </summary>
        private void OnEnterScenePerpare(ByteBuf buf)
        {
            var selfData = GlobalModule.SelfData;
            // SceneId.Initialize reads its own bytes first, so the int32 fields after it must be
            // read in this exact order.
            selfData.SceneId.Initialize(buf);
            selfData.enterSceneSer = SocketByteUtil.ReadInt32(buf);
            selfData.x = SocketByteUtil.ReadInt32(buf);
            selfData.y = SocketByteUtil.ReadInt32(buf);

            Singleton<Escrower>.Ins.Stop();
            Singleton<SceneModule>.Ins.OpenMap(selfData.SceneId.CfgId, selfData.x, selfData.y);
        }

        /// <summary>
        /// Second half of joining a scene. It reads the self state, applies team, PK mode and
        /// skills, and then builds the self unit. The field order must match the server layout
        /// exactly, because every read advances the same buffer.
        /// </summary>
        private void OnEnterScene(ByteBuf buf)
        {
            var selfData = GlobalModule.SelfData;
            selfData.x = SocketByteUtil.ReadInt32(buf);
            selfData.y = SocketByteUtil.ReadInt32(buf);
            selfData.Hp = BigInt.Decode(buf);
            selfData.MaxHp = BigInt.Decode(buf);
            selfData.Speed = SocketByteUtil.ReadInt32(buf);
            // Death comes only from HP. For example, an HP of 0 marks the self dead, and 1 or more
            // marks it alive.
            selfData.IsDead = selfData.Hp <= 0;
            // BuffsReader.Read may return null. The buffs are attached only after the unit exists,
            // further down.
            List<BuffData> addBuffs = BuffsReader.Read(buf, selfData);
            int bodyType = SocketByteUtil.ReadInt32(buf);
            selfData.faction = SocketByteUtil.ReadInt32(buf);
            int teamId = SocketByteUtil.ReadInt32(buf);

            // The PK mode is read inline as the next int32 and handed straight to the scene
            // controller.
            Singleton<SceneController>.Ins.ChangePKMode(SocketByteUtil.ReadInt32(buf));
            // Slow motion is turned on only when the current map type is BigBoss.
            selfData.slowMotion = Singleton<SceneModule>.Ins.MapType == MapType.BigBoss;
            long bossGuid = SocketByteUtil.ReadInt64(buf);
            // A positive boss guid sets the boss-ownership head icon on the self data; 0 or a
            // negative value leaves the icon alone.
            if (bossGuid > 0)
            {
                selfData.UpdateHeadIcon("boss_belong.png", string.Empty, bossGuid);
            }
            // C# evaluates arguments left to right, so the first int32 read here is the first
            // argument and the second is the second argument.
            ActorData.Ins.SetMainTeamAndActor(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
            // The god-protect team follows the main team just set. SetSkills runs after that, so
            // it sees the new main team.
            GodProtectAbsData.Ins.TeamId = ActorData.Ins.MainTeamId;
            SkillModule.Ins.SetSkills();
            Singleton<Escrower>.Ins.SetActorSwitching(false);
            // The asset comes from the main actor chosen by SetMainTeamAndActor above, so that
            // call must stay before this line.
            selfData.asset = ActorData.Ins.MainActor.db.asset;
            selfData.title = RoleTitleData.Ins.GetWearId();
            Singleton<UnitManager>.Ins.CreateUnit(selfData);
            // On MainBattle and BigBoss maps the self unit is deactivated and its head info is
            // hidden. On every other map type the head info is shown.
            if (Singleton<SceneModule>.Ins.MapType == MapType.MainBattle || Singleton<SceneModule>.Ins.MapType == MapType.BigBoss)
            {
                selfData.SetActive(false, false);
                Singleton<ActiveManager>.Ins.ChangeSelfHeadInfoState(false);
            }
            else
            {
                Singleton<ActiveManager>.Ins.ChangeSelfHeadInfoState(true);
            }
            if (addBuffs != null)
            {
                selfData.Buffer.Add(addBuffs);
            }

            // The trailing login time is read only while curLoginTime is still 0. On later scene
            // entries this last field is left in the buffer, and the online-gift timer is not
            // reset.
            if (GlobalModule.curLoginTime == 0)
            {
                GlobalModule.curLoginTime = SocketByteUtil.ReadInt64(buf);
                ManagedSingleton<OnLineGiftData>.Ins.UpdateOnLineTime(GlobalModule.curLoginTime);
            }
        }
        #endregion

        #region 场景可视
        /// <summary>
        /// Turns a failure code for returning to the previous normal scene into a tip. Code 1 means
        /// the player is already in the target scene, code 2 means returning is not allowed from
        /// inside an instance, and any other code gets the undefined-error text.
        /// </summary>
        private void OnTeleportLastSceneErr(ByteBuf buf)
        {
            int cel = SocketByteUtil.ReadInt32(buf);
            switch(cel)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("返回上一个普通场景失败：已在目标场景", cel);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("返回上一个普通场景失败：副本中不能直接返回", cel);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("返回上一个普通场景失败：未定义的错误类型", cel);
                    break;
            }
        }

        /// <summary>
        /// Reads records until the buffer is empty. Each record is a header, then a body that
        /// depends on the kind, then a bool; when the bool is true, a movement path follows. OBJECT
        /// records, and any type not listed here, have no body read. The trailing bool is still
        /// read for them.
        /// </summary>
        private void OnSceneObjEnterView(ByteBuf buf)
        {
            while (buf.ReadableCount > 0)
            {
                // The header fills the shared SceneObject with guid, type and any already known
                // Unit. The per-kind readers below read those values from it.
                Singleton<SceneObject>.Ins.Read(buf, true);
                switch (Singleton<SceneObject>.Ins.Type)
                {
                    case UnitTypes.HERO:
                        OnHeroEnterView(buf);
                        break;
                    case UnitTypes.MONSTER:
                        OnMonsterEnterView(buf);
                        break;
                    case UnitTypes.PET:
                        OnPetEnterView(buf);
                        break;
                    case UnitTypes.GODPROTECT:
                        OnGodProtectEnterView(buf);
                        break;
                    case UnitTypes.HEROACTOR:
                        OnHeroActorEnterView(buf);
                        break;
                    case UnitTypes.ACTOR:
                        OnActorEnterView(buf);
                        break;
                    case UnitTypes.OBJECT:
                        break;
                }

                // The movement flag is read for every record, whether its unit was just created or
                // already existed, so ObjectMovingPath has to consume the path in both cases.
                if (SocketByteUtil.ReadBool(buf))
                {
                    ObjectMovingPath(buf);
                }
            }
        }

        /// <summary>
        /// Same record loop as entering view, but the records carry no trailing movement flag. Each
        /// record is only a header, plus whatever the per-kind leave handler reads. As written,
        /// those handlers read nothing more.
        /// </summary>
        private void OnSceneObjLeaveView(ByteBuf buf)
        {
            while (buf.ReadableCount > 0)
            {
                Singleton<SceneObject>.Ins.Read(buf, true);
                switch (Singleton<SceneObject>.Ins.Type)
                {
                    case UnitTypes.HERO:
                        OnHeroLeaveView(buf);
                        break;
                    case UnitTypes.MONSTER:
                        OnMonsterLeaveView(buf);
                        break;
                    case UnitTypes.PET:
                        OnPetLeaveView(buf);
                        break;
                    case UnitTypes.GODPROTECT:
                        OnGodProtectLeaveView(buf);
                        break;
                    case UnitTypes.HEROACTOR:
                        OnHeroActorLeaveView(buf);
                        break;
                    case UnitTypes.ACTOR:
                        OnActorLeaveView(buf);
                        break;
                    case UnitTypes.OBJECT:
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds a HeroData from the record when no unit with this guid exists yet. Otherwise it
        /// reads the same fields without storing them. Both branches must follow the same field
        /// order, including the optional blocks controlled by flags, because a mismatch shifts
        /// every later record in the message.
        /// </summary>
        private void OnHeroEnterView(ByteBuf buf)
        {
            if (Singleton<SceneObject>.Ins.Unit == null)
            {
                // The unit type is set to HERO explicitly, because OnActorEnterView takes HeroData
                // from the same factory and marks it ACTOR.
                var heroData = UnitDataFactory.Take<HeroData>();
                heroData.Init(Singleton<SceneObject>.Ins.Guid);
                heroData.unitType = UnitTypes.HERO;
                heroData.Name = SocketByteUtil.ReadString(buf);
                heroData.actorId = SocketByteUtil.ReadInt32(buf);
                heroData.level = SocketByteUtil.ReadInt32(buf);
                // heroId is a shared field on this responser; it is set from the object guid and
                // copied into the new hero.
                heroId.Initialize(Singleton<SceneObject>.Ins.Guid);
                heroId.CopyTo(heroData.HeroId);

                // When the flag is true, the block holds three int32 values, then the coordinates,
                // then an int64. Only the coordinates are kept. When the flag is false, only the
                // coordinates are present.
                if (SocketByteUtil.ReadBool(buf))
                {
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt32(buf);
                    heroData.x = SocketByteUtil.ReadInt32(buf);
                    heroData.y = SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt64(buf);
                }
                else
                {
                    heroData.x = SocketByteUtil.ReadInt32(buf);
                    heroData.y = SocketByteUtil.ReadInt32(buf);
                }

                heroData.Hp = BigInt.Decode(buf);
                heroData.MaxHp = BigInt.Decode(buf);

                // The spiriting flag is on the wire only when the decoded HP is 0 or below. For
                // example, an HP of 0 means one extra bool follows; an HP of 500 means it does
                // not.
                heroData.IsDead = heroData.Hp <= 0;
                if (heroData.IsDead)
                {
                    heroData.spiriting = SocketByteUtil.ReadBool(buf);
                }

                heroData.teamId = SocketByteUtil.ReadInt32(buf);
                List<BuffData> addBuffs = BuffsReader.Read(buf, heroData);

                heroData.faction = SocketByteUtil.ReadInt32(buf);
                heroData.frameId = SocketByteUtil.ReadInt32(buf);

                // Asset and race come from the local actor table, looked up by the actorId read
                // earlier, not from the buffer.
                var actorInfo = ActorData.Ins.GetActorByActorId(heroData.actorId);
                heroData.asset = actorInfo.db.asset;
                heroData.race = actorInfo.db.race;

                // Mount is stored as the wire value minus one. For example, 0 becomes -1 and 3
                // becomes 2. The int32 that follows is consumed and not stored.
                heroData.mount = SocketByteUtil.ReadInt32(buf) - 1;
                SocketByteUtil.ReadInt32(buf);

                // The guild block is optional: a bool, then the guild id and guild name only when
                // the bool is true.
                if (SocketByteUtil.ReadBool(buf))
                {
                    heroData.guildId = GuildId.ToLong(buf);
                    heroData.guildName = SocketByteUtil.ReadString(buf);
                }

                // Title is an int32. Only a positive title is followed by the custom-text flag,
                // and the text string follows only when that flag is true.
                heroData.title = SocketByteUtil.ReadInt32(buf);
                if (heroData.title > 0)
                {
                    if (SocketByteUtil.ReadBool(buf)) //是否有玩家设置的称号
                    {
                        heroData.titleText = SocketByteUtil.ReadString(buf);
                    }
                }
                long bossGuid = SocketByteUtil.ReadInt64(buf);
                if (bossGuid > 0)
                {
                    heroData.UpdateHeadIcon("boss_belong.png", string.Empty, bossGuid);
                }

                // heroData.Unit is used only after this call, for buffs, DeadRemove and facing.
                Singleton<UnitManager>.Ins.CreateUnit(heroData);
                if (addBuffs != null)
                {
                    heroData.Buffer.Add(addBuffs);
                }
                heroData.slowMotion = Singleton<SceneModule>.Ins.MapType == MapType.BigBoss;

                // Inside instance zones, heroes on GuildBattle and Arena maps get DeadRemove set
                // to false. Facing is then set by map type.
                if (Singleton<SceneModule>.Ins.IsInstanceZones)
                {
                    if (Singleton<SceneModule>.Ins.MapType == MapType.GuildBattle || Singleton<SceneModule>.Ins.MapType == MapType.Arena)
                    {
                        heroData.Unit.DeadRemove = false;
                    }

                    if (Singleton<SceneModule>.Ins.MapType == MapType.Arena)
                    {
                        // Arena born points are strings split on '_' into entries, and each entry
                        // is split on '=' into x, y and an angle. For example, with
                        // "10=20=90_30=40=270" a hero at (30,40) matches the second entry and
                        // faces 270. The loop does not stop at a match, so the last matching entry
                        // wins. List B is searched only if nothing in A matched.
                        string[] pointsA = (Singleton<SceneModule>.Ins.MapDB as Arena3V3MapDB).bornPointA.Split('_');
                        string[] pointsB = (Singleton<SceneModule>.Ins.MapDB as Arena3V3MapDB).bornPointB.Split('_');
                        bool isFund = false;

                        foreach (string p in pointsA)
                        {
                            string[] pData = p.Split("=");
                            if (heroData.x == pData[0].ToInt() && heroData.y == pData[1].ToInt())
                            {
                                heroData.Unit.Body.SetForward(pData[2].ToInt());
                                isFund = true;
                            }
                        }

                        if (!isFund)
                        {
                            foreach (string p in pointsB)
                            {
                                string[] pData = p.Split("=");
                                if (heroData.x == pData[0].ToInt() && heroData.y == pData[1].ToInt())
                                {
                                    heroData.Unit.Body.SetForward(pData[2].ToInt());
                                    isFund = true;
                                }
                            }
                        }

                    }
                    else
                    {
                        // In other instance zones, a hero friendly to the self faces the map's
                        // BaseRotation, and any other hero faces its negation.
                        if (GlobalModule.SelfData.IsFriendly(heroData))
                        {
                            heroData.Unit.Body.SetForward(Singleton<SceneModule>.Ins.MapDB.BaseRotation);
                        }
                        else
                        {
                            heroData.Unit.Body.SetForward(-Singleton<SceneModule>.Ins.MapDB.BaseRotation);
                        }
                    }

                }

                // If the local player is following this guid, the follower is told that its guide
                // has come back into view.
                if (Singleton<Follower>.Ins.IsFollowing(Singleton<SceneObject>.Ins.Guid))
                {
                    Singleton<Follower>.Ins.FoundGuider();
                }

                Singleton<EventModule>.Ins.TriggerEvent(Events.Hero_EnterView, arg1: heroData);
            }
            else
            {
                // The unit already exists, so only its unitType is reset. Every remaining field is
                // read and thrown away, in the same order as the create branch.
                var heroData = Singleton<SceneObject>.Ins.Unit as HeroData;
                heroData.unitType = UnitTypes.HERO;

                SocketByteUtil.ReadString(buf);
                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt32(buf);

                if (SocketByteUtil.ReadBool(buf))
                {
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt64(buf);
                }
                else
                {
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt32(buf);
                }

                // HP is fully decoded here rather than skipped, because its value decides whether
                // the spiriting flag follows. MaxHp after it is only skipped.
                BigInt hp = BigInt.Decode(buf);

                BigInt.EmptyRead(buf);

                if (hp <= 0)
                {
                    bool spiriting = SocketByteUtil.ReadBool(buf);
                }

                // This int32 is the team id, followed by the buffs. The four int32 values after
                // them are faction, frame id, mount and the extra int32 from the create branch.
                SocketByteUtil.ReadInt32(buf);
                BuffsReader.EmptyRead(buf);

                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt32(buf);

                if (SocketByteUtil.ReadBool(buf))
                {
                    GuildId.EmptyRead(buf);
                    SocketByteUtil.ReadString(buf);
                }

                // This skip path reads an extra flag and string when the title is above zero, as
                // the create branch does; the two branches must stay in step with the server
                // layout.
                if (SocketByteUtil.ReadInt32(buf) > 0) //称号
                {
                    if (SocketByteUtil.ReadBool(buf))//是否有玩家设置的称号
                    {
                        SocketByteUtil.ReadString(buf);
                    }
                }

                // The boss guid ends the hero record. Reading it leaves the buffer at the next
                // record's movement flag.
                long bossGuid = SocketByteUtil.ReadInt64(buf);
            }
        }

        /// <summary>
        /// Removes the hero by the header guid. If it was the follow guide, the follower is told
        /// that the guide was lost. The leave event fires with the guid in every case.
        /// </summary>
        private void OnHeroLeaveView(ByteBuf buf)
        {
            Singleton<UnitManager>.Ins.RemoveUnit(Singleton<SceneObject>.Ins.Guid, UnitTypes.HERO);
            if (Singleton<Follower>.Ins.IsFollowing(Singleton<SceneObject>.Ins.Guid))
            {
                Singleton<Follower>.Ins.LoseGuider();
            }

            Singleton<EventModule>.Ins.TriggerEvent(Events.Scene_Player_Leave_View, arg1: Singleton<SceneObject>.Ins.Guid);
        }

        /// <summary>
        /// The template id comes first in the record, so it is read before branching and both
        /// branches start after it.
        /// </summary>
        private void OnMonsterEnterView(ByteBuf buf)
        {
            int monsterId = SocketByteUtil.ReadInt32(buf);

            if (Singleton<SceneObject>.Ins.Unit == null)
            {

                // The monster template supplies the static data, such as BaTiMax, the type and
                // effects. The record supplies only the live state.
                var monsterTemplateDb = DB.Get<MonsterTemplateDB>(monsterId);
                if (monsterTemplateDb != null)
                {
                    MonsterData monsterData = UnitDataFactory.Take<MonsterData>();
                    monsterData.Init(Singleton<SceneObject>.Ins.Guid, monsterTemplateDb);
                    monsterData.x = SocketByteUtil.ReadInt32(buf);
                    monsterData.y = SocketByteUtil.ReadInt32(buf);
                    monsterData.Hp = BigInt.Decode(buf);
                    monsterData.MaxHp = BigInt.Decode(buf);
                    monsterData.faction = SocketByteUtil.ReadInt32(buf);
                    monsterData.reviveCount = SocketByteUtil.ReadInt32(buf);
                    List<BuffData> addBuffs = BuffsReader.Read(buf, monsterData);
                    // The BaTi value is sent only for templates with BaTiMax above 0. A recovery
                    // time (int64) follows only when that BaTi is 0. For example, BaTiMax 100 with
                    // BaTi 0 reads one BigInt and one int64.
                    if (monsterData.Db.BaTiMax > 0)
                    {
                        monsterData.BaTi = BigInt.Decode(buf);
                        if (monsterData.BaTi == 0)
                        {
                            monsterData.baTiRecoverTime = SocketByteUtil.ReadInt64(buf);
                        }
                    }
                    monsterData.beBorn = SocketByteUtil.ReadBool(buf);

                    // The AI status block is the last part of the monster body. ReadMonsterAIInfo
                    // also applies the status through ChangeStatus.
                    ReadMonsterAIInfo(buf, monsterData);

                    if (addBuffs != null)
                    {
                        monsterData.Buffer.Add(addBuffs);
                    }

                    Singleton<UnitManager>.Ins.CreateUnit(monsterData);
                    Singleton<EventModule>.Ins.TriggerEvent(Events.Scene_Monster_Enter_View, null, monsterData);
                }
                else
                {
                    LogUtil.LogError($"未找到怪物模板：{monsterId}");
                }
            }
            else
            {
                // An existing monster uses its own template's BaTiMax to decide whether the BaTi
                // fields are present. This keeps the skip in step with the create branch.
                MonsterData monsterData = Singleton<SceneObject>.Ins.Unit as MonsterData;
                var monsterTemplateDb = monsterData.Db;

                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt32(buf);
                BigInt.EmptyRead(buf);
                BigInt.EmptyRead(buf);
                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt32(buf);
                BuffsReader.EmptyRead(buf);
                if (monsterTemplateDb.BaTiMax > 0)
                {
                    BigInt baTi = BigInt.Decode(buf);
                    if (baTi == 0)
                    {
                        SocketByteUtil.ReadInt64(buf);
                    }
                }
                SocketByteUtil.ReadBool(buf);

                EmptyReadMonsterAIInfo(buf);
            }
        }

        /// <summary>
        /// A monster is removed only if it is alive and its orginPosition is still Vector3.zero.
        /// Dead monsters, and monsters given a non-zero orginPosition by the transfiguration
        /// handler, stay. The leave effect plays only when the monster is in camera and its
        /// template has a positive leaveEffect.
        /// </summary>
        private void OnMonsterLeaveView(ByteBuf buf)
        {
            MonsterData monsterData = Singleton<SceneObject>.Ins.Unit as MonsterData;
            if (monsterData != null && !monsterData.IsDead && monsterData.orginPosition == Vector3.zero)
            {
                if (monsterData.InCamera && monsterData.Db != null && monsterData.Db.leaveEffect > 0)//播放消失特效
                {
                    EffectUtils.PlayEffect(monsterData.Db.leaveEffect, null, monsterData.Unit.Body.Position3D);
                }
                Singleton<EventModule>.Ins.TriggerEvent(Events.Scene_Monster_Leave_View, null, monsterData);
                Singleton<UnitManager>.Ins.RemoveUnit(Singleton<SceneObject>.Ins.Guid, UnitTypes.MONSTER);
            }
        }

        /// <summary>
        /// Looks the monster up by an int32 id. When no such monster exists, the BaTi value is left
        /// unread.
        /// </summary>
        private void OnMonsterBaTiChanged(ByteBuf buf)
        {
            int monsterId = SocketByteUtil.ReadInt32(buf);
            MonsterData monsterData = Singleton<UnitManager>.Ins.GetUnit(monsterId, UnitTypes.MONSTER) as MonsterData;
            if (monsterData != null)
            {
                monsterData.BaTi = BigInt.Decode(buf);
            }
        }

        /// <summary>
        /// Brings a known monster back to life. It clears IsDead, places the monster at the sent
        /// coordinates, restores HP and revive count, runs the Relive behavior and plays effect
        /// 1092 at the monster's position.
        /// </summary>
        private void OnMonsterRevive(ByteBuf buf)//怪物复活
        {
            int monsterId = SocketByteUtil.ReadInt32(buf);
            MonsterData monsterData = Singleton<UnitManager>.Ins.GetUnit(monsterId, UnitTypes.MONSTER) as MonsterData;
            if (monsterData != null)
            {
                monsterData.IsDead = false;

                Point point = new Point
                {
                    x = SocketByteUtil.ReadInt32(buf),
                    y = SocketByteUtil.ReadInt32(buf),
                };
                monsterData.Unit.Body.SetCoord(point);
                monsterData.Hp = BigInt.Decode(buf);
                monsterData.reviveCount = SocketByteUtil.ReadInt32(buf);
                monsterData.Unit.Behavior.Execute(Singleton<BehaviorFactory>.Ins.TakeData<ReliveData>());

                EffectUtils.PlayEffect(1092, monsterData.Unit.Body.Trans, monsterData.Unit.Body.Position3D);
            }
        }

        /// <summary>
        /// Reads the AI status, then a payload that depends on the status, then applies the status
        /// to the monster. A BE_BORN vision value is divided by 50, so 250 becomes 5. CHASE and
        /// BE_ATKED carry a target type and guid. COUNTDOWN carries an int32 and an int64, which
        /// are consumed and not stored. Any other status has no payload. ChangeStatus runs for
        /// every status.
        /// </summary>
        private void ReadMonsterAIInfo(ByteBuf buf, MonsterData monsterData)
        {
            int monsterStatus = SocketByteUtil.ReadInt32(buf);
            if (monsterStatus == StatusTypes.BE_BORN)
            {
                monsterData.vision = SocketByteUtil.ReadInt32(buf) / 50f;
            }
            else if (monsterStatus == StatusTypes.CHASE || monsterStatus == StatusTypes.BE_ATKED)
            {
                int type;
                long guid;
                SceneObject.Read(buf, out type, out guid);
                monsterData.target = guid;
                monsterData.targetType = type;
            }
            else if (monsterStatus == StatusTypes.COUNTDOWN)
            {
                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt64(buf);
            }

            monsterData.ChangeStatus(monsterStatus);
        }

        //清空怪物AI信息
        private void EmptyReadMonsterAIInfo(ByteBuf buf)
        {
            // Consumes the same status payloads as ReadMonsterAIInfo without touching any unit.
            // Both methods must list the same statuses with the same field sizes.
            int monsterStatus = SocketByteUtil.ReadInt32(buf);
            switch (monsterStatus)
            {
                case StatusTypes.BE_BORN:
                    SocketByteUtil.ReadInt32(buf);
                    break;
                case StatusTypes.CHASE:
                case StatusTypes.BE_ATKED:
                    SceneObject.EmptyRead(buf);
                    break;
                case StatusTypes.COUNTDOWN:
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt64(buf);
                    break;
            }
        }

        //怪物ai改变
        private void OnMonsterAIChanged(ByteBuf buf)
        {
            // A change for an unknown monster id leaves the AI payload unread. This message has no
            // further records, so nothing after it is affected.
            int monsterId = SocketByteUtil.ReadInt32(buf);
            MonsterData monsterData = Singleton<UnitManager>.Ins.GetUnit(monsterId, UnitTypes.MONSTER) as MonsterData;
            if (monsterData != null)
            {
                ReadMonsterAIInfo(buf, monsterData);
            }
        }

        //AI挑衅
        private void OnObjectProvoke(ByteBuf buf)
        {
            // Provoke runs only on a unit that is ProvokeUnitData, active and alive. Any other
            // unit is ignored.
            Singleton<SceneObject>.Ins.Read(buf, true);
            var unitData = Singleton<SceneObject>.Ins.Unit as ProvokeUnitData;
            if (unitData != null && unitData.Actived && !unitData.IsDead)
            {
                unitData.Unit.Behavior.Execute(Singleton<BehaviorFactory>.Ins.TakeData<ProvokeData>());
            }
        }

        //怪物变身
        private void OnMonsterTransfiguration(ByteBuf buf)
        {
            // The first header names the old monster. It enters the Transfiguration state and goes
            // idle. Its orginPosition is set to the new form's spawn point, which keeps
            // OnMonsterLeaveView from removing it when that point is non-zero. An exclusive entry
            // links the new guid to the old monster.
            Singleton<SceneObject>.Ins.Read(buf, true);
            MonsterData oldMonster = Singleton<SceneObject>.Ins.Unit as MonsterData;
            if (oldMonster != null)
            {
                oldMonster.Unit.State.Effective(StateTypes.Transfiguration);
                oldMonster.ChangeStatus(StatusTypes.IDLE);

                // Reading the second header overwrites the shared SceneObject. The old monster was
                // already captured in oldMonster, and only the new guid is taken from this read.
                Singleton<SceneObject>.Ins.Read(buf, false);
                long newGuid = Singleton<SceneObject>.Ins.Guid;
                Point point = new Point
                {
                    x = SocketByteUtil.ReadInt32(buf),
                    y = SocketByteUtil.ReadInt32(buf),
                };
                oldMonster.orginPosition = point.CoordToPosition3D();
                ExclusiveData exclusiveData = new ExclusiveData { target = oldMonster };
                Singleton<UnitManager>.Ins.AddExclusive(newGuid, exclusiveData);
            }
        }

        /// <summary>
        /// A known pet template with no existing unit creates a PetData and returns. An existing
        /// unit, or a missing template after logging the error, falls through to the skip reads.
        /// Either way the record is fully consumed.
        /// </summary>
        private void OnPetEnterView(ByteBuf buf)
        {
            int petId = SocketByteUtil.ReadInt32(buf);
            if (Singleton<SceneObject>.Ins.Unit == null)
            {
                PetDB petDB = DB.Get<PetDB>(petId);
                if (petDB != null)
                {
                    PetData petData = UnitDataFactory.Take<PetData>();
                    petData.Init(Singleton<SceneObject>.Ins.Guid, petDB);
                    petData.Name = SocketByteUtil.ReadString(buf);
                    petData.x = SocketByteUtil.ReadInt32(buf);
                    petData.y = SocketByteUtil.ReadInt32(buf);
                    petData.Hp = BigInt.Decode(buf);
                    petData.MaxHp = BigInt.Decode(buf);
                    List<BuffData> addBuffs = BuffsReader.Read(buf, petData);
                    // The owner is read as a HeroId and stored as a long.
                    petData.OwnerId = HeroId.ToLong(buf);
                    petData.enterMap = SocketByteUtil.ReadBool(buf);
                    petData.specialCast = SocketByteUtil.ReadBool(buf);
                    SocketByteUtil.ReadInt32(buf);

                    Singleton<UnitManager>.Ins.CreateUnit(petData);
                    if (addBuffs != null)
                    {
                        petData.Buffer.Add(addBuffs);
                    }
                    // Returning here keeps the skip reads below from consuming the next record's
                    // bytes a second time.
                    return;
                }

                LogUtil.LogError($"未找到宠物模板：{petId}");
            }

            SocketByteUtil.ReadString(buf);
            SocketByteUtil.ReadInt32(buf);
            SocketByteUtil.ReadInt32(buf);
            BigInt.EmptyRead(buf);
            BigInt.EmptyRead(buf);
            BuffsReader.EmptyRead(buf);
            HeroId.EmptyRead(buf);
            SocketByteUtil.ReadBool(buf);
            SocketByteUtil.ReadBool(buf);
            SocketByteUtil.ReadInt32(buf);
        }

        /// <summary>
        /// A pet is removed on leaving view only while it is alive and specialCast is false. Dead
        /// pets and special-cast pets stay.
        /// </summary>
        private void OnPetLeaveView(ByteBuf buf)
        {
            PetData petData = Singleton<UnitManager>.Ins.GetUnit(Singleton<SceneObject>.Ins.Guid, UnitTypes.PET) as PetData;
            if (petData != null && !petData.IsDead && !petData.specialCast)
            {
                Singleton<UnitManager>.Ins.RemoveUnit(Singleton<SceneObject>.Ins.Guid, UnitTypes.PET);
            }
        }

        /// <summary>
        /// Only a CHASE status with the attacked flag set carries a target header. For every other
        /// status, the bytes after the status are not read.
        /// </summary>
        private void OnPetAIChange(ByteBuf buf)
        {
            Singleton<SceneObject>.Ins.Read(buf, true);
            PetData petData = Singleton<SceneObject>.Ins.Unit as PetData;

            if (petData != null)
            {
                int status = SocketByteUtil.ReadInt32(buf);
                if (status == StatusTypes.CHASE)
                {
                    var isAtked = SocketByteUtil.ReadBool(buf);
                    if (isAtked)
                    {
                        // This read replaces the shared SceneObject with the target's header. That
                        // is why the pet was captured in petData beforehand.
                        Singleton<SceneObject>.Ins.Read(buf, false);
                        petData.target = Singleton<SceneObject>.Ins.Guid;
                        petData.targetType = Singleton<SceneObject>.Ins.Type;
                    }
                }
            }
        }

        /// <summary>
        /// Builds an ACTOR-type unit as HeroData. The actor id is read before branching, and asset,
        /// actorId and race are taken from the local actor table. The owner id, two bools and an
        /// int32 at the end of the record are consumed without being stored.
        /// </summary>
        private void OnActorEnterView(ByteBuf buf)
        {
            int actorId = SocketByteUtil.ReadInt32(buf);
            if (Singleton<SceneObject>.Ins.Unit == null)
            {
                var heroData = UnitDataFactory.Take<HeroData>();
                heroData.unitType = UnitTypes.ACTOR;
                heroData.Init(Singleton<SceneObject>.Ins.Guid);
                heroData.Name = SocketByteUtil.ReadString(buf);
                heroData.x = SocketByteUtil.ReadInt32(buf);
                heroData.y = SocketByteUtil.ReadInt32(buf);
                heroData.Hp = BigInt.Decode(buf);
                heroData.MaxHp = BigInt.Decode(buf);
                heroData.faction = SocketByteUtil.ReadInt32(buf);
                List<BuffData> addBuffs = BuffsReader.Read(buf, heroData);

                var actorInfo = ActorData.Ins.GetActorByActorId(actorId);
                heroData.asset = actorInfo.db.asset;
                heroData.actorId = actorInfo.db.id;
                heroData.race = actorInfo.db.race;

                HeroId.ToLong(buf);
                SocketByteUtil.ReadBool(buf);
                SocketByteUtil.ReadBool(buf);
                SocketByteUtil.ReadInt32(buf);

                Singleton<UnitManager>.Ins.CreateUnit(heroData);
                if (addBuffs != null)
                {
                    heroData.Buffer.Add(addBuffs);
                }

                Singleton<EventModule>.Ins.TriggerEvent(EventId.SavageLand_Actor_Enter_View, arg1: heroData);
            }
            else
            {
                // The unit already exists, so only its unit type is updated. The rest of the
                // record is skipped in create-branch order.
                var heroData = Singleton<SceneObject>.Ins.Unit;
                (heroData as HeroData).unitType = UnitTypes.ACTOR;
                SocketByteUtil.ReadString(buf);
                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt32(buf);
                BigInt.EmptyRead(buf);
                BigInt.EmptyRead(buf);
                SocketByteUtil.ReadInt32(buf);
                BuffsReader.EmptyRead(buf);

                HeroId.EmptyRead(buf);
                SocketByteUtil.ReadBool(buf);
                SocketByteUtil.ReadBool(buf);
                SocketByteUtil.ReadInt32(buf);
            }
        }

        /// <summary>
        /// Looks the unit up under UnitTypes.HERO with the header guid, and removes it only when it
        /// is alive.
        /// </summary>
        private void OnActorLeaveView(ByteBuf buf)
        {
            HeroData heroData = Singleton<UnitManager>.Ins.GetUnit(Singleton<SceneObject>.Ins.Guid, UnitTypes.HERO) as HeroData;
            if (heroData != null && !heroData.IsDead)
            {
                Singleton<UnitManager>.Ins.RemoveUnit(Singleton<SceneObject>.Ins.Guid, UnitTypes.HERO);
            }
        }

        /// <summary>
        /// Reads the same field layout as a pet, stored into GodProtectData. On creation it fires
        /// God_Protect_UseSkill with the template id. An existing unit, or a missing template,
        /// falls through to the skip reads.
        /// </summary>
        private void OnGodProtectEnterView(ByteBuf buf)
        {
            int godProtectId = SocketByteUtil.ReadInt32(buf);
            if (Singleton<SceneObject>.Ins.Unit == null)
            {
                var godDB = DB.Get<GodProtectDB>(godProtectId);
                if (godDB != null)
                {
                    var godProtectData = UnitDataFactory.Take<GodProtectData>();
                    godProtectData.Init(Singleton<SceneObject>.Ins.Guid, godDB);
                    godProtectData.Name = SocketByteUtil.ReadString(buf);
                    godProtectData.x = SocketByteUtil.ReadInt32(buf);
                    godProtectData.y = SocketByteUtil.ReadInt32(buf);
                    godProtectData.Hp = BigInt.Decode(buf);
                    godProtectData.MaxHp = BigInt.Decode(buf);
                    List<BuffData> addBuffs = BuffsReader.Read(buf, godProtectData);
                    godProtectData.OwnerId = HeroId.ToLong(buf);
                    godProtectData.enterMap = SocketByteUtil.ReadBool(buf);
                    godProtectData.specialCast = SocketByteUtil.ReadBool(buf);
                    SocketByteUtil.ReadInt32(buf);

                    Singleton<UnitManager>.Ins.CreateUnit(godProtectData);
                    if (addBuffs != null)
                    {
                        godProtectData.Buffer.Add(addBuffs);
                    }

                    Singleton<EventModule>.Ins.TriggerEvent(EventId.God_Protect_UseSkill, arg1: godProtectId);
                    return;
                }

                LogUtil.LogError($"未找到神佑模板：{godProtectId}");
            }

            SocketByteUtil.ReadString(buf);
            SocketByteUtil.ReadInt32(buf);
            SocketByteUtil.ReadInt32(buf);
            BigInt.EmptyRead(buf);
            BigInt.EmptyRead(buf);
            BuffsReader.EmptyRead(buf);
            HeroId.EmptyRead(buf);
            SocketByteUtil.ReadBool(buf);
            SocketByteUtil.ReadBool(buf);
            SocketByteUtil.ReadInt32(buf);
        }

        /// <summary>
        /// The unit is removed only when it is alive and specialCast is false. The main team's
        /// god-protect energy is set to 0 at the current server time every time, even when nothing
        /// was removed.
        /// </summary>
        private void OnGodProtectLeaveView(ByteBuf buf)
        {
            GodProtectData godProtectData = Singleton<UnitManager>.Ins.GetUnit(Singleton<SceneObject>.Ins.Guid, UnitTypes.GODPROTECT) as GodProtectData;
            if (godProtectData != null && !godProtectData.IsDead && !godProtectData.specialCast)
            {
                Singleton<UnitManager>.Ins.RemoveUnit(Singleton<SceneObject>.Ins.Guid, UnitTypes.GODPROTECT);
            }

            GodProtectAbsData.Ins.SetEnergy(ActorData.Ins.MainTeamId, 0, ServerTime.Ins.Time);
        }

        /// <summary>
        /// Same target handling as OnPetAIChange. The second header read replaces the shared
        /// SceneObject, so godProtectData is captured first.
        /// </summary>
        private void OnGodProtectAIChange(ByteBuf buf)
        {
            Singleton<SceneObject>.Ins.Read(buf, true);
            GodProtectData godProtectData = Singleton<SceneObject>.Ins.Unit as GodProtectData;

            if (godProtectData != null)
            {
                int status = SocketByteUtil.ReadInt32(buf);
                if (status == StatusTypes.CHASE)
                {
                    var isAtked = SocketByteUtil.ReadBool(buf);
                    if (isAtked)
                    {
                        Singleton<SceneObject>.Ins.Read(buf, false);
                        godProtectData.target = Singleton<SceneObject>.Ins.Guid;
                        godProtectData.targetType = Singleton<SceneObject>.Ins.Type;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a HeroData from a shorter record. The race comes from the wire, not from the
        /// actor table. Hp and MaxHp are both fixed at 10000, and the head effect id is fixed too.
        /// Unlike OnHeroEnterView, the mount is stored as read, without the minus one.
        /// </summary>
        private void OnHeroActorEnterView(ByteBuf buf)
        {
            if (Singleton<SceneObject>.Ins.Unit == null)
            {
                var heroData = UnitDataFactory.Take<HeroData>();
                heroData.Init(Singleton<SceneObject>.Ins.Guid);
                heroData.HeroId.Initialize(Singleton<SceneObject>.Ins.Guid);
                heroData.Name = SocketByteUtil.ReadString(buf);
                heroData.race = SocketByteUtil.ReadInt32(buf);
                heroData.level = SocketByteUtil.ReadInt32(buf);
                heroData.x = SocketByteUtil.ReadInt32(buf);
                heroData.y = SocketByteUtil.ReadInt32(buf);
                heroData.Hp = heroData.MaxHp = new BigInt(10000);
                heroData.teamId = SocketByteUtil.ReadInt32(buf);
                if (SocketByteUtil.ReadBool(buf))
                {
                    heroData.guildId = GuildId.ToLong(buf);
                    heroData.guildName = SocketByteUtil.ReadString(buf);
                }
                heroData.mount = SocketByteUtil.ReadInt32(buf);
                heroData.title = SocketByteUtil.ReadInt32(buf);
                if (heroData.title > 0)
                {
                    if (SocketByteUtil.ReadBool(buf)) //是否有玩家设置的称号
                    {
                        heroData.titleText = SocketByteUtil.ReadString(buf);
                    }
                }

                heroData.headEffectId = 1000632;
                Singleton<UnitManager>.Ins.CreateUnit(heroData);
            }
            else
            {
                // The skip path reads name, race, level, x, y and team id, then the guild block,
                // then the mount. Its guild block consumes three int32 values and a string for the
                // id and the name.
                SocketByteUtil.ReadString(buf);
                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadInt32(buf);

                if (SocketByteUtil.ReadBool(buf))
                {
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadString(buf);
                }

                SocketByteUtil.ReadInt32(buf);

                if (SocketByteUtil.ReadInt32(buf) > 0) //称号
                {
                    if (SocketByteUtil.ReadBool(buf)) //是否有玩家设置的称号
                    {
                        SocketByteUtil.ReadString(buf);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the unit under UnitTypes.HERO with no other checks.
        /// </summary>
        private void OnHeroActorLeaveView(ByteBuf buf)
        {
            Singleton<UnitManager>.Ins.RemoveUnit(Singleton<SceneObject>.Ins.Guid, UnitTypes.HERO);
        }

        /// <summary>
        /// Reads a timed path: start time, server speed, a point count, and that many points. The
        /// unit's x and y are set to the last point. For example, points (1,2), (3,4), (5,6) give
        /// x=5, y=6. With a count of 0 no point is read, so x and y come from a freshly built
        /// Point. The path goes to the unit's behavior only while that behavior is running.
        /// </summary>
        private void ObjectMovingPath(ByteBuf buf)
        {
            UnitData unitData = Singleton<SceneObject>.Ins.Unit;
            if (unitData == null)
            {
                // The enter-view header may have no Unit attached, so the SceneObject lookup is
                // tried as a fallback.
                unitData = Singleton<SceneObject>.Ins.GetUnit();
            }

            if (unitData != null)
            {
                long startTime = SocketByteUtil.ReadInt64(buf);
                int speed = SocketByteUtil.ReadInt32(buf);
                List<Vector2> positions = new List<Vector2>();
                int count = SocketByteUtil.ReadInt32(buf);
                Point point = new Point();
                for (; count > 0; count--)
                {
                    point.x = SocketByteUtil.ReadInt32(buf);
                    point.y = SocketByteUtil.ReadInt32(buf);
                    positions.Add(point.CoordToPosition());
                }

                unitData.x = point.x;
                unitData.y = point.y;

                if (unitData.Unit != null)
                {
                    // The self unit accepts the path as a MoveSyncData, and only while it is in
                    // the Move state. Any other unit replays it as an SMoveData. Both get the
                    // server speed and start time.
                    if (unitData.Unit.Behavior.Running)
                    {
                        if (unitData.IsSelf)
                        {
                            if (unitData.Unit.State.HasEffective(StateTypes.Move))
                            {
                                MoveSyncData moveSyncData = Singleton<BehaviorFactory>.Ins.TakeData<MoveSyncData>();
                                moveSyncData.positions = positions.ToArray();
                                moveSyncData.SetServerSpeed(speed);
                                moveSyncData.startTime = startTime;
                                unitData.Unit.Behavior.Execute(moveSyncData);
                            }
                        }
                        else
                        {
                            SMoveData sMoveData = Singleton<BehaviorFactory>.Ins.TakeData<SMoveData>();
                            sMoveData.positions = positions.ToArray();
                            sMoveData.SetServerSpeed(speed);
                            sMoveData.startTime = startTime;
                            unitData.Unit.Behavior.Execute(sMoveData);
                        }
                    }

                    // If the local player follows this unit, the follower gets the same list of
                    // points.
                    if (Singleton<Follower>.Ins.IsFollowing(unitData.Guid))
                    {
                        Singleton<Follower>.Ins.Follow(positions);
                    }
                }
            }
            else
            {
                // With no unit, the path is still consumed field by field. This keeps the
                // enter-view loop aligned on the next record.
                SocketByteUtil.ReadInt64(buf);
                SocketByteUtil.ReadInt32(buf);
                int count = SocketByteUtil.ReadInt32(buf);
                for (; count > 0; count--)
                {
                    SocketByteUtil.ReadInt32(buf);
                    SocketByteUtil.ReadInt32(buf);
                }
            }
        }

        /// <summary>
        /// A failed header read drops the message before any path bytes are read.
        /// </summary>
        private void OnObjectMovingPath(ByteBuf buf)
        {
            if (!Singleton<SceneObject>.Ins.Read(buf, true))
            {
                return;
            }
            ObjectMovingPath(buf);
        }

        /// <summary>
        /// When the unit is in the Move state, the stop point goes to its behavior as a
        /// MoveSyncData. Otherwise the body is snapped only when it is more than 1 unit away. For
        /// example, 0.5 away is left alone and 2 away is snapped. A focused unit also refreshes the
        /// scene view.
        /// </summary>
        private void OnObjectStopMoving(ByteBuf buf)
        {
            if (!Singleton<SceneObject>.Ins.Read(buf, true))
            {
                return;
            }
            UnitData unitData = Singleton<SceneObject>.Ins.Unit;

            if (unitData != null)
            {
                Point point = new Point
                {
                    x = SocketByteUtil.ReadInt32(buf),
                    y = SocketByteUtil.ReadInt32(buf),
                };
                Vector2 position = point.CoordToPosition();
                if (unitData.Unit.State.HasEffective(StateTypes.Move))
                {
                    MoveSyncData moveSyncData = Singleton<BehaviorFactory>.Ins.TakeData<MoveSyncData>();
                    moveSyncData.position = position;
                    unitData.Unit.Behavior.Execute(moveSyncData);
                }
                else if ((position - unitData.Unit.Body.Position2D).magnitude > 1f)
                {
                    unitData.Unit.Body.SetPostion(position);
                    if (unitData.Focused)
                    {
                        Singleton<SceneController>.Ins.ValidateView();
                    }
                }

                if (Singleton<Follower>.Ins.IsFollowing(unitData.Guid))
                {
                    Singleton<Follower>.Ins.GuiderStopMoving(position);
                }
            }
        }

        /// <summary>
        /// Shows a tip for each move error code. Code 5 also reports the point as reached to the
        /// task requester. Code 6 runs the Find task goal with 0. After the tip, a self unit that
        /// is running and in the Move state gets the code through a MoveSyncData.error, whatever
        /// the code was.
        /// </summary>
        private void OnSelfMoveErr(ByteBuf buf)
        {
            int cel = SocketByteUtil.ReadInt32(buf);
            switch (cel)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("英雄移动失败：目标点距离当前点太远", cel);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("英雄移动失败：寻路失败或有某种buff效果导致不能走", cel);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("英雄移动失败：跳跃点跳跃中", cel);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("英雄移动失败：目标点不可达", cel);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("英雄移动失败：重复寻路目标点", cel);
                    TaskRequester.Ins.ReachPoint();
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("英雄移动失败：目标点与当前点一致", cel);
                    TaskModule.Ins.DoTask(TaskGoalType.Find, 0);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("英雄移动失败：未定义的错误类型", cel);
                    break;
            }

            var unit = GlobalModule.SelfData.Unit;
            if (unit != null && unit.Behavior.Running && unit.State.HasEffective(StateTypes.Move))
            {
                MoveSyncData moveSyncData = Singleton<BehaviorFactory>.Ins.TakeData<MoveSyncData>();
                moveSyncData.error = cel;
                unit.Behavior.Execute(moveSyncData);
            }
        }

        /// <summary>
        /// Turns a gate teleport failure code into a tip. Codes 1 to 5 are invalid id, not inside
        /// the gate's from area, conditions not met, already switching scenes, and not yet open.
        /// Any other code gets the unknown-error text.
        /// </summary>
        private void OnTeleportByGateErr(ByteBuf buf)
        {
            int cel = SocketByteUtil.ReadInt32(buf);

            switch (cel)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", cel);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("没有在传送门的from区域内", cel);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("不满足条件", cel);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("切场景中", cel);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("未开放", cel);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("传送门传送失败未知错误", cel);
                    break;
            }
        }

        private void OnTeleportByMapErr(ByteBuf buf)
        {
            int cel = SocketByteUtil.ReadInt32(buf);
        }

        private void OnTeleportErr(ByteBuf buf)
        {
            int cel = SocketByteUtil.ReadInt32(buf);
        }

        /// <summary>
        /// The self unit stops through LeaderUtils. Other units that are moving go idle.
        /// Coordinates are applied only if they changed, and the camera refocuses on a focused
        /// unit. A positive angle that differs from the current one turns the unit and the camera
        /// direction. Self_Teleport fires for every message, even when the unit is unknown.
        /// </summary>
        private void OnTeleportInScene(ByteBuf buf)
        {
            Singleton<SceneObject>.Ins.Read(buf, true);
            UnitData unitData = Singleton<SceneObject>.Ins.Unit;
            if (unitData != null)
            {
                if (unitData.IsSelf)
                {
                    LeaderUtils.StopMove();
                }
                else if (unitData.Unit != null && unitData.Unit.State.HasEffective(StateTypes.Move))
                {
                    unitData.Unit.Behavior.Execute(Singleton<BehaviorFactory>.Ins.TakeData<IdleData>());
                }

                int x = SocketByteUtil.ReadInt32(buf);
                int y = SocketByteUtil.ReadInt32(buf);
                if (unitData.x != x || unitData.y != y)
                {
                    unitData.x = x;
                    unitData.y = y;

                    if (unitData.Unit != null)
                    {
                        Point point = new Point { x = unitData.x, y = unitData.y };
                        unitData.Unit.Body.SetPostion(point.CoordToPosition());
                        if (unitData.Focused)
                        {
                            Singleton<CameraManager>.Ins.InitFocus(unitData.Unit.Body.Position3D);
                        }
                    }
                }

                // The angle is applied only when it is above 0. An angle of 0 or less leaves the
                // unit's facing as it is.
                int angle = SocketByteUtil.ReadInt32(buf);
                if (angle > 0)
                {
                    if (unitData.Unit != null && unitData.Unit.Body.Angle != angle)
                    {
                        unitData.Unit.Body.SetForward(angle);
                        if (unitData.Focused)
                        {
                            Singleton<CameraManager>.Ins.ChangeDir(unitData.Unit.Body.Forward3D);
                        }
                    }
                }

                if (Singleton<Follower>.Ins.IsFollowing(unitData.Guid))
                {
                    Singleton<Follower>.Ins.LoseGuider();
                }
            }
            Singleton<EventModule>.Ins.TriggerEvent(Events.Self_Teleport);
        }

        /// <summary>
        /// Every code gets the same tip for a failed teleport to a walkable point on the same map.
        /// </summary>
        private void OnTeleportToPointErr(ByteBuf buf)
        {
            int cel = SocketByteUtil.ReadInt32(buf);
            TipsUtils.ServerErrorCodeOpenTips("同地图传送到某个可行走点失败,", cel);
        }

        /// <summary>
        /// The error code is read and not used. If the cached leader is in the Jump state, it
        /// receives a JumpSyncData with status Fail.
        /// </summary>
        private void OnJumpByJumpPointErr(ByteBuf buf)
        {
            int cel = SocketByteUtil.ReadInt32(buf);
            if (Leader.State.HasEffective(StateTypes.Jump))
            {
                JumpSyncData jumpReady = Singleton<BehaviorFactory>.Ins.TakeData<JumpSyncData>();
                jumpReady.status = JumpStatus.Fail;
                Leader.Behavior.Execute(jumpReady);
            }
        }

        /// <summary>
        /// Reads a hero guid, a jump id, two ignored int32 values and the landing point. An unknown
        /// hero stops here. An inactive hero is moved to the landing point and the handler returns
        /// before the end time is read. A jump id missing from JumpDB places the hero there and
        /// fails the self jump. A self unit that is not in the Jump state is logged and placed.
        /// Only otherwise does the jump play with the table row, the landing point and the end
        /// time.
        /// </summary>
        private void OnJumpByJumpPointOK(ByteBuf buf)
        {
            long guid = HeroId.ToLong(buf);
            UnitData unitData = Singleton<UnitManager>.Ins.GetUnit(guid, UnitTypes.HERO);
            if (unitData == null)
            {
                return;
            }

            int id = SocketByteUtil.ReadInt32(buf);
            SocketByteUtil.ReadInt32(buf);
            SocketByteUtil.ReadInt32(buf);
            Point point = new Point
            {
                x = SocketByteUtil.ReadInt32(buf),
                y = SocketByteUtil.ReadInt32(buf),
            };
            Vector3 position = point.CoordToPosition3D();
            if (!unitData.Actived)
            {
                unitData.Unit.Body.SetPostion(position, false);
                return;
            }

            long endTime = SocketByteUtil.ReadInt64(buf);
            var jumpResource = DB.Get<JumpDB>(id);
            JumpSyncData jump;
            if (jumpResource == null)
            {
                unitData.Unit.Body.SetPostion(position, false);
                if (unitData.Focused)
                {
                    Singleton<SceneController>.Ins.ValidateView(false);
                }

                if (unitData.IsSelf && unitData.Unit.State.HasEffective(StateTypes.Jump))
                {
                    jump = Singleton<BehaviorFactory>.Ins.TakeData<JumpSyncData>();
                    jump.status = JumpStatus.Fail;
                    // The fail command goes through the cached Leader rather than unitData.Unit.
                    // This branch is reached only when unitData.IsSelf is true.
                    Leader.Behavior.Execute(jump);
                }

                return;
            }

            if (unitData.IsSelf && !unitData.Unit.State.HasEffective(StateTypes.Jump))
            {
                LogUtil.LogError("服务器响应跳跃点跳跃请求，竟然主角没在跳跃状态？");
                unitData.Unit.Body.SetPostion(position, false);
                if (unitData.Focused)
                {
                    Singleton<SceneController>.Ins.ValidateView(false);
                }

                return;
            }

            jump = Singleton<BehaviorFactory>.Ins.TakeData<JumpSyncData>();
            jump.status = JumpStatus.Jumping;
            jump.db = jumpResource;
            jump.position = position;
            jump.endTime = endTime;
            unitData.Unit.Behavior.Execute(jump);
        }

        /// <summary>
        /// Rebuilds HP from an int64 and an int32 passed together to the BigInt constructor. When
        /// the int64 is 0 and the int32 is positive, the int64 is raised to 1. For example, (0,5)
        /// becomes (1,5), which stops the unit from counting as dead. The offset is taken against
        /// the old HP before the new HP is stored.
        /// </summary>
        private void OnHpChanged(ByteBuf buf)
        {
            if (!Singleton<SceneObject>.Ins.Read(buf, true))
            {
                return;
            }
            LivingData unitData = Singleton<SceneObject>.Ins.Unit as LivingData;

            if (unitData != null)
            {
                int buffId = 0; //可能这次血量的改变是某个buff造成，显示对应的飘血需要这个信息，但是后来又说不需要，更新一下还是发，以免后面还需要
                long curHp = SocketByteUtil.ReadInt64(buf);
                int originHp = SocketByteUtil.ReadInt32(buf);
                if(curHp == 0 && originHp > 0){
                    curHp = 1;
                }
                BigInt newHp = new BigInt(curHp, originHp);
                BigInt offset = newHp - unitData.Hp;
                unitData.Hp = newHp;
                // A reason of 2 means a buff id ends the message. Reasons 1 and 4 suppress the
                // floating number further down.
                int reason = SocketByteUtil.ReadInt32(buf);
                // Bit 0 of the mark means a new MaxHp follows. Bit 1 means a header for the unit
                // that caused the change follows. For example, a mark of 3 reads both, in that
                // order.
                int propertyMark = SocketByteUtil.ReadByte(buf);
                UnitData catchUnit = null;
                if ((propertyMark & 1) == 1)
                {
                    unitData.MaxHp = BigInt.Decode(buf);
                }

                if ((propertyMark >> 1 & 1) == 1)
                {
                    // This header replaces the shared SceneObject. The damaged unit was already
                    // captured in unitData, so this does not affect it.
                    Singleton<SceneObject>.Ins.Read(buf, true);
                    catchUnit = Singleton<SceneObject>.Ins.Unit;
                }
                if (reason == 2)
                {
                    buffId = SocketByteUtil.ReadInt32(buf);
                }

                unitData.Unit?.HeadInfo?.ValidateHp();
                // For Type 1, a death sends the negated MaxHp as the Self_HpChange amount. Any
                // other non-zero change sends the offset itself.
                if (unitData.Type == 1)
                {
                    if (unitData.Hp <= 0)
                    {
                        Singleton<EventModule>.Ins.TriggerEvent(Events.Self_HpChange, null, -unitData.MaxHp, true);
                    }
                    else if (offset != 0)
                    {
                        Singleton<EventModule>.Ins.TriggerEvent(Events.Self_HpChange, null, offset, true);
                    }
                }
                else if (unitData.Type == UnitTypes.MONSTER)
                {
                    // Only monsters whose template type is 1 or 2 report through
                    // Monster_BossHpChange. They use the same rule as above: the negated MaxHp on
                    // death, the offset otherwise.
                    if (unitData.Hp <= 0)
                    {
                        if ((unitData as MonsterData).Db.type == 2 || (unitData as MonsterData).Db.type == 1)
                        {
                            Singleton<EventModule>.Ins.TriggerEvent(Events.Monster_BossHpChange, arg1: new MonsterHpChangeInfo((unitData as MonsterData).Db.id, -unitData.MaxHp));
                        }
                    }
                    else if (offset != 0)
                    {
                        if ((unitData as MonsterData).Db.type == 2 || (unitData as MonsterData).Db.type == 1)
                        {
                            Singleton<EventModule>.Ins.TriggerEvent(Events.Monster_BossHpChange, arg1: new MonsterHpChangeInfo((unitData as MonsterData).Db.id, offset));
                        }
                    }
                }

                // At 0 HP or below the unit is marked dead and runs the Dead behavior. The kill
                // camera plays only when the killer's body is loaded, the victim is in camera and
                // no timeline is playing. For monsters, the template's slowMotion must be set and
                // the order is victim then killer. For heroes, the hero's slowMotion must be set
                // and the order is killer then victim.
                if (unitData.Hp <= 0)
                {
                    unitData.IsDead = true;
                    if (unitData.IsDead) //保险
                    {
                        unitData.Unit.Behavior.Execute(Singleton<BehaviorFactory>.Ins.TakeData<DeadData>());
                    }
                    if (unitData.Type == UnitTypes.MONSTER)//击杀怪物BOSS的反馈
                    {
                        if (catchUnit != null && catchUnit.Unit.Body.IsLoaded && (unitData as MonsterData).Db.slowMotion && unitData.InCamera && !Singleton<TimelineModule>.Ins.playing)
                        {
                            Singleton<CameraManager>.Ins.BossKill(catchUnit.Unit, new UnitBase[] { unitData.Unit, catchUnit.Unit });
                        }
                    }
                    else if (unitData.Type == UnitTypes.HERO)//击杀玩家的反馈
                    {
                        if ((unitData as HeroData).slowMotion && unitData.InCamera && catchUnit != null && catchUnit.Unit.Body.IsLoaded && !Singleton<TimelineModule>.Ins.playing)
                        {
                            Singleton<CameraManager>.Ins.BossKill(catchUnit.Unit, new UnitBase[] { catchUnit.Unit, unitData.Unit });
                        }
                    }
                }
                else if (offset != 0 && reason != 1 && reason != 4)
                {
                    if (unitData.IsSelf || (catchUnit != null && catchUnit.IsOurSelf))
                    {
                        string content = string.Empty;
                        int textStyle = 1;
                        if (buffId > 0)
                        {
                            var buffDB = DB.Get<BuffDB>(buffId);
                            if (buffDB != null && !string.IsNullOrEmpty(buffDB.hpFloatChar))
                            {
                                content = Singleton<Lang>.Ins.DBGet(buffDB.hpFloatChar) + offset.ToString(2, false);
                                textStyle = 262144;
                            }
                        }
                        
                        bool isFeedBlood = offset > 0;
                        if (string.IsNullOrEmpty(content))
                        {
                            content = !isFeedBlood ? (offset * -1).ToString(0, false) : "+" + offset.ToString(0, false);
                        }
                        Singleton<HurtPool>.Ins.ShowOurSelf(unitData, catchUnit, content, isFeedBlood, textStyle, "");
                    }
                }

                // Because && binds tighter than ||, this is true for ourself, for any hero, or for
                // a selected monster whose template type is 2.
                if (unitData.IsOurSelf || unitData.Type == UnitTypes.HERO ||
                    unitData.Selected && unitData.Type == UnitTypes.MONSTER && (unitData as MonsterData).Db.type == 2)
                {
                    Singleton<EventModule>.Ins.TriggerEvent(Events.Scene_UpdateHp, arg1: unitData);
                }
            }
        }

        private void OnAddFence(ByteBuf buf)
        {
            // The fence id goes straight to the wall logic, which adds it. Removal below works the
            // same way.
            int fenceId = SocketByteUtil.ReadInt32(buf);
            Singleton<WallLogicer>.Ins.Add(fenceId);
        }

        private void OnRemoveFence(ByteBuf buf)
        {
            int fenceId = SocketByteUtil.ReadInt32(buf);
            Singleton<WallLogicer>.Ins.Remove(fenceId);
        }

        private void OnWuXingChange(ByteBuf buf)
        {
            // Both fields are read and discarded.
            SocketByteUtil.ReadInt32(buf);
            SocketByteUtil.ReadInt64(buf);
        }

        /// <summary>
        /// Only codes 1 (invalid mode) and 2 (switching not allowed in this scene) show a tip. Any
        /// other code is read and ignored.
        /// </summary>
        private void OnPKModeChangeErr(ByteBuf buf)
        {
            int cel = SocketByteUtil.ReadInt32(buf);
            
            switch(cel)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("模式非法", cel);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("当前场景不允许切换模式", cel);
                    break;
            }
        }

        private void OnPKModeChangeOK(ByteBuf buf)
        {
            // The success tip is shown before the new mode is read. The mode is then applied
            // through the same scene-controller call used when entering a scene.
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("设置成功"));

            int mode = SocketByteUtil.ReadInt32(buf);

            Singleton<SceneController>.Ins.ChangePKMode(mode);
        }

        /// <summary>
        /// 场景模块的回复号，取自 SceneCMD
        /// </summary>
        private enum Protocol
        {
            /// <summary>
            /// Each value is the matching SceneCMD command id. OnInit and OnInitPriority cast these
            /// values to int to key the handlers and priorities, so a value here must equal the id
            /// the server sends.
            /// </summary>
            ENTER_SCENE_PERPARE = SceneCMD.S2C_ENTER_SCENE_PREPARE,
            ENTER_SCENE = SceneCMD.S2C_ENTER_SCENE,
            ADD_SCENE_OBJ_VIEW = SceneCMD.S2C_SCENE_OBJ_ENTER_VIEW,
            REMOVE_SCENE_OBJ_VIEW = SceneCMD.S2C_SCENE_OBJ_LEAVE_VIEW,
            OBJECT_MOVING_PATH = SceneCMD.S2C_SCENE_OBJ_MOVING_PATH,
            OBJECT_STOP_MOVING = SceneCMD.S2C_SCENE_OBJ_STOP_MOVING,
            SELF_MOVE_ERR = SceneCMD.S2C_HERO_MOVE_ERR,
            TELEPORT_BY_GATE_ERR = SceneCMD.S2C_TELEPORT_BY_GATE_ERR,
            TELEPORT_BY_MAP_ERR = SceneCMD.S2C_TELEPORT_BY_MAP_ERR,
            TELEPORT_ERR = SceneCMD.S2C_TELEPORT_ERR,
            TELEPORT_IN_SCENE = SceneCMD.S2C_TELEPORT_IN_SCENE,
            OBJECT_HP_CHANGE = SceneCMD.S2C_SCENE_OBJ_HP_CHANGED,
            ADD_FENCE = SceneCMD.S2C_SCENE_FENCE_ADD,
            REMOVE_FENCE = SceneCMD.S2C_SCENE_FENCE_REMOVE,
            MONSTER_BATI_CHANGED = SceneCMD.S2C_MONSTER_BA_TI_CHANGED,
            MONSTER_AI_CHANGE = SceneCMD.S2C_MONSTER_AI_STATUS_CHANGED,
            OBJECT_PROVOKE = SceneCMD.S2C_OBJECT_PROVOKE,
            MONSTER_TRANSFIGURATION = SceneCMD.S2C_MONSTER_TRANSFIGURATION,
            MONSTER_REVIVE = SceneCMD.S2C_MONSTER_REVIVE,
            TELEPORT_TO_POINT_ERR = SceneCMD.S2C_TELEPORT_TO_POINT_ERR,
            TELEPORT_LAST_SCENE_ERR = SceneCMD.S2C_TELEPORT_LAST_SCENE_ERR,
            WUXING_CHANGE = SceneCMD.S2C_SCENE_WUXING_CHANGE_BROADCAST,
            PKMODE_CHANGED_ERR = SceneCMD.S2C_SCENE_PK_MODE_CHANGE_ERR,
            CHANGE_PKMODE_OK = SceneCMD.S2C_SCENE_PK_MODE_CHANGE_OK,
            PET_AI_CHANGE = SceneCMD.S2C_PET_AI_CHANGE,
            GOD_PROTECT_AI_CHANGE = SceneCMD.S2C_GOD_PROTECT_AI_CHANGE,
        }
    }
}
