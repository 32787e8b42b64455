/*
 * Team PK mode: besides the player, only teammates are friendly among non-monsters, and monsters
 * are judged by faction. Search covers heroes, plus monsters and GodProtect units for non-revive
 * spells, after the taunter and lock checks.
 */
using System.Collections.Generic;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class TeamMode : AbsPKMode
    {
        public override int Mode => PkModeType.Team;

        public override UnitData Search(SpellBaseDB spell)
        {
            UnitData targeter;

            if (spell.revive <= 0)
            {
                targeter = CheckTaunter(spell);

                if (targeter != null)
                    return targeter;
            }

            targeter = CheckLocker(spell);

            if (targeter != null)
                return targeter;

            List<int> types = new List<int>() { UnitType.Hero };

            if (spell.revive <= 0)
            {
                types.Add(UnitType.Monster);
                types.Add(UnitType.GodProtect);
            }

            return DoSearch(spell, types);
        }

        /// <summary>
        /// Every non-monster type, pets and GodProtect units included, is tested with
        /// self.IsTeammates on the unit itself rather than its owner.
        /// </summary>
        public override bool IsFriendly(UnitData targeter)
        {
            if (targeter.IsOurSelf)
                return true;

            if (targeter.Type == UnitType.Monster)
                return self.faction == targeter.faction;

            return self.IsTeammates(targeter);
        }
    }
}
