/*
 * Friendly PK mode: the player's guild, team and squad count as friends, and only other players
 * count as enemies. Taunter, lock and area search run in that order, with revive spells searching
 * heroes only.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FriendlyPKMode : AbsPKMode
    {
        public override int Mode => PkModeType.Friendly;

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
        /// A hero is friendly if it shares a nonzero guildId, is a teammate, or is a squad member.
        /// Pets and GodProtect units check their owner's guild, but the teammate and squad tests
        /// receive the unit itself. Monsters are friendly only in the player's faction, and any
        /// other type is hostile.
        /// </summary>
        public override bool IsFriendly(UnitData targeter)
        {
            if (targeter.IsOurSelf)
                return true;

            if (targeter.Type == UnitType.Hero)
            {
                // Requiring guildId > 0 stops two players who both have guildId 0 from matching
                // here.
                if (self.guildId > 0 && self.guildId == (targeter as HeroData).guildId)
                    return true;
                if (self.IsTeammates(targeter))
                    return true;
                return self.IsSquadMember(targeter);
            }
            else if (targeter.Type == UnitType.Pet)
            {
                // For pets and guardians the guild test checks guildId > 0, as it does for heroes.
                return (targeter as PetData).Owner != null && ((self.guildId > 0 && (targeter as PetData).Owner.guildId == self.guildId) || self.IsTeammates(targeter) || self.IsSquadMember(targeter));
            }
            else if (targeter.Type == UnitType.GodProtect)
            {
                return (targeter as GodProtectData).Owner != null &&  ((self.guildId > 0 && (targeter as GodProtectData).Owner.guildId == self.guildId) || self.IsTeammates(targeter) || self.IsSquadMember(targeter));
            }

            return targeter.Type == UnitType.Monster && self.faction == targeter.faction;
        }
    }
}
