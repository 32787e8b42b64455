/*
 * Chooses a target for a pet's spell. CanCastAtRigid comes from the PK mode in use, but distance
 * and facing are judged here. Range comes from the spell for the pet, and range tests measure from
 * the pet. Facing and fallback distance are taken from the local player. Candidates pass through
 * ref parameters shared across Check calls, so an earlier unit type's best candidate carries into
 * the next.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
	public class PetPKTargetSearcher: Singleton<PetPKTargetSearcher>
    {
        private readonly CameraManager cm;
        /// <summary>
        /// Captured once in the constructor; Search keeps using this instance.
        /// </summary>
        private readonly AbsPKMode pkMode;

        private UnitManager um;
        private SelfData self;
        private float range;

        public PetPKTargetSearcher()
        {
            cm = Singleton<CameraManager>.Ins;
            um = Singleton<UnitManager>.Ins;
            pkMode = Singleton<SceneController>.Ins.PkMode;
            self = GlobalModule.SelfData;
        }

        /// <summary>
        /// Tries, in order: the lock target if within range of the pet; heroes then pets outside
        /// Peace mode; then monsters. A unit with dot &gt; 0.7 to the player's facing returns at
        /// once. Then the best-facing in-range candidate, the lock target at any range, and finally
        /// the nearest out-of-range candidate, which may be null.
        /// </summary>
        public UnitData Search(PetData pet, SpellBaseDB spell)
        {
            range = spell.GetRange(pet.Unit);

            UnitBase locker = cm.Locker;

            if (locker != null && !locker.Released)
            {
                if (!pkMode.CanCastAtRigid(locker.Data, spell))
                {
                    locker = null;
                }
                else
                {
                    // Distance here is measured from the pet, not the player.
                    if (Vector3.Distance(locker.Body.Position3D, pet.Unit.Body.Position3D) <= range)
                    {
                        return locker.Data;
                    }
                }
            }
            else
            {
                locker = null;
            }

            // -2 is below any dot, so the first in-range candidate always becomes targeter.
            float targetDot = -2;
            float nearest = float.MaxValue;
            UnitData targeter = null;
            UnitData nearester = null;

            if (pkMode.Mode != PkModeType.Peace)
            {
                if (Check(UnitType.Hero, pet, spell, ref targeter, ref targetDot, ref nearester, ref nearest))
                    return targeter;

                if (Check(UnitType.Pet, pet, spell, ref targeter, ref targetDot, ref nearester, ref nearest))
                    return targeter;
            }

            // The return value is not needed because targeter is returned just below in either
            // case.
            Check(UnitType.Monster, pet, spell, ref targeter, ref targetDot, ref nearester, ref nearest);

            if (targeter != null)
                return targeter;

            if (locker != null)
                return locker.Data;

            return nearester;
        }

        /// <summary>
        /// Monsters with Db.unSelected are skipped. Example with range 6: a unit 8 from the pet is
        /// only a fallback, ranked by distance from the player. One 4 from the pet with a
        /// player-facing dot of 0.8 returns true. With dot 0.3 it becomes targeter if 0.3 beats
        /// targetDot.
        /// </summary>
        private bool Check(int type, UnitData caster, SpellBaseDB spell, ref UnitData targeter, ref float targetDot, ref UnitData nearester, ref float nearest)
        {
            float dot;
            float value;
            Vector3 targetPos, selfPos, selfForward, casterPos;
            selfPos = self.Unit.Body.Position3D;
            selfForward = self.Unit.Body.Forward3D;
            casterPos = caster.Unit.Body.Position3D;
            bool isMonster = type == UnitType.Monster;
            var units = um.GetUnits(type);

            foreach (var item in units)
            {
                if (pkMode.CanCastAtRigid(item.Value, spell))
                {
                    if (!isMonster || !(item.Value as MonsterData).Db.unSelected)
                    {
                        if (Vector3.Distance(casterPos, item.Value.Unit.Body.Position3D) > range)
                        {
                            value = Vector3.Distance(item.Value.Unit.Body.Position3D, selfPos);

                            if (value < nearest)
                            {
                                nearest = value;
                                nearester = item.Value;
                            }

                            continue;
                        }

                        targetPos = item.Value.Unit.Body.Position3D;
                        dot = Vector3.Dot(selfForward, (targetPos - selfPos).normalized);

                        // A looser cone than the 0.9 used by AbsPKMode.Check, about 45.6 degrees
                        // from facing.
                        if (dot > 0.7f)
                        {
                            targeter = item.Value;
                            return true;
                        }

                        if (dot > targetDot)
                        {
                            targetDot = dot;
                            targeter = item.Value;
                        }
                    }
                }
            }

            return false;
        }
    }
}
