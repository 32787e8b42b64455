/*
 * Peace mode: non-revive spells search only monsters, and revive spells only heroes. IsFriendly
 * marks every non-monster as friendly, so attack spells never pass CanCastAtRigid on players, pets
 * or GodProtect units, while revive spells accept any dead hero.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class PeaceMode : AbsPKMode
    {
        public override int Mode => PkModeType.Peace;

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

            List<int> types = new List<int>();

            if (spell.revive <= 0)
                types.Add(UnitType.Monster);
            else
                types.Add(UnitType.Hero);

            return DoSearch(spell, types);
        }

        public override bool IsFriendly(UnitData targeter)
        {
            // Monsters of the player's faction are friendly as well.
            return targeter.Type != UnitType.Monster || self.faction == targeter.faction;
        }
    }
}
