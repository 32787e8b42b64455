/*
 * Decodes Skill-module server messages into client state. OnInit maps each SkillServer protocol to
 * a handler, OnInitPriority ranks some as urgent or high, and every handler reads its fields from
 * the ByteBuf in exactly the order the server wrote them. Skill lists, points, upgrades, resets
 * and broadcasts update SkillData, cooldown and anger updates go to SkillData and SkillAngry, and
 * error codes become tips. OnCastSpellOK reads the caster and spell, fills a pooled cast record,
 * then walks the remaining entries to apply rush moves, passive and buff-break effects and damage,
 * and hands the cast to SkillModule.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SkillResponser : BaseResponser
    {
        public override int ModId => (int)Mod.Skill;

        protected override void OnInit()
        {
            handlers.Add((int)SkillServer.SkillErr, OnSkillErr);
            handlers.Add((int)SkillServer.SkillGetOk, OnSkillGetOk);
            handlers.Add((int)SkillServer.SkillPointChange, OnSkillPointChange);
            handlers.Add((int)SkillServer.SkillUpOK, OnSkillUpOk);
            handlers.Add((int)SkillServer.SkillResetOK, OnSkillResetOk);
            handlers.Add((int)SkillServer.SkillCDRefreshed, OnSkillCDRefreshed);
            handlers.Add((int)SkillServer.SkillAngryChanged, OnAngryChanged);
            handlers.Add((int)SkillServer.CastSpellErr, OnCastSpellErr);
            handlers.Add((int)SkillServer.CastSpellOK, OnCastSpellOK);
            handlers.Add((int)SkillServer.CastSpellInterrupt, OnCastSpellInterrupt);
            handlers.Add((int)SkillServer.SkillUpgradeBroadcast, OnSkillUpgradeBroadcast);
        }

        /// <summary>
        /// SkillErr, SkillGetOk and SkillResetOK get no explicit priority here; unlike
        /// ServerResponser, base.OnInitPriority is not called.
        /// </summary>
        protected override void OnInitPriority()
        {
            RegisterProtoPriority((int)SkillServer.SkillPointChange, (int)ProtoPriority.Urgent);
            RegisterProtoPriority((int)SkillServer.SkillUpOK, (int)ProtoPriority.Urgent);
            RegisterProtoPriority((int)SkillServer.SkillUpgradeBroadcast, (int)ProtoPriority.Urgent);

            RegisterProtoPriority((int)SkillServer.SkillCDRefreshed, (int)ProtoPriority.High);
            RegisterProtoPriority((int)SkillServer.SkillAngryChanged, (int)ProtoPriority.High);
            RegisterProtoPriority((int)SkillServer.CastSpellErr, (int)ProtoPriority.High);
            RegisterProtoPriority((int)SkillServer.CastSpellOK, (int)ProtoPriority.High);
            RegisterProtoPriority((int)SkillServer.CastSpellInterrupt, (int)ProtoPriority.High);
        }

        private void OnSkillErr(ByteBuf buf)
        {
            var type = SocketByteUtil.ReadInt32(buf);
            // Every code first raises the general tip, then the switch raises a second, specific
            // one, so each error shows two tips; unknown codes go to the default text.
            TipsUtils.ServerErrorCodeOpenTips("技能通用错误码,", type);
            switch (type)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("技能类型非法", type);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("技能已满级，无法升级", type);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("精通点不足，无法升级", type);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("重置技能时消耗不够", type);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("前置技能学习后，才可学习此技能", type);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("角色等级不足，无法升级", type);
                    break;
                case 7:
                    TipsUtils.ServerErrorCodeOpenTips("技能组错误", type);
                    break;
                case 8:
                    TipsUtils.ServerErrorCodeOpenTips("已选技能分支", type);
                    break;
                case 9:
                    TipsUtils.ServerErrorCodeOpenTips("职业非法", type);
                    break;
                case 10:
                    TipsUtils.ServerErrorCodeOpenTips("技能书不足，无法升级", type);
                    break;
                case 11:
                    TipsUtils.ServerErrorCodeOpenTips("未激活古神", type);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("技能模块通用错误，未定义的错误类型：", type);
                    break;
            }
        }

        private void OnSkillGetOk(ByteBuf buf)
        {
            // 技能点数
            Dictionary<int, RaceDB> races = DB.GetAll<RaceDB>();
            // Points arrive as one int32 per race, read in the enumeration order of the RaceDB
            // table, so that order must match the order the server writes; with three races this
            // loop consumes twelve bytes.
            foreach (var race in races)
            {
                ManagedSingleton<SkillData>.Ins.SetSkillPoint(race.Key, SocketByteUtil.ReadInt32(buf));
            }

            // 皮肤ID，服务器未使用
            SocketByteUtil.ReadInt32(buf);

            // 樱花币，服务器未使用
            SocketByteUtil.ReadInt64(buf);

            // 已升级技能
            int count;
            // This second pass uses the same race order. Each race has a count of group/id pairs,
            // each followed by a 64-bit cooldown that is read and discarded, then a count of
            // id/level pairs whose id is turned into a group key by PassiveSkill.GetType.
            foreach (var race in races)
            {
                var typ = race.Key;
                count = SocketByteUtil.ReadInt32(buf);
                for (int i = 0; i < count; i++)
                {
                    var group = SocketByteUtil.ReadInt32(buf);
                    var id = SocketByteUtil.ReadInt32(buf);
                    ManagedSingleton<SkillData>.Ins.Replace(typ, group, id);

                    SocketByteUtil.ReadInt64(buf);  // 剩余冷却时间
                }

                count = SocketByteUtil.ReadInt32(buf);
                for (int i = 0; i < count; i++)
                {
                    var id = SocketByteUtil.ReadInt32(buf);
                    var level = SocketByteUtil.ReadInt32(buf);
                    ManagedSingleton<SkillData>.Ins.Replace(typ, PassiveSkill.GetType(id), level);
                }
            }

            // SkillModule is initialised only after every race's data is stored, and Skill_Get_OK
            // fires last.
            ManagedSingleton<SkillModule>.Ins.OnInitialize();

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Skill_Get_OK);
        }

        private void OnSkillPointChange(ByteBuf buf)
        {
            // C# evaluates arguments left to right, so the first int32 is the race and the second
            // is its point total.
            ManagedSingleton<SkillData>.Ins.SetSkillPoint(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
        }

        private void OnSkillUpOk(ByteBuf buf)
        {
            // The fields come in the order type, race, group, index, and the race's new point
            // total follows at the end.
            var type = SocketByteUtil.ReadInt32(buf);
            var race = SocketByteUtil.ReadInt32(buf);
            var group = SocketByteUtil.ReadInt32(buf);
            var index = SocketByteUtil.ReadInt32(buf);
            // When type is 2, the group is mapped through PassiveSkill.GetType, as passive ids are
            // in OnSkillGetOk; the mapped value is also what the upgrade event carries.
            if (type == 2)
            {
                group = PassiveSkill.GetType(group);
                ManagedSingleton<SkillData>.Ins.Replace(race, group, index);
            }
            else
            {
                ManagedSingleton<SkillData>.Ins.Replace(race, group, index);
            }
            ManagedSingleton<SkillData>.Ins.SetSkillPoint(race, SocketByteUtil.ReadInt32(buf));

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Skill_Upgrade_Ok, null, group);
        }

        /// <summary>
        /// 重置技能OK
        /// </summary>
        private void OnSkillResetOk(ByteBuf buf)
        {
            var race = SocketByteUtil.ReadInt32(buf);
            // The race is cleared locally and then the full list is re-requested, and that reply
            // refills the data through OnSkillGetOk.
            ManagedSingleton<SkillData>.Ins.ResetSkill(race);
            BaseRequester<SkillRequester>.Ins.SkillGet();
        }

        /// <summary>
        /// 技能升级广播
        /// </summary>
        private void OnSkillUpgradeBroadcast(ByteBuf buf)
        {
            // Covers one race per message and has the same two lists as OnSkillGetOk, but without
            // the cooldown field on each active entry.
            var typ = SocketByteUtil.ReadInt32(buf);
            int count;
            {
                count = SocketByteUtil.ReadInt32(buf);
                for (int i = 0; i < count; i++)
                {
                    var group = SocketByteUtil.ReadInt32(buf);
                    var id = SocketByteUtil.ReadInt32(buf);
                    ManagedSingleton<SkillData>.Ins.Replace(typ, group, id);
                }
            }
            {
                count = SocketByteUtil.ReadInt32(buf);
                for (int i = 0; i < count; i++)
                {
                    var id = SocketByteUtil.ReadInt32(buf);
                    var level = SocketByteUtil.ReadInt32(buf);
                    ManagedSingleton<SkillData>.Ins.Replace(typ, PassiveSkill.GetType(id), level);
                }
            }
        }

        /// <summary>
        /// 技能CD刷新通知
        /// </summary>
        private void OnSkillCDRefreshed(ByteBuf buf)
        {
            // Reads until the buffer is empty; each entry is an int32 id plus an int64 time (12
            // bytes), and every entry is applied to the main actor's race.
            while (buf.ReadableCount > 0)
            {
                ManagedSingleton<SkillData>.Ins.RefreshCD(ManagedSingleton<ActorData>.Ins.MainActor.db.race,
                    SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt64(buf));
            }
        }

        private void OnAngryChanged(ByteBuf buf)
        {
            Singleton<SkillAngry>.Ins.SetAngryInfo(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt64(buf));
        }

        private void OnCastSpellErr(ByteBuf buf)
        {
            var type = SocketByteUtil.ReadInt32(buf);
            // The flag is cleared before the switch, so every cast error resets it, including
            // codes 7 and 16, which show no tip.
            ManagedSingleton<SkillModule>.Ins.ReleaseCommon = false;
            switch (type)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("跳跃点跳跃中", type);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，非法技能类型", type);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，非法SceneObjType", type);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，目标没有找到", type);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，目标不在施法范围内", type);
                    break;
                case 6:
                    TipsUtils.ServerErrorCodeOpenTips("目标无法被攻击", type);
                    break;
                case 8:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，CD未到", type);
                    break;
                case 9:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，Blink距离超过配置范围", type);
                    break;
                case 10:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，Blink时玩家不能行走", type);
                    break;
                case 11:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，Blink点不可行走", type);
                    break;
                case 12:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，Blink点不能穿过隔离墙", type);
                    break;
                case 13:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，Buff导致不能放技能", type);
                    break;
                case 14:
                    TipsUtils.ServerErrorCodeOpenTips("怒气值不够,无法施放此技能", type);
                    break;
                case 15:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，不在对应的僵直状态", type);
                    break;
                case 17:
                    TipsUtils.ServerErrorCodeOpenTips("活动准备时间中,无法施放此技能", type);
                    break;
                case 7:
                case 16:
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("施放技能失败，未定义的错误码", type);
                    break;
            }
        }

        private void OnCastSpellOK(ByteBuf buf)
        {
            // Read loads the caster into SceneObject's current Unit and Guid; if it fails, the
            // whole message is dropped.
            if (!Singleton<SceneObject>.Ins.Read(buf)) // 释放者
            {
                return;
            }
            // An unknown spell id ends handling, and the rest of the buffer is left unread.
            var db = DB.Get<SpellBaseDB>(SocketByteUtil.ReadInt32(buf));
            if (db == null)
            {
                return;
            }
            var cast = CastInfoFactory.Take(db);
            cast.spell = db;
            cast.tickTimes = SocketByteUtil.ReadInt32(buf);
            // The cast animation plays only for tick 0.
            cast.playCastAni = cast.tickTimes == 0;
            var caster = Singleton<SceneObject>.Ins.Unit;
            // The caster is captured here because each later Read in the loop overwrites
            // SceneObject's Unit and Guid.
            var casterGuid = Singleton<SceneObject>.Ins.Guid;
            cast.caster = caster;
            cast.casterGuid = casterGuid;
            if (caster != null)
            {
                var assetId = CommonUtil.GetAssetId(caster.Unit);
                // aniDB is set only when a caster exists; the animation is chosen by the caster's
                // asset id.
                cast.aniDB = DB.Get<SkillAniDB>(db.GetAnimation(assetId));
            }
            // 监听技能释放完成
            if (caster!=null && caster.Unit.IsSelf && cast.spell.linkedSpell == 0)
            {
                if (db.TickTimes == 1 && db.initialDelay <= 0.2)
                {
                    if (cast.tickTimes == db.TickTimes - 1)
                    {
                        Singleton<EventModule>.Ins.TriggerEvent(Events.Skill_Over, null, cast.spell.id);
                    }
                }
                else if (cast.tickTimes == db.TickTimes)
                {
                    Singleton<EventModule>.Ins.TriggerEvent(Events.Skill_Over, null, cast.spell.id);
                }
            }
            // 施法者朝目标
            cast.Read(buf);

            int type;
            // All hurts from this message share one serial number, taken once.
            int hurtSer = HurtInfo.Ser;
            Point coord = new Point();
            // Each remaining entry starts with an int32 type, and the loop runs until the buffer
            // is drained.
            while (buf.ReadableCount > 0)
            {
                type = SocketByteUtil.ReadInt32(buf);
                // Rush and RepelSelf entries carry only a coordinate and apply only to casters
                // that are not self. RepelSelf always overwrites the rush position, while Rush
                // sets it only if none is set yet, so the first Rush wins.
                if (type == (int)SpellType.Rush || type == (int)SpellType.RepelSelf)
                {
                    coord.x = SocketByteUtil.ReadInt32(buf);
                    coord.y = SocketByteUtil.ReadInt32(buf);
                    if (caster != null && !caster.IsSelf)
                    {
                        if (type == (int)SpellType.RepelSelf || cast.rush == Vector2.zero)
                        {
                            cast.rush = MapTools.CoordToPosition(coord);
                            caster.x = coord.x; caster.y = coord.y;
                        }
                    }
                    continue;
                }
                Singleton<SceneObject>.Ins.Read(buf);
                // Passive and BuffBreak entries aimed at the caster are shown on the caster and
                // produce no hurt record; passive ids are still read when the caster has no body,
                // so the buffer stays aligned.
                if (Singleton<SceneObject>.Ins.Guid == casterGuid)
                {
                    if (type == (int)HurtType.Passive)
                    {
                        var length = SocketByteUtil.ReadInt32(buf);
                        for (var i = 0; i < length; i++)
                        {
                            if (caster != null && caster.Unit.Body.Trans)
                            {
                                Singleton<HurtPool>.Ins.ShowPassiveEffect(caster.Unit, SocketByteUtil.ReadInt32(buf));
                            }
                            else
                            {
                                SocketByteUtil.ReadInt32(buf);
                            }
                        }
                        continue;
                    }
                    else if (type == (int)HurtType.BuffBreak)
                    {
                        var buffId = SocketByteUtil.ReadInt32(buf);
                        if (caster == null)
                        {
                            continue;
                        }
                        ManagedSingleton<SkillModule>.Ins.ShowBuffBreakAni(caster.Unit, buffId);
                        continue;
                    }
                }
                var hurt = HurtInfo.Take();
                // The target is the unit read for this entry cast to LivingData, and it is null
                // when the unit is not living.
                hurt.hurter = Singleton<SceneObject>.Ins.Unit as LivingData;
                hurt.hurterId = Singleton<SceneObject>.Ins.Guid;
                var target = hurt.hurter;
                switch (type)
                {
                    case (int)HurtType.Normal:
                        hurt.type = SocketByteUtil.ReadInt32(buf);
                        hurt.hurt = BigInt.Decode(buf);
                        hurt.imprisonmentEndTime = SocketByteUtil.ReadInt64(buf);
                        // A second BigInt follows only when the ElementHit or ElementResist bit is
                        // set, and it is negated when ElementResist is set; for example, a type
                        // with only ElementResist set reads the value and flips its sign.
                        if ((hurt.type & (1 << (int)HurtCode.ElementHit | 1 << (int)HurtCode.ElementResist)) > 0)
                        {
                            hurt.fiveHurt = BigInt.Decode(buf);
                            if ((hurt.type & 1 << (int)HurtCode.ElementResist) > 0)
                            {
                                hurt.fiveHurt.Negate();
                            }
                        }
                        break;
                    case (int)HurtType.Miss:
                        hurt.type = 1 << (int)HurtCode.Dodge;
                        break;
                    case (int)HurtType.Repel:
                        hurt.repel.x = SocketByteUtil.ReadInt32(buf);
                        hurt.repel.y = SocketByteUtil.ReadInt32(buf);
                        hurt.imprisonmentEndTime = SocketByteUtil.ReadInt64(buf);
                        // repelType is 1 when knockBackUp is set, otherwise 2 when
                        // knockBackDownDuration is positive, otherwise 0; Rush entries use 100 and
                        // clear the imprisonment time.
                        if (db.knockBackUp)
                        {
                            hurt.repelType = 1;
                        }
                        else if (db.knockBackDownDuration > 0)
                        {
                            hurt.repelType = 2;
                        }
                        else
                        {
                            hurt.repelType = 0;
                        }
                        break;
                    case (int)HurtType.Rush:
                        hurt.repel.x = SocketByteUtil.ReadInt32(buf);
                        hurt.repel.y = SocketByteUtil.ReadInt32(buf);
                        hurt.repelType = 100;
                        hurt.imprisonmentEndTime = 0;
                        break;
                    case (int)HurtType.Block:
                        hurt.type = 1 << (int)HurtCode.Block;
                        break;
                    case (int)HurtType.Passive:
                        var count = SocketByteUtil.ReadInt32(buf);
                        hurt.passiveEffect = new int[count];
                        for (var i = 0; i < count; i++)
                        {
                            hurt.passiveEffect[i] = SocketByteUtil.ReadInt32(buf);
                        }
                        break;
                    case (int)HurtType.BuffBreak:
                        hurt.type = 1 << (int)HurtCode.BuffBreak;
                        hurt.hurt = BigInt.Decode(buf);
                        break;
                    case (int)HurtType.Separation:
                        hurt.type = 1 << (int)HurtCode.Separation;
                        break;
                    case (int)HurtType.BackLock:
                        break;
                }
                // A hurt whose target is not living goes back to the pool only after its fields
                // are read, so the next entry still starts at the right byte.
                if (target == null)
                {
                    hurt.Release();
                    continue;
                }

                //按击退通知修正位置，DoRush里面的下一个位置提前越过了本该有的障碍点
                if (hurt.repel != Point.zero)
                {
                    target.x = hurt.repel.x;
                    target.y = hurt.repel.y;
                    target.Unit.State.Effective(StateEffective.Repel);
                }

                if (type == (int)HurtType.Normal)
                {
                    // 扣血
                    if ((hurt.type & 1 << (int)HurtCode.Death) > 0)
                    {
                        target.Hp = new BigInt(0L);
                        target.IsDead = true;
                        if (target.Type == UnitType.Self)
                        {
                            Singleton<EventModule>.Ins.TriggerEvent(Events.Self_HpChange, null, -target.MaxHp, true);
                        }
                        if (caster != null && caster.IsOurSelf)
                        {
                            //选中的是该怪，则清空选中目标
                            if (Singleton<SceneController>.Ins.SelectedUnit != null && Singleton<SceneController>.Ins.SelectedUnit.Guid == target.Guid)
                            {
                                Singleton<SceneController>.Ins.SelectedUnit = null;
                            }
                            Singleton<EventModule>.Ins.TriggerEvent(Events.Self_KillUnit, null, target);
                        }
                    }
                    else if (hurt.hurt != 0)
                    {
                        hurt.hurter.Hp.Subtract(hurt.hurt);
                    }
                    // The HP display refreshes only for the player's own unit, mates, or a
                    // selected boss enemy.
                    if (target.IsOurSelf || target.Type == UnitType.Mate || (target.Selected && target.Type == UnitType.Enemy &&
                        (target as MonsterData).Db.type == MonsterType.BOSS))
                    {
                        Singleton<EventModule>.Ins.TriggerEvent(Events.Scene_UpdateHp, null, target);
                    }
                    // 机器人自爆
                    if (db.selfDestruction && target == caster && (hurt.type & 1 << (int)HurtCode.Death) > 0)
                    {
                        hurt.Release();
                        continue;
                    }
                }
                if (cast.aniDB != null)
                {
                    if (type == (int)HurtType.Normal || type == (int)HurtType.Block)
                    {
                        // Type 2 spells on tick 2 use the second hurt animation when one is
                        // configured; otherwise the default hurt animation is used.
                        if (db.Type == 2 && cast.tickTimes == 2 && cast.aniDB.hurt2ND != null)
                        {
                            hurt.aniNode = cast.aniDB.hurt2ND;
                        }
                        else
                        {
                            hurt.aniNode = cast.aniDB.hurt;
                        }
                        hurt.shake = cast.aniDB.shake;
                    }
                }
                hurt.ser = hurtSer;
                hurt.casterId = cast.casterGuid;
                hurt.caster = caster;
                hurt.spell = db;
                // The hurt now belongs to cast.hurts, and SkillModule receives the whole cast once
                // the loop ends.
                cast.hurts.Add(hurt);
                continue;
            }
            ManagedSingleton<SkillModule>.Ins.SyncSkillCastInfo(cast);
        }

        private void OnCastSpellInterrupt(ByteBuf buf)
        {
            // The hero id is decoded by HeroId.ToLong and looked up only among Mate units; the
            // force flag is read only when the unit is found.
            var heroId = HeroId.ToLong(buf);
            var target = Singleton<UnitManager>.Ins.GetUnit(heroId, UnitType.Mate);
            if (target != null)
            {
                var force = SocketByteUtil.ReadBool(buf);
                // The interrupt acts only on a shocked or dizzy unit: force runs
                // CastReadyingOffData, otherwise CastInterruptData.
                if (target.Unit.State.HasEffective(StateEffective.Shock) || target.Unit.State.HasEffective(StateEffective.Dizzy))
                {
                    //施法/蓄力时被击中，打断当前施法
                    if (force)
                    {
                        target.Unit.Behavior.Execute(Singleton<BehaviorFactory>.Ins.TakeData<CastReadyingOffData>());
                    }
                    else
                    {
                        target.Unit.Behavior.Execute(Singleton<BehaviorFactory>.Ins.TakeData<CastInterruptData>());
                    }
                }
            }
        }
    }
}
