/*
 * Reads one skill progression record from a ByteBuf: level limits, upgrade costs, linked spells
 * and description parameters. It returns the id as the record key. Most list-like values stay as
 * raw strings, and unlockAndReplaceSpell is the only field read as an array.
 */
namespace HotUpdate.Play {
    public class SkillInfoDB : IDB {
        public int id { get; set; }
        public int race { get; set; }
        public int type { get; set; }
        public int level { get; set; }
        public int maxLevel { get; set; }
        public string condition { get; set; }
        public bool common { get; set; }
        public bool ultimate { get; set; }
        public int upgradeMinHeroLevel { get; set; }
        public int upgradeSpellPointCost { get; set; }
        public string COST_item { get; set; }
        public int upgradeSpellCostPer { get; set; }
        public int upgradeSpellPointAdd { get; set; }
        public int resetable { get; set; }
        public int actorId { get; set; }
        public int invertType { get; set; }
        public string branch { get; set; }
        public string spells { get; set; }
        public string lockPassiveType { get; set; }
        public string[] unlockAndReplaceSpell { get; set; }
        public int describe { get; set; }
        public string describeParam { get; set; }
        public string describeParamB { get; set; }
        public int cd { get; set; }
        public int addition { get; set; }
        public int free { get; set; }
        public int activate { get; set; }
        public string assemble { get; set; }

        public int power { get; set; }

        /// <summary>
        /// Virtual so that a subclass can read more fields. The order of the reads must match the
        /// stream exactly.
        /// </summary>
        public virtual int Read(ByteBuf buf) {
            id = buf.ReadInt();
            race = buf.ReadInt();
            type = buf.ReadInt();
            level = buf.ReadInt();
            maxLevel = buf.ReadInt();
            condition = buf.ReadUTFString();
            // Any nonzero byte counts as true.
            common = buf.ReadByte() != 0;
            ultimate = buf.ReadByte() != 0;
            upgradeMinHeroLevel = buf.ReadInt();
            upgradeSpellPointCost = buf.ReadInt();
            COST_item = buf.ReadUTFString();
            upgradeSpellCostPer = buf.ReadInt();
            upgradeSpellPointAdd = buf.ReadInt();
            resetable = buf.ReadInt();
            actorId = buf.ReadInt();
            branch = buf.ReadUTFString();
            spells = buf.ReadUTFString();
            // A count of zero or less leaves unlockAndReplaceSpell null rather than empty.
            short arrLen = buf.ReadShort();
            if (arrLen > 0) {
                unlockAndReplaceSpell = new string[arrLen];
                for (int i = 0; i < arrLen; i++) {
                    unlockAndReplaceSpell[i] = buf.ReadUTFString();
                }
            }

            describe = buf.ReadInt();
            describeParam = buf.ReadUTFString();
            describeParamB = buf.ReadUTFString();
            cd = buf.ReadInt();
            addition = buf.ReadInt();
            free = buf.ReadInt();
            activate = buf.ReadInt();
            assemble = buf.ReadUTFString();
            return id;
        }
    }
}
