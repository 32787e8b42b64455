/*
 * Server PK mode: players from the same server and platform are friends. Search covers heroes,
 * plus monsters and GodProtect units for non-revive spells, after the taunter and lock checks.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class ServerPKMode : AbsPKMode
    {
        public override int Mode => PkModeType.Server;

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
        /// Heroes match when both ServerId and PlatformId of HeroId equal the player's. Pets and
        /// GodProtect units compare their owner's ids and are hostile without an owner. Monsters
        /// match by faction, and any other type is hostile.
        /// </summary>
        public override bool IsFriendly(UnitData targeter)
        {
            if (targeter.IsOurSelf)
                return true;

            if (targeter.Type == UnitType.Hero)
            {
                return self.HeroId.ServerId == (targeter as HeroData).HeroId.ServerId && self.HeroId.PlatformId == (targeter as HeroData).HeroId.PlatformId;
            }
            else if (targeter.Type == UnitType.Pet)
            {
                return ((targeter as PetData).Owner != null && (targeter as PetData).Owner.HeroId.ServerId == self.HeroId.ServerId  && (targeter as PetData).Owner.HeroId.PlatformId == self.HeroId.PlatformId);
            }
            else if (targeter.Type == UnitType.GodProtect)
            {
                return ((targeter as GodProtectData).Owner != null &&  (targeter as GodProtectData).Owner.HeroId.ServerId == self.HeroId.ServerId && (targeter as GodProtectData).Owner.HeroId.PlatformId == self.HeroId.PlatformId);
            }

            return targeter.Type == UnitType.Monster && self.faction == targeter.faction;
        }
    }
}
