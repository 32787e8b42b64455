/*
 * Decodes and plays ordinary casts for other units: unit-targeted, positional and free-direction
 * spells. Read fills the position, target and converted angle from the server buffer.
 * ProcessOnOther then shows hurts and either releases the cast, registers it with the module as an
 * animation wrapper, or defers to an existing wrapper. DoInitOnOther, DealwithHitareaAni and
 * DealwithFlyAni take a wrapper and spawn area and projectile effects, while Synchronous merges a
 * previous cast into this one. Multi-hurt positional spells keep their area animation until the
 * tick count reaches the spell's TickTimes.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Socket;
using UnityEngine;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    /// <summary>
    /// 普通技能
    /// 1：自由突刺类技能的命中动画包含了可能的位移动画
    /// 2：同时播放的其他动画通过时间以及位置的插值来补间
    /// ns单位：毫秒
    /// </summary>
    public class GeneralCastInfo : CastInfo
    {
        /// <summary>
        /// 当技能为位置型技能时，技能所在的位置
        /// 技能是单位型技能时，将无意义
        /// 技能是自由朝向型技能是，代表技能产生的位置
        /// </summary>
        public Vector3 position;

        /// <summary>
        /// 目标guid
        /// </summary>
        public long targeterGuid;

        /// <summary>
        /// 目标单位类
        /// </summary>
        public UnitData targeter;

        /// <summary>
        /// 自由朝向时，技能朝向与水平面的夹角，
        /// 因为服务器的空间转向是 右手坐标系，
        /// 客户端要转化为左手坐标系来表达，
        /// 这个值是转化后的角度；
        /// 转向目标的，这个值为0；
        /// 位置类技能，这个值为0
        /// </summary>
        public int angle;

        /// <summary>
        /// Launch time, read only on non-first ticks of fly skills for non-unit spells; it stays
        /// zero otherwise.
        /// </summary>
        public long startTime;
        public override int Type => 1;

        public override void Release(bool checkHurt)
        {
            if (Released)
            {
                return;
            }

            position = Vector3.zero;
            targeter = null;
            // -1 marks no target; GetFlyEndPosition compares a live target's Guid against this
            // value.
            targeterGuid = -1;
            angle = 0;
            startTime = 0;
            base.Release(checkHurt);
        }

        public override BaseCastData Clone()
        {
            var clone = base.Clone() as GeneralCastData;
            clone.position = position;
            clone.targeter = targeter;
            clone.targeterGuid = targeterGuid;
            clone.angle = angle;
            clone.startTime = startTime;
            return clone;
        }

        /// <summary>
        /// 读取服务器数据
        /// </summary>
        /// <param name="buf"></param>
        public override void Read(ByteBuf buf)
        {
            // For unit spells, only the first tick carries a bool that selects a scene-object
            // target; later ticks skip it and always read coordinates.
            if (spell.Type == SpellType.UNIT)
            {
                var isScene = false;
                if (tickTimes == 0)
                {
                    isScene = SocketByteUtil.ReadBool(buf);
                }

                if (isScene)
                {
                    // Reads the target into the shared SceneObject singleton and copies its guid
                    // and unit. The position is taken from the target's body only when the unit
                    // resolved; otherwise it keeps its previous value.
                    Singleton<SceneObject>.Ins.Read(buf, true);
                    targeterGuid = Singleton<SceneObject>.Ins.Guid;
                    targeter = Singleton<SceneObject>.Ins.Unit;
                    if (targeter != null)
                    {
                        position = targeter.Unit.Body.Position3D;
                    }
                }
                else
                {
                    var pt = new Point(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
                    position = MapTools.CoordToPosition3D(pt);
                }
            }
            else
            {
                // Positional and direction spells carry coordinates, then a raw angle that is
                // converted.
                var pt = new Point(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
                position = MapTools.CoordToPosition3D(pt);
                //服务端左手系->右手系：变换前=-Z(0, -1)，变换后=Y
                //逆时针为正，先转正负：负X方向，然后逆时针+90°
                angle = PlaneAngleConverter.ToUnityAngle(SocketByteUtil.ReadInt32(buf));


                // The first tick never carries startTime, so on that tick the field keeps its
                // current value.
                if (tickTimes != 0 && spell.IsFlySkill)
                {
                    startTime = SocketByteUtil.ReadInt64(buf);
                }
            }
        }


        /// <summary>
        /// 非自己处理技能解析后的技能
        /// </summary>
        public override void ProcessOnOther()
        {
            if (playCastAni)
            {
                //播放施法动画
                if (caster != null && rush != Vector2.zero)
                {
                    caster.Unit.Body.SetPostion(rush);
                    rush = Vector2.zero;
                }

                module.ShowHurt(hurts);

                //曼陀罗会让伤害区域产生动画
                if (spell.IsManyHurtSkill && aniDB != null && aniDB.hitArea != null)
                {
                    module.AddSkillAniWrapper(this);
                }
                else
                {
                    Release(false);
                }
            }
            else
            {
                // A ready-type spell whose caster is still in a readying state is ended first by
                // executing the readying-off behavior.
                if (spell.IsReadySkill && caster != null)
                {
                    if (caster.Unit.State.HasEffective(LocalPlayerState.CAST_READYING) ||
                        caster.Unit.State.HasEffective(LocalPlayerState.CAST_READYING_FORCE))
                    {
                        caster.Unit.Behavior.Execute(Singleton<BehaviorFactory>.Ins.TakeData<CastReadyingOffData>());
                    }
                }

                //没有播放施法动画
                var wrapper = module.GetSkillAniWrapper(this);
                // An existing wrapper takes over the cast, and this method returns without showing
                // hurts or releasing.
                if (wrapper != null)
                {
                    wrapper.SyncSkillCastInfo(this);
                    return;
                }

                if (caster != null && rush != Vector2.zero)
                {
                    caster.Unit.Body.SetPostion(rush);
                    rush = Vector2.zero;
                }

                module.ShowHurt(hurts);

                //曼陀罗会让伤害区域产生动画
                if (spell.IsManyHurtSkill && spell.Type == SpellType.POSITION)
                {
                    var posSpell = spell as PositionSpellDB;
                    if (tickTimes < posSpell.TickTimes && aniDB != null && aniDB.hitArea != null)
                    {
                        module.AddSkillAniWrapper(this);
                    }
                    else
                    {
                        Release(false);
                    }
                }
                else
                {
                    Release(false);
                }
            }
        }

        public override void DoInitOnOther(SkillAniWrapper wrapper)
        {
            // When no cast action is visible (no animation, or an absent, inactive or unloaded
            // caster), the hit area plays at once and the cast action is marked finished.
            if (!playCastAni || caster == null || !caster.Actived || !caster.Unit.Body.IsLoaded)
            {
                wrapper.PlayAni(SkillAniType.HIT_AREA);
                wrapper.CastActionFinished();
            }
        }

        public override bool DealwithHitareaAni(SkillAniWrapper wrapper)
        {
            // Vector3.zero means no position, such as a unit target that never resolved. True is
            // returned whenever a position exists, even if Play fails and no animation is kept.
            if (position != Vector3.zero && aniDB != null)
            {
                var anim = SkillHitAreaAni.Take();
                if (anim.Play(wrapper, aniDB.hitArea, caster?.Unit, position))
                {
                    wrapper.HitAreaAnis.Add(anim);
                }

                return true;
            }

            return false;
        }

        public override bool DealwithFlyAni(SkillAniWrapper wrapper)
        {
            if (caster == null || aniDB == null || aniDB.fly == null)
            {
                return false;
            }

            // Projectiles need a positive fly speed and a binder transform that resolves on the
            // caster; otherwise false is returned and nothing is spawned.
            if (spell.flySpeed > 0)
            {
                Transform trans = null;
                if (!string.IsNullOrEmpty(aniDB.fly.binder))
                {
                    trans = caster.Unit.Body.Trans.GetTransformBinder(aniDB.fly.binder);
                }

                if (trans)
                {
                    var anim = SkillFlyAni.Take();

                    // Only fly skills hand their hurts to the projectile; every other spell passes
                    // null.
                    if (anim.Play(wrapper, aniDB.fly, caster.Unit, trans.position, GetFlyEndPosition(trans.position),
                            spell.flySpeed, spell.IsFlySkill ? hurts : null))
                    {
                        wrapper.FlyAnis.Add(anim);
                    }

                    return true;
                }
            }

            return false;
        }

        public override void Synchronous(SkillAniWrapper wrapper, CastInfo previous)
        {
            // For fly skills whose projectile has not launched or is still in flight, the previous
            // tick's hurts move into this cast and go to the first projectile if one exists.
            // Nothing is shown directly on this path.
            if (spell.IsFlySkill)
            {
                if ((!wrapper.FlyTriggered && aniDB != null && aniDB.fly != null) || wrapper.FlyAnis.Count > 0)
                {
                    if (previous.hurts.Count > 0)
                    {
                        hurts.AddRange(previous.hurts);
                        previous.hurts.Clear();
                    }

                    if (wrapper.FlyAnis.Count > 0)
                    {
                        (wrapper.FlyAnis[0] as SkillFlyAni).SetHurts(hurts);
                    }

                    previous.Release(true);
                    return;
                }
            }

            // Non-fly path: show the previous cast's hurts, release that cast, then decide on this
            // cast's hurts with the same trigger rule used by the other cast types.
            module.ShowHurt(previous.hurts);
            previous.Release(true);

            //命中技能
            if (wrapper.HurtTriggered
                || aniDB == null
                || aniDB.hurt == null
                || aniDB.hurt.trigger == SkillAniType.NONE
                || (aniDB.hurt.trigger == SkillAniType.CLIP && (caster == null || !caster.Actived)))
            {
                module.ShowHurt(hurts);
            }

            //曼陀罗技能，释放结束需要删掉区域动画
            if (spell.Type == SpellType.POSITION)
            {
                var posSpell = spell as PositionSpellDB;
                // Multi-hurt or delayed positional spells remove the area animation once tickTimes
                // reaches TickTimes, e.g. on tick 3 of 3.
                if (posSpell.IsManyHurtSkill || posSpell.initialDelay > 0)
                {
                    if (posSpell.TickTimes <= tickTimes)
                    {
                        wrapper.ReleaseAni(SkillAniType.HIT_AREA);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the end point by spell type; any other type returns Vector3.zero.
        /// </summary>
        private Vector3 GetFlyEndPosition(Vector3 start)
        {
            var end = Vector3.zero;
            if (spell.Type == SpellType.GENERAL)
            {
                // General spells fly straight ahead for castRange, e.g. forward (0,0,1) with a
                // range of 8 ends 8 units in front of start.
                end = start + caster.Unit.Body.Forward3D * spell.castRange;
            }
            else if (spell.Type == SpellType.POSITION)
            {
                end = position;
            }
            else if (spell.Type == SpellType.UNIT)
            {
                var unit = targeter;
                // A live target with a matching guid is aimed at its BP_SPINE binder, or at the
                // read position if that binder is missing.
                if (unit != null && unit.Guid == targeterGuid && unit.Actived && unit.Unit.Body.Trans != null)
                {
                    var body = unit.Unit.Body.Trans.GetTransformBinder("BP_SPINE");
                    end = body ? body.position : position;
                }
                else
                {
                    // If the target is gone or replaced, the projectile flies forward for the
                    // caster-to-position distance instead. For example, a caster 5 units from
                    // position gives an end 5 units ahead of start.
                    var body = caster.Unit.Body;
                    end = start + body.Forward3D * (position - body.Position3D).magnitude;
                }
            }

            return end;
        }
    }
}
