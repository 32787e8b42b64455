/*
 * Clan PK mode: when the player has a guild, guild membership decides friendliness. Search covers
 * heroes, plus monsters and GOD_PROTECT units for non-revive spells. Revive spells skip the
 * taunter.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class ClanMode : AbsPKMode
    {
        public override int Mode => PkModeType.Clan;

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

            List<int> types = new List<int>() { UnitType.HERO };

            if (spell.revive <= 0)
            {
                types.Add(UnitType.MONSTER);
                types.Add(UnitType.GOD_PROTECT);
            }

            return DoSearch(spell, types);
        }

        /// <summary>
        /// The player's own unit is always friendly. With guildId &gt; 0, heroes, pets and
        /// GOD_PROTECT units are judged only by guild, and a pet or GOD_PROTECT unit without an
        /// Owner is hostile. Otherwise, only a monster of the player's faction is friendly, so with
        /// guildId 0 every other hero is hostile.
        /// </summary>
        public override bool IsFriendly(UnitData targeter)
        {
            if (targeter.IsOurSelf)
                return true;

            if (self.guildId > 0)
            {
                if (targeter.Type == UnitType.HERO)
                {
                    return self.guildId == (targeter as HeroData).guildId;
                }
                else if (targeter.Type == UnitType.PET)
                {
                    return (targeter as PetData).Owner != null && (targeter as PetData).Owner.guildId == self.guildId;
                }
                else if (targeter.Type == UnitType.GOD_PROTECT)
                {
                    return (targeter as GodProtectData).Owner != null &&  (targeter as GodProtectData).Owner.guildId == self.guildId;
                }
            }

            return targeter.Type == UnitType.MONSTER && self.faction == targeter.faction;
        }
    }
}
