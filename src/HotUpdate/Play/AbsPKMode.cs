/*
 * Picks the target for the local player's spell under a PK mode. Subclasses supply IsFriendly and
 * a Search that tries CheckTaunter, then CheckLocker, then DoSearch over a list of unit types.
 * CanCast combines CanCastAtRigid (state, friendliness and map checks) with CanCastAtRang
 * (distance). CheckLocker writes position, forward, locker and lockerForwa, and DoSearch and Check
 * read them, so CheckLocker must run first in the same search. The remaining search fields are
 * scratch state reset at the top of DoSearch, so an instance serves one search at a time.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;
using AOT;
using DG.Tweening;
using DG.Tweening.Core;
using HotUpdate.Event;
using HotUpdate.UI;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public abstract class AbsPKMode
    {
        public abstract int Mode { get; }

        private Buffer buffer;
        private readonly MapData mapData;
        /// <summary>
        /// Cached taunting unit, kept across calls and dropped when buffer.Taunter holds a
        /// different guid.
        /// </summary>
        private UnitData taunter;

        private Vector3 position;
        private Vector3 forward;

        /// <summary>
        /// sunit/sforwa hold the best in-range candidate ahead (dot &gt;= 0) and its dot;
        /// unit/forwa hold the best in-range candidate behind. DoSearch resets them to -1 and -2,
        /// so any real dot in [-1, 1] beats them.
        /// </summary>
        private UnitData sunit;
        private UnitData unit;
        private float sforwa;
        private float forwa;

        /// <summary>
        /// Closest out-of-range candidates: snearester/snearest for those ahead, nearester/nearest
        /// for the rest.
        /// </summary>
        private UnitData snearester;
        private UnitData nearester;
        private float nearest;
        private float snearest;

        /// <summary>
        /// lockerForwa stays float.MinValue unless CheckLocker computed the lock target's facing
        /// dot while it was in range under move input. In DoSearch that means the lock target is in
        /// range but not ahead.
        /// </summary>
        private UnitBase locker;
        private float lockerForwa;

        private float range;

        /// <summary>
        /// Nearest monster whose Db.unSelected is set. unselectedRange starts a hair above range,
        /// so only a monster at or inside range can be taken.
        /// </summary>
        private UnitData unselected;
        private float unselectedRange;

        protected InputDetection input;
        protected SelfData self;

        public abstract UnitData Search(SpellBaseDB spell);

        public abstract bool IsFriendly(UnitData targeter);

        public AbsPKMode()
        {
            input = Singleton<SceneController>.Ins.InputDetection;
            mapData = Singleton<SceneController>.Ins.MapData;

            self = GlobalModule.SelfData;
            buffer = self.Buffer;
        }

        /// <summary>
        /// Checks everything except distance. For no spell or a non-revive spell (revive &lt;= 0),
        /// the target must be attackable and not friendly. It must not be Invincible, and not
        /// Remote unless the caster has RemotePierce. Heroes and pets must be outside IsSafeArea,
        /// and GOD_PROTECT units are refused. A revive spell instead needs a dead, friendly hero.
        /// </summary>
        public virtual bool CanCastAtRigid(UnitData targeter, SpellBaseDB spell)
        {
            if (targeter.Released)
                return false;

            if (spell == null || spell.revive <= 0)
            {
                if (!targeter.CanBeAttacked || IsFriendly(targeter))
                return false;

                if (targeter.Unit.State.HasEffective(EEffectState.Invincible))
                    return false;

                if (targeter.Unit.State.HasEffective(EEffectState.Remote) && !self.Unit.State.HasEffective(EEffectState.RemotePierce))
                    return false;

                if (targeter.Type == UnitType.HERO || targeter.Type == UnitType.PET)
                {
                    if (IsSafeArea(targeter))
                        return false;
                }
                else if (targeter.Type == UnitType.GOD_PROTECT)
                    return false;
            }
            else
            {
                if (targeter.Type != UnitType.HERO)
                    return false;

                if (!(targeter as LivingData).IsDead)
                    return false;

                if (!IsFriendly(targeter))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Rigid checks run first, so a target they refuse never reaches the distance test.
        /// </summary>
        public bool CanCast(UnitData targeter, SpellBaseDB spell = null)
        {
            return CanCastAtRigid(targeter, spell) && CanCastAtRang(targeter, spell);
        }

        /// <summary>
        /// Returns the buffer's taunter if it can be cast on now; a Taunter of -1 means none. The
        /// guid is looked up as HERO, MONSTER, PET, then GOD_PROTECT. A guid found in none of these
        /// resets buffer.Taunter to -1, so later calls skip the lookup. A found taunter that fails
        /// CanCast gives null but stays cached.
        /// </summary>
        protected UnitData CheckTaunter(SpellBaseDB spell)
        {
            if (buffer.Taunter != -1)
            {
                if (taunter != null && taunter.Guid != buffer.Taunter)
                    taunter = null;

                if (taunter == null)
                {
                    taunter = Singleton<UnitManager>.Ins.GetUnit(buffer.Taunter, UnitType.HERO);

                    if (taunter == null)
                        taunter = Singleton<UnitManager>.Ins.GetUnit(buffer.Taunter, UnitType.MONSTER);

                    if (taunter == null)
                        taunter = Singleton<UnitManager>.Ins.GetUnit(buffer.Taunter, UnitType.PET);

                    if (taunter == null)
                        taunter = Singleton<UnitManager>.Ins.GetUnit(buffer.Taunter, UnitType.GOD_PROTECT);
                }

                if (taunter == null)
                {
                    buffer.Taunter = -1;
                }
                else if (CanCast(taunter, spell))
                {
                    return taunter;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the camera lock target in three cases: when not moving by input (any distance,
        /// after rigid checks); when in range with ForceLock on; or when in range and ahead (dot
        /// &gt; 0). A lock target that fails the rigid checks is set to null so DoSearch ignores
        /// it.
        /// </summary>
        protected UnitData CheckLocker(SpellBaseDB spell)
        {
            position = self.Unit.Body.Position3D;
            forward = self.Unit.Body.Forward3D;

            locker = Singleton<CameraManager>.Ins.Locker;
            lockerForwa = float.MinValue;

            if (locker != null && !locker.Released)
            {
                if (!CanCastAtRigid(locker.Data, spell))
                {
                    locker = null;
                }
                else
                {
                    if (!input.ControllingMove)
                    {
                        return locker.Data;
                    }
                    else if (CanCastAtRang(locker.Data, spell))
                    {
                        if (Singleton<CameraManager>.Ins.ForceLock)
                        {
                            return locker.Data;
                        }
                        // 1 means straight ahead, 0 to the side and -1 behind; a target behind
                        // keeps lockerForwa set for DoSearch's fallback.
                        lockerForwa = Vector3.Dot(forward, (locker.Body.Position3D - position).normalized);

                        if (lockerForwa > 0)
                            return locker.Data;
                    }
                }
            }
            else
            {
                locker = null;
            }

            return null;
        }

        /// <summary>
        /// Scans the types in order and stops when Check finds an in-range target almost straight
        /// ahead. Otherwise the fallbacks run in this order: best in-range target ahead; in-range
        /// lock target behind; best in-range target behind; nearest unSelected monster; any
        /// remaining lock target; nearest out-of-range target ahead; nearest out-of-range target
        /// elsewhere. The last may be null.
        /// </summary>
        protected UnitData DoSearch(SpellBaseDB spell, List<int> types)
        {
            sunit = unit = snearester = nearester = null;
            sforwa = -1;
            forwa = -2;
            snearest = nearest = float.MaxValue;

            // Range depends on the caster. The tiny margin lets a monster at exactly range still
            // pass the strict < test in Check.
            range = spell.GetRange(self.Unit);
            unselected = null;
            unselectedRange = range + 0.00001f;

            for (int i = 0, cnt = types.Count; i < cnt; i++)
            {
                if (Check(types[i], spell))
                    return sunit;
            }

            if (sunit != null)
                return sunit;

            if (locker != null && lockerForwa > float.MinValue)
                return locker.Data;

            if (unit != null)
                return unit;

            if (unselected != null)
                return unselected;

            if (locker != null)
                return locker.Data;

            if (snearester == null)
            {
                return nearester;
            }

            return snearester;
        }

        protected bool IsSafeArea(UnitData targeter)
        {
            Point grid = MoveUtil.ConvertToGridCoord(targeter.Unit.Body.Position2D);

            return mapData.IsSafeArea(grid.x, grid.y);
        }

        /// <summary>
        /// Scans one unit type, measuring 3D distance from position. Example with range 5: a target
        /// 3 away with dot 0.95 returns true at once. One 3 away with dot 0.4 becomes sunit if 0.4
        /// beats sforwa. One 3 away with dot -0.3 becomes unit only while sunit is null. One 8 away
        /// with dot 0.2 competes for snearester.
        /// </summary>
        private bool Check(int unitType, SpellBaseDB spell)
        {
            Vector3 target;
            float value;
            float dot;
            bool isMonster = unitType == UnitType.MONSTER;
            var units = Singleton<UnitManager>.Ins.GetUnits(unitType);

            if (units == null || units.Count == 0)
                return false;

            foreach (var item in units)
            {
                if (CanCastAtRigid(item.Value, spell))
                {
                    target = item.Value.Unit.Body.Position3D;
                    value = (position - target).magnitude;

                    // unSelected monsters skip the facing logic and compete only for unselected,
                    // and only while no lock target is kept.
                    if (isMonster && (item.Value as MonsterData).Db.unSelected)
                    {
                        if (locker == null && value < unselectedRange)
                        {
                            unselectedRange = value;
                            unselected = item.Value;
                        }
                        continue;
                    }

                    dot = Vector3.Dot(forward, (target - position).normalized);

                    if (value > range)
                    {
                        // Out-of-range targets are recorded only while no better kind of candidate
                        // exists yet. Earlier records are never cleared, and DoSearch's order
                        // ranks them last.
                        if (locker == null && sunit == null && unit == null && unselected == null)
                        {
                            if (dot > 0)
                            {
                                if (value < snearest)
                                {
                                    snearest = value;
                                    snearester = item.Value;
                                }
                            }
                            else if (snearester == null && value < nearest)
                            {
                                nearest = value;
                                nearester = item.Value;
                            }
                        }
                    }
                    else if (dot >= 0)
                    {
                        // A dot above 0.9 is within about 25.8 degrees of the facing direction.
                        if (dot > 0.9f)
                        {
                            sunit = item.Value;
                            return true;
                        }
                        if (dot > sforwa)
                        {
                            sforwa = dot;
                            sunit = item.Value;
                        }
                    }
                    else if (sunit == null && dot > forwa)
                    {
                        unit = item.Value;
                        forwa = dot;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// With no spell, or while ForceLock is on, the limit is ForceLockMaxDist, inclusive;
        /// otherwise it is the spell range, exclusive. Distances here use 2D positions, while Check
        /// uses 3D.
        /// </summary>
        private bool CanCastAtRang(UnitData targeter, SpellBaseDB spell)
        {
            if (spell == null || Singleton<CameraManager>.Ins.ForceLock)
            {
                return (self.Unit.Body.Position2D - targeter.Unit.Body.Position2D).magnitude <= Singleton<CameraManager>.Ins.ForceLockMaxDist;
            }
            else
            {
                return (self.Unit.Body.Position2D - targeter.Unit.Body.Position2D).magnitude < spell.GetRange(self.Unit);
            }
        }
    }
}
