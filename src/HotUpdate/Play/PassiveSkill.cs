/*
 * A passive variant of Skill that loads its row from PassiveSkillInfoDB and does not build spells
 * or a cooldown of its own. Types are held in a protocol form offset by 2000, and GetType and
 * GetRealType convert between the two forms. When the skill is active, loading also pushes a
 * configured cooldown reduction onto an active skill found through SkillData.
 */
using AOT;

namespace HotUpdate.Play
{
    public class PassiveSkill : Skill
    {
        /// <summary>
        /// 被动技能协议类型
        /// </summary>
        public static int GetType(int type)
        {
            // Example: 15 becomes 2015, while 2015 is returned unchanged.
            if (type >= 2000)
            {
                return type;
            }
            return type + 2000;
        }
        /// <summary>
        /// 被动技能实际类型
        /// </summary>
        public static int GetRealType(int type)
        {
            // Example: 2015 becomes 15; 2000 itself is returned unchanged.
            if (type <= 2000)
            {
                return type;
            }
            return type - 2000;
        }

        public PassiveSkill() { }
        public PassiveSkill(int race, int type, int level = 0)
        {
            this.Race = race;
            this.Type = type;
            this.Level = level;
            // The passive InitSkill does not set Spell, so SpellType reports this value unless a
            // spell is set elsewhere.
            this.SpellType = 100;
            // Level 0 still loads level-1 data, but Level stays 0, so IsActive is false.
            this.InitSkill(race, type, level <= 0 ? 1 : level);
        }

        /// <summary>
        /// Passives ignore cooldown reductions aimed at them.
        /// </summary>
        public override void ReduceCD(int type, float precent) { }
        public override void ReduceCD(int type, int reduce) { }

        protected override bool InitSkill(int race, int type, int level)
        {
            // Type arrives in protocol form, while the DB ids use the real type.
            type -= 2000;
            this.Info = DB.Get<PassiveSkillInfoDB>(DBId.GetId(race, type, 1));
            if (Info == null)
            {
                LogUtil.LogError($"未找到指定被动技能信息：race={race}，type={type}，level={level}, id = {DBId.GetId(race, type, 1)}");
                return false;
            }
            this.NextInfo = DB.Get<PassiveSkillInfoDB>(DBId.GetId(race, type, level + 1));
            this.Describe = DB.Get<SkillDescribeDB>(Info.describe);
            if (Describe == null)
            {
                LogUtil.LogError($"未找到指定被动技能描述信息：race={race}，type={type}，level={level}");
                return false;
            }
            if (IsActive)
            {
                var item = DB.Get<PassiveEffectDB>((Info as PassiveSkillInfoDB).spellPassiveEffectId);
                if (item != null && !string.IsNullOrEmpty(item.activeSpellReduceCd))
                {
                    // The format is target=mode=value. Mode 0 subtracts value in ms; any other
                    // mode subtracts value percent of the target's spell cd, so 12=1=20 removes
                    // 20% from skill 12. The entry is keyed by this passive's real type, so
                    // reloading overwrites it instead of stacking.
                    int[] prams = item.activeSpellReduceCd.ToIntArr('=');
                    if (prams.Length == 3)
                    {
                        var skill = ManagedSingleton<SkillData>.Ins.GetSkillByType(Race, prams[0]);
                        if (skill != null)
                        {
                            if (prams[1] == 0)
                            {
                                skill.ReduceCD(type, prams[2]);
                            }
                            else
                            {
                                skill.ReduceCD(type, prams[2] * 0.01f);
                            }
                        }
                    }
                    else
                    {
                        LogUtil.LogError($"activeSpellReduceCd配置格式错误：{item.id}，{item.activeSpellReduceCd}");
                    }
                }
            }
            if (!string.IsNullOrEmpty(this.Info.condition))
            {
                this.PreSkill = new();
                string[] conditions = this.Info.condition.Split('_');
                foreach (var condition in conditions)
                {
                    int[] preSkillType = condition.ToIntArr('=');
                    // The second field of each pre-skill pair is converted to protocol form,
                    // unlike the base Skill, which keeps it as read.
                    preSkillType[1] = GetType(preSkillType[1]);
                    PreSkill.Add(preSkillType);
                }
            }
            if (!string.IsNullOrEmpty(this.Info.COST_item))
            {
                // COST_item is read as id=count.
                this.CostId = this.Info.COST_item.ToIntArr('=')[0];
                this.CostCount = this.Info.COST_item.ToIntArr('=')[1];
            }
            return true;
        }
    }
}
