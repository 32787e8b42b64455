/*
 * All-against-all mode: only the player's own unit is friendly, and revive spells find no target.
 * The search covers heroes, pets and monsters. It overrides CanCastAtRigid, so GodProtect units
 * hit by taunt or lock are allowed outside IsSafeArea.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class WholeMode : AbsPKMode
    {
        public override int Mode => PkModeType.All;

        public override UnitData Search(SpellBaseDB spell)
        {
            if (spell.revive > 0)
                return null;

            var targeter = CheckTaunter(spell);

            if (targeter != null)
                return targeter;

            targeter = CheckLocker(spell);

            if (targeter != null)
                return targeter;

            return DoSearch(spell, new List<int>() { UnitType.Hero, UnitType.Pet, UnitType.Monster});
        }

        /// <summary>
        /// Applies the base attack checks, with two differences: revive spells are refused
        /// outright, and GodProtect units are accepted unless they stand in IsSafeArea, like heroes
        /// and pets.
        /// </summary>
        public override bool CanCastAtRigid(UnitData targeter, SpellBaseDB spell)
        {
            if (targeter.Released)
                return false;

            if (spell != null && spell.revive > 0)
                return false;

            if (!targeter.CanBeAttacked || IsFriendly(targeter))
                return false;

            if (targeter.Unit.State.HasEffective(EEffectState.Invincible))
                return false;

            if (targeter.Unit.State.HasEffective(EEffectState.Remote) && !self.Unit.State.HasEffective(EEffectState.RemotePierce))
                return false;

            if (targeter.Type == UnitType.Hero || targeter.Type == UnitType.Pet || targeter.Type == UnitType.GodProtect)
            {
                if (IsSafeArea(targeter))
                    return false;
            }

            return true;
        }

        public override bool IsFriendly(UnitData targeter)
        {
            return targeter.IsOurSelf;
        }
    }
}
