/*
 * Faction PK mode: friendliness follows the faction field, taken from the owner for pets and
 * GodProtect units. The search order and unit types match the clan mode.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class FactionMode : AbsPKMode
    {
        public override int Mode => PkModeType.Faction;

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
        /// A pet or GodProtect unit with no Owner is hostile. Every other type, heroes and monsters
        /// included, is friendly when its faction equals the player's.
        /// </summary>
        public override bool IsFriendly(UnitData targeter)
        {
            if (targeter.IsOurSelf)
                return true;

            if (targeter.Type == UnitType.Pet)
            {
                return (targeter as PetData).Owner != null && (targeter as PetData).Owner.faction == self.faction;
            }
            else if (targeter.Type == UnitType.GodProtect)
            {
                return (targeter as GodProtectData).Owner != null &&  (targeter as GodProtectData).Owner.faction == self.faction;
            }

            return targeter.faction == self.faction;
        }
    }
}
