/*
 * Loads a passive skill row by overriding the SkillInfoDB Read. It fills mostly inherited fields,
 * plus spellPassiveEffectId, in a fixed buffer order and returns id.
 */
using SuperScrollView;

namespace HotUpdate.Play
{
    public class PassiveSkillInfoDB : SkillInfoDB
    {
        public int id {get;set;}
        public int spellPassiveEffectId{get;set;}
        public int openSlot{get;set;}
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            race = buf.ReadInt();
            type = buf.ReadInt();
            level = buf.ReadInt();
            maxLevel = buf.ReadInt();
            condition = buf.ReadUTFString();
            upgradeMinHeroLevel = buf.ReadInt();
            upgradeSpellPointCost = buf.ReadInt();
            COST_item = buf.ReadUTFString();
            upgradeSpellCostPer = buf.ReadInt();
            upgradeSpellPointAdd = buf.ReadInt();
            resetable = buf.ReadInt();
            actorId = buf.ReadInt();
            branch = buf.ReadUTFString();
            describe = buf.ReadInt();
            describeParam = buf.ReadUTFString();
            describeParamB = buf.ReadUTFString();
            addition = buf.ReadInt();
            free = buf.ReadInt();
            spellPassiveEffectId = buf.ReadInt();
            // cd is read last, after spellPassiveEffectId. Any new field must be read at the
            // matching point in the stored layout.
            cd = buf.ReadInt();
            return id;
        }
        
    }
}
