/*
 * Holds one unit's combat attributes as BigInt fields on a single AttrProperty, with ways to fill
 * them and read them back. A full snapshot arrives as a list of BigIntProto values, which are
 * copied by position into new BigInt objects. Single attributes arrive by numeric type code and
 * are passed to Add on the object already stored in the field. Reads use the same type switch and
 * return the stored BigInt itself, or null with a logged error for a code with no case. Two string
 * helpers build on these reads, one through AttrUtils and one by formatting a few fields directly.
 * All methods share the one attrVal instance, so whether the list overload or the per-type setter
 * runs first decides what later reads see.
 */
using System.Collections.Generic;
using Proto;

namespace HotUpdate.Play
{
    /// <summary>
    /// Maps between the named BigInt fields of one AttrProperty and two kinds of key: a position in
    /// a list of protocol values, and an AttrType code. Neither the getters nor the per-type setter
    /// copy BigInt objects, so readers and writers share the same instances.
    /// </summary>
    public class Attribute
    {
        /// <summary>
        /// The single attribute store that every method here reads and writes. It is public and
        /// assignable, so outside code can read fields directly or replace the whole object, and
        /// after a replacement every method works on the new instance. Each method dereferences it
        /// without a check, so it has to stay non-null.
        /// </summary>
        public AttrProperty attrVal;
        
        public Attribute()
        {
            // Creating the store here lets the setters and getters dereference attrVal from the
            // first call onward. Whether the BigInt fields inside start as objects or as null is
            // decided by AttrProperty's own initialisation, not by this constructor.
            attrVal = new AttrProperty();
        }

        /// <summary>
        /// Assigns 155 fields, each from a fixed list position, so the list must hold at least 155
        /// entries (indices 0 through 154); entries past 154 are ignored. Assignments run top to
        /// bottom, so a 100-entry list fills positions 0 through 99 and then throws
        /// ArgumentOutOfRangeException at list[100], leaving the later fields as they were. Each
        /// field gets a new BigInt, so any reference obtained earlier from GetAttrValue keeps
        /// pointing at the old object and no longer reflects the field. A null list throws
        /// NullReferenceException before anything is assigned.
        /// </summary>
        public void SetAttrVal(List<BigIntProto> list)
        {
            // Positions 0 to 7 come in pairs: a base value followed by its PerAll partner, for
            // MoveSpeed, MaxHp, Attack and Defense in that order. For example, position 4 is
            // Attack and position 5 is AttackPerAll.
            attrVal.MoveSpeed = new BigInt(list[0]);
            attrVal.MoveSpeedPerAll = new BigInt(list[1]);
            attrVal.MaxHp = new BigInt(list[2]);
            attrVal.MaxHpPerAll = new BigInt(list[3]);
            attrVal.Attack = new BigInt(list[4]);
            attrVal.AttackPerAll = new BigInt(list[5]);
            attrVal.Defense = new BigInt(list[6]);
            attrVal.DefensePerAll = new BigInt(list[7]);
            // Positions 8 to 16 are three triples, Short, Mid and Far, each ordered HpPer,
            // AttackPer, DefensePer. Mid starts at 8 + 3 = 11 and Far starts at 14.
            attrVal.ShortHpPer = new BigInt(list[8]);
            attrVal.ShortAttackPer = new BigInt(list[9]);
            attrVal.ShortDefensePer = new BigInt(list[10]);
            attrVal.MidHpPer = new BigInt(list[11]);
            attrVal.MidAttackPer = new BigInt(list[12]);
            attrVal.MidDefensePer = new BigInt(list[13]);
            attrVal.FarHpPer = new BigInt(list[14]);
            attrVal.FarAttackPer = new BigInt(list[15]);
            attrVal.FarDefensePer = new BigInt(list[16]);
            // Positions 17 to 31 are five triples in the order Gold, Wood, Soil, Water, Fire, each
            // ordered HpPer, AttackPer, DefensePer. The n-th triple (counting from 0) starts at 17
            // + 3n, so Water starts at 17 + 9 = 26 and WaterDefensePer is at 28.
            attrVal.GoldHpPer = new BigInt(list[17]);
            attrVal.GoldAttackPer = new BigInt(list[18]);
            attrVal.GoldDefensePer = new BigInt(list[19]);
            attrVal.WoodHpPer = new BigInt(list[20]);
            attrVal.WoodAttackPer = new BigInt(list[21]);
            attrVal.WoodDefensePer = new BigInt(list[22]);
            attrVal.SoilHpPer = new BigInt(list[23]);
            attrVal.SoilAttackPer = new BigInt(list[24]);
            attrVal.SoilDefensePer = new BigInt(list[25]);
            // WaterHpPer at position 26 confirms the 17 + 3n rule for n = 3. Fire then takes 29 to
            // 31, which closes the element block.
            attrVal.WaterHpPer = new BigInt(list[26]);
            attrVal.WaterAttackPer = new BigInt(list[27]);
            attrVal.WaterDefensePer = new BigInt(list[28]);
            attrVal.FireHpPer = new BigInt(list[29]);
            attrVal.FireAttackPer = new BigInt(list[30]);
            attrVal.FireDefensePer = new BigInt(list[31]);
            // Positions 32 to 49 repeat the triple layout for Race1 through Race6, grouped by race
            // first. RaceK starts at 32 + 3(K − 1), so Race4AttackPer is at 32 + 9 + 1 = 42.
            attrVal.Race1HpPer = new BigInt(list[32]);
            attrVal.Race1AttackPer = new BigInt(list[33]);
            attrVal.Race1DefensePer = new BigInt(list[34]);
            attrVal.Race2HpPer = new BigInt(list[35]);
            attrVal.Race2AttackPer = new BigInt(list[36]);
            attrVal.Race2DefensePer = new BigInt(list[37]);
            attrVal.Race3HpPer = new BigInt(list[38]);
            attrVal.Race3AttackPer = new BigInt(list[39]);
            attrVal.Race3DefensePer = new BigInt(list[40]);
            attrVal.Race4HpPer = new BigInt(list[41]);
            attrVal.Race4AttackPer = new BigInt(list[42]);
            attrVal.Race4DefensePer = new BigInt(list[43]);
            attrVal.Race5HpPer = new BigInt(list[44]);
            attrVal.Race5AttackPer = new BigInt(list[45]);
            attrVal.Race5DefensePer = new BigInt(list[46]);
            attrVal.Race6HpPer = new BigInt(list[47]);
            attrVal.Race6AttackPer = new BigInt(list[48]);
            attrVal.Race6DefensePer = new BigInt(list[49]);
            // Positions 50 to 52 are the PetSame triple. This is the last block that uses the
            // HpPer, AttackPer, DefensePer pattern.
            attrVal.PetSameHpPer = new BigInt(list[50]);
            attrVal.PetSameAttackPer = new BigInt(list[51]);
            attrVal.PetSameDefensePer = new BigInt(list[52]);
            // Positions 53 to 65 are single values with no repeating layout, so the only way to
            // find each position is to read it off this list.
            attrVal.LianJi = new BigInt(list[53]);
            attrVal.MissRate = new BigInt(list[54]);
            attrVal.HuiXin = new BigInt(list[55]);
            attrVal.HuiXinHurt = new BigInt(list[56]);
            attrVal.SpellHurt = new BigInt(list[57]);
            attrVal.SpellCommonHurt = new BigInt(list[58]);
            attrVal.DebuffHurt = new BigInt(list[59]);
            attrVal.CallerHurt = new BigInt(list[60]);
            attrVal.StateHit = new BigInt(list[61]);
            // Position 62 fills StateAnit. In the other two methods the type code that reaches
            // this same field is spelled STATE_ANTI.
            attrVal.StateAnit = new BigInt(list[62]);
            // AttackSpeed at 63, then the DamageJiaPer and DamageJianPer pair at 64 and 65, close
            // the irregular run.
            attrVal.AttackSpeed = new BigInt(list[63]);
            attrVal.DamageJiaPer = new BigInt(list[64]);
            attrVal.DamageJianPer = new BigInt(list[65]);
            // Positions 66 to 71 hold three crit tiers, Basic, High and Highest. Each tier is a
            // rate field followed by its Hurt field, so 68 is CritHigh and 69 is CritHighHurt.
            // GetAttrTxt formats these six fields.
            attrVal.CritBasic = new BigInt(list[66]);
            attrVal.CritBasicHurt = new BigInt(list[67]);
            attrVal.CritHigh = new BigInt(list[68]);
            attrVal.CritHighHurt = new BigInt(list[69]);
            attrVal.CritHighest = new BigInt(list[70]);
            attrVal.CritHighestHurt = new BigInt(list[71]);
            // Positions 72 to 77 are six separate hurt modifiers. They include BossHurtPer and
            // MonsterHurtPer without a race prefix; the per-race versions follow.
            attrVal.GodSpellHurtPer = new BigInt(list[72]);
            attrVal.ActorBigSpellHurtPer = new BigInt(list[73]);
            attrVal.ActorSpellHurtPer = new BigInt(list[74]);
            attrVal.BossHurtPer = new BigInt(list[75]);
            attrVal.MonsterHurtPer = new BigInt(list[76]);
            attrVal.PetSpellHurtPer = new BigInt(list[77]);
            // Positions 78 to 95 are three six-entry blocks, each with Race1 to Race6 in order:
            // BossHurtPer from 78, MonsterHurtPer from 84 and DamageJiaPer from 90. Unlike the
            // race triples at 32 to 49, these are grouped by attribute first, so
            // Race3MonsterHurtPer is at 84 + 2 = 86.
            attrVal.Race1BossHurtPer = new BigInt(list[78]);
            attrVal.Race2BossHurtPer = new BigInt(list[79]);
            attrVal.Race3BossHurtPer = new BigInt(list[80]);
            attrVal.Race4BossHurtPer = new BigInt(list[81]);
            attrVal.Race5BossHurtPer = new BigInt(list[82]);
            attrVal.Race6BossHurtPer = new BigInt(list[83]);
            // The race MonsterHurtPer block starts at 84, exactly six positions after the boss
            // block, with Race1 first.
            attrVal.Race1MonsterHurtPer = new BigInt(list[84]);
            attrVal.Race2MonsterHurtPer = new BigInt(list[85]);
            attrVal.Race3MonsterHurtPer = new BigInt(list[86]);
            attrVal.Race4MonsterHurtPer = new BigInt(list[87]);
            attrVal.Race5MonsterHurtPer = new BigInt(list[88]);
            attrVal.Race6MonsterHurtPer = new BigInt(list[89]);
            // The race DamageJiaPer block runs from 90 to 95, just before the pet blocks.
            attrVal.Race1DamageJiaPer = new BigInt(list[90]);
            attrVal.Race2DamageJiaPer = new BigInt(list[91]);
            attrVal.Race3DamageJiaPer = new BigInt(list[92]);
            attrVal.Race4DamageJiaPer = new BigInt(list[93]);
            attrVal.Race5DamageJiaPer = new BigInt(list[94]);
            attrVal.Race6DamageJiaPer = new BigInt(list[95]);
            // Positions 96 to 137 are seven six-entry blocks for the pet codes Cl, Hy, Hh, Xj, Yf
            // and Tq, always in that order and grouped by attribute first: HpPer from 96,
            // AttackPer from 102, DefencePer from 108, CritPer from 114, BossHurtPer from 120,
            // GodSpellHurtPer from 126 and ActorBigSpellHurtPer from 132. A position is 96 + 6 ×
            // block + pet, so PetXjAttackPer (block 1, pet 3) is at 96 + 6 + 3 = 105.
            attrVal.PetClHpPer = new BigInt(list[96]);
            attrVal.PetHyHpPer = new BigInt(list[97]);
            attrVal.PetHhHpPer = new BigInt(list[98]);
            attrVal.PetXjHpPer = new BigInt(list[99]);
            attrVal.PetYfHpPer = new BigInt(list[100]);
            attrVal.PetTqHpPer = new BigInt(list[101]);
            // PetClAttackPer opens the second pet block. The pet offset restarts at 0 in every
            // block, so Cl is always the block's first position.
            attrVal.PetClAttackPer = new BigInt(list[102]);
            attrVal.PetHyAttackPer = new BigInt(list[103]);
            attrVal.PetHhAttackPer = new BigInt(list[104]);
            attrVal.PetXjAttackPer = new BigInt(list[105]);
            attrVal.PetYfAttackPer = new BigInt(list[106]);
            attrVal.PetTqAttackPer = new BigInt(list[107]);
            // The third pet block uses the spelling Defence, unlike the Defense fields in the
            // earlier triples. The AttrType names use the same Defence spelling for these entries.
            attrVal.PetClDefencePer = new BigInt(list[108]);
            attrVal.PetHyDefencePer = new BigInt(list[109]);
            attrVal.PetHhDefencePer = new BigInt(list[110]);
            attrVal.PetXjDefencePer = new BigInt(list[111]);
            attrVal.PetYfDefencePer = new BigInt(list[112]);
            attrVal.PetTqDefencePer = new BigInt(list[113]);
            attrVal.PetClCritPer = new BigInt(list[114]);
            attrVal.PetHyCritPer = new BigInt(list[115]);
            attrVal.PetHhCritPer = new BigInt(list[116]);
            attrVal.PetXjCritPer = new BigInt(list[117]);
            attrVal.PetYfCritPer = new BigInt(list[118]);
            attrVal.PetTqCritPer = new BigInt(list[119]);
            // In the BossHurtPer pet block, PetTqBossHurtPer is at 120 + 5 = 125, the last pet
            // offset.
            attrVal.PetClBossHurtPer = new BigInt(list[120]);
            attrVal.PetHyBossHurtPer = new BigInt(list[121]);
            attrVal.PetHhBossHurtPer = new BigInt(list[122]);
            attrVal.PetXjBossHurtPer = new BigInt(list[123]);
            attrVal.PetYfBossHurtPer = new BigInt(list[124]);
            attrVal.PetTqBossHurtPer = new BigInt(list[125]);
            // GodSpellHurtPer pet block: for example, PetHhGodSpellHurtPer is at 126 + 2 = 128.
            attrVal.PetClGodSpellHurtPer = new BigInt(list[126]);
            attrVal.PetHyGodSpellHurtPer = new BigInt(list[127]);
            attrVal.PetHhGodSpellHurtPer = new BigInt(list[128]);
            attrVal.PetXjGodSpellHurtPer = new BigInt(list[129]);
            attrVal.PetYfGodSpellHurtPer = new BigInt(list[130]);
            attrVal.PetTqGodSpellHurtPer = new BigInt(list[131]);
            // The last pet block, ActorBigSpellHurtPer, ends at 137. The 96 + 6 × block + pet rule
            // only holds while every block keeps all six pet codes in the same order.
            attrVal.PetClActorBigSpellHurtPer = new BigInt(list[132]);
            attrVal.PetHyActorBigSpellHurtPer = new BigInt(list[133]);
            attrVal.PetHhActorBigSpellHurtPer = new BigInt(list[134]);
            attrVal.PetXjActorBigSpellHurtPer = new BigInt(list[135]);
            attrVal.PetYfActorBigSpellHurtPer = new BigInt(list[136]);
            attrVal.PetTqActorBigSpellHurtPer = new BigInt(list[137]);
            // Position 138 is a single LevelAttackPer between the pet blocks and the actor blocks.
            attrVal.LevelAttackPer = new BigInt(list[138]);
            // Positions 139 to 143 follow the five-way order used at 17 to 31, with
            // ActorWoldPetSpellHurtPer in the second slot.
            attrVal.ActorGoldPetSpellHurtPer = new BigInt(list[139]);
            attrVal.ActorWoldPetSpellHurtPer = new BigInt(list[140]);
            attrVal.ActorSoilPetSpellHurtPer = new BigInt(list[141]);
            attrVal.ActorWaterPetSpellHurtPer = new BigInt(list[142]);
            attrVal.ActorFirePetSpellHurtPer = new BigInt(list[143]);
            // Positions 144 to 148 are equipment modifiers: one pet-spell entry, one quality
            // entry, and a Short, Mid, Far trio in the same order as positions 8 to 16.
            attrVal.EquipPetSpellHurtPer = new BigInt(list[144]);
            attrVal.EquipQualityAttackPer = new BigInt(list[145]);
            attrVal.EquipRangeShortAttackPer = new BigInt(list[146]);
            attrVal.EquipRangeMidAttackPer = new BigInt(list[147]);
            attrVal.EquipRangeFarAttackPer = new BigInt(list[148]);
            // Positions 149 to 154 follow the crit layout at 66 to 71, for shields: Basic, High
            // and Highest, each followed by its Hurt field.
            attrVal.ShieldBasic = new BigInt(list[149]);
            attrVal.ShieldBasicHurt = new BigInt(list[150]);
            attrVal.ShieldHigh = new BigInt(list[151]);
            attrVal.ShieldHighHurt = new BigInt(list[152]);
            attrVal.ShieldHighest = new BigInt(list[153]);
            // list[154] is the highest index read, which is why the list needs at least 155
            // entries. The method returns nothing and does not report how many entries it used.
            attrVal.ShieldHighestHurt = new BigInt(list[154]);
        }
        
        /// <summary>
        /// Updates one attribute by type code instead of replacing the whole set. The int is cast
        /// to AttrType without a range check, so any code that matches no case falls to the default
        /// branch, which only logs. This includes values the enum does not define. Each matched
        /// case calls Add with value on the BigInt already in the field rather than assigning a new
        /// one. The field must therefore already hold an object, or the call throws
        /// NullReferenceException. Two calls with the same code both call Add on that same object.
        /// </summary>
        public void SetAttrVal(int type, BigInt value)
        {
            // The cases follow the same order as the list overload's positions. A new attribute
            // needs a field, a list position, a case here and a case in GetAttrValue, all kept in
            // step.
            switch ((AttrType)type)
            {
                // Base values and their PerAll partners go to Add on separate fields. Nothing in
                // this switch combines a base value with its PerAll partner.
                case AttrType.MOVE_SPEED:
                {
                    attrVal.MoveSpeed.Add(value);
                    break;
                }
                case AttrType.MOVE_SPEED_PER_ALL:
                {
                    attrVal.MoveSpeedPerAll.Add(value);
                    break;
                }
                case AttrType.MAX_HP:
                {
                    attrVal.MaxHp.Add(value);
                    break;
                }
                case AttrType.MAX_HP_PER_ALL:
                {
                    attrVal.MaxHpPerAll.Add(value);
                    break;
                }
                case AttrType.ATTACK:
                {
                    attrVal.Attack.Add(value);
                    break;
                }
                case AttrType.ATTACK_PER_ALL:
                {
                    attrVal.AttackPerAll.Add(value);
                    break;
                }
                case AttrType.DEFENSE:
                {
                    attrVal.Defense.Add(value);
                    break;
                }
                case AttrType.DEFENSE_PER_ALL:
                {
                    attrVal.DefensePerAll.Add(value);
                    break;
                }
                // Each range case for Short, Mid and Far touches exactly one field. No case in
                // this switch updates more than one field.
                case AttrType.SHORT_HP_PER:
                {
                    attrVal.ShortHpPer.Add(value);
                    break;
                }
                case AttrType.SHORT_ATTACK_PER:
                {
                    attrVal.ShortAttackPer.Add(value);
                    break;
                }
                case AttrType.SHORT_DEFENSE_PER:
                {
                    attrVal.ShortDefensePer.Add(value);
                    break;
                }
                case AttrType.MID_HP_PER:
                {
                    attrVal.MidHpPer.Add(value);
                    break;
                }
                case AttrType.MID_ATTACK_PER:
                {
                    attrVal.MidAttackPer.Add(value);
                    break;
                }
                case AttrType.MID_DEFENSE_PER:
                {
                    attrVal.MidDefensePer.Add(value);
                    break;
                }
                case AttrType.FAR_HP_PER:
                {
                    attrVal.FarHpPer.Add(value);
                    break;
                }
                case AttrType.FAR_ATTACK_PER:
                {
                    attrVal.FarAttackPer.Add(value);
                    break;
                }
                case AttrType.FAR_DEFENSE_PER:
                {
                    attrVal.FarDefensePer.Add(value);
                    break;
                }
                // The element cases form five groups of three and follow list positions 17 to 31.
                case AttrType.GOLD_HP_PER:
                {
                    attrVal.GoldHpPer.Add(value);
                    break;
                }
                case AttrType.GOLD_ATTACK_PER:
                {
                    attrVal.GoldAttackPer.Add(value);
                    break;
                }
                case AttrType.GOLD_DEFENSE_PER:
                {
                    attrVal.GoldDefensePer.Add(value);
                    break;
                }
                case AttrType.WOOD_HP_PER:
                {
                    attrVal.WoodHpPer.Add(value);
                    break;
                }
                case AttrType.WOOD_ATTACK_PER:
                {
                    attrVal.WoodAttackPer.Add(value);
                    break;
                }
                case AttrType.WOOD_DEFENSE_PER:
                {
                    attrVal.WoodDefensePer.Add(value);
                    break;
                }
                case AttrType.SOIL_HP_PER:
                {
                    attrVal.SoilHpPer.Add(value);
                    break;
                }
                case AttrType.SOIL_ATTACK_PER:
                {
                    attrVal.SoilAttackPer.Add(value);
                    break;
                }
                case AttrType.SOIL_DEFENSE_PER:
                {
                    attrVal.SoilDefensePer.Add(value);
                    break;
                }
                case AttrType.WATER_HP_PER:
                {
                    attrVal.WaterHpPer.Add(value);
                    break;
                }
                case AttrType.WATER_ATTACK_PER:
                {
                    attrVal.WaterAttackPer.Add(value);
                    break;
                }
                case AttrType.WATER_DEFENSE_PER:
                {
                    attrVal.WaterDefensePer.Add(value);
                    break;
                }
                case AttrType.FIRE_HP_PER:
                {
                    attrVal.FireHpPer.Add(value);
                    break;
                }
                case AttrType.FIRE_ATTACK_PER:
                {
                    attrVal.FireAttackPer.Add(value);
                    break;
                }
                case AttrType.FIRE_DEFENSE_PER:
                {
                    attrVal.FireDefensePer.Add(value);
                    break;
                }
                // Race1 to Race6 triples, one case per race and stat, in the same race-first order
                // as list positions 32 to 49.
                case AttrType.RACE1_HP_PER:
                {
                    attrVal.Race1HpPer.Add(value);
                    break;
                }
                case AttrType.RACE1_ATTACK_PER:
                {
                    attrVal.Race1AttackPer.Add(value);
                    break;
                }
                case AttrType.RACE1_DEFENSE_PER:
                {
                    attrVal.Race1DefensePer.Add(value);
                    break;
                }
                case AttrType.RACE2_HP_PER:
                {
                    attrVal.Race2HpPer.Add(value);
                    break;
                }
                case AttrType.RACE2_ATTACK_PER:
                {
                    attrVal.Race2AttackPer.Add(value);
                    break;
                }
                case AttrType.RACE2_DEFENSE_PER:
                {
                    attrVal.Race2DefensePer.Add(value);
                    break;
                }
                case AttrType.RACE3_HP_PER:
                {
                    attrVal.Race3HpPer.Add(value);
                    break;
                }
                case AttrType.RACE3_ATTACK_PER:
                {
                    attrVal.Race3AttackPer.Add(value);
                    break;
                }
                case AttrType.RACE3_DEFENSE_PER:
                {
                    attrVal.Race3DefensePer.Add(value);
                    break;
                }
                case AttrType.RACE4_HP_PER:
                {
                    attrVal.Race4HpPer.Add(value);
                    break;
                }
                case AttrType.RACE4_ATTACK_PER:
                {
                    attrVal.Race4AttackPer.Add(value);
                    break;
                }
                case AttrType.RACE4_DEFENSE_PER:
                {
                    attrVal.Race4DefensePer.Add(value);
                    break;
                }
                case AttrType.RACE5_HP_PER:
                {
                    attrVal.Race5HpPer.Add(value);
                    break;
                }
                case AttrType.RACE5_ATTACK_PER:
                {
                    attrVal.Race5AttackPer.Add(value);
                    break;
                }
                case AttrType.RACE5_DEFENSE_PER:
                {
                    attrVal.Race5DefensePer.Add(value);
                    break;
                }
                case AttrType.RACE6_HP_PER:
                {
                    attrVal.Race6HpPer.Add(value);
                    break;
                }
                case AttrType.RACE6_ATTACK_PER:
                {
                    attrVal.Race6AttackPer.Add(value);
                    break;
                }
                case AttrType.RACE6_DEFENSE_PER:
                {
                    attrVal.Race6DefensePer.Add(value);
                    break;
                }
                // The PetSame triple, followed by the single-value cases from LIAN_JI onward.
                case AttrType.PET_SAME_HP_PER:
                {
                    attrVal.PetSameHpPer.Add(value);
                    break;
                }
                case AttrType.PET_SAME_ATTACK_PER:
                {
                    attrVal.PetSameAttackPer.Add(value);
                    break;
                }
                case AttrType.PET_SAME_DEFENSE_PER:
                {
                    attrVal.PetSameDefensePer.Add(value);
                    break;
                }
                case AttrType.LIAN_JI:
                {
                    attrVal.LianJi.Add(value);
                    break;
                }
                case AttrType.MISS_RATE:
                {
                    attrVal.MissRate.Add(value);
                    break;
                }
                case AttrType.HUI_XIN:
                {
                    attrVal.HuiXin.Add(value);
                    break;
                }
                case AttrType.HUI_XIN_HURT:
                {
                    attrVal.HuiXinHurt.Add(value);
                    break;
                }
                case AttrType.SPELL_HURT:
                {
                    attrVal.SpellHurt.Add(value);
                    break;
                }
                case AttrType.SPELL_COMMON_HURT:
                {
                    attrVal.SpellCommonHurt.Add(value);
                    break;
                }
                case AttrType.DEBUFF_HURT:
                {
                    attrVal.DebuffHurt.Add(value);
                    break;
                }
                case AttrType.CALLER_HURT:
                {
                    attrVal.CallerHurt.Add(value);
                    break;
                }
                case AttrType.STATE_HIT:
                {
                    attrVal.StateHit.Add(value);
                    break;
                }
                // STATE_ANTI writes the field spelled StateAnit. The getter pairs the same code
                // with the same field, so reads and writes for this code stay consistent.
                case AttrType.STATE_ANTI:
                {
                    attrVal.StateAnit.Add(value);
                    break;
                }
                case AttrType.ATTACK_SPEED:
                {
                    attrVal.AttackSpeed.Add(value);
                    break;
                }
                case AttrType.DAMAGE_JIA_PER:
                {
                    attrVal.DamageJiaPer.Add(value);
                    break;
                }
                case AttrType.DAMAGE_JIAN_PER:
                {
                    attrVal.DamageJianPer.Add(value);
                    break;
                }
                // In the crit tiers, each rate case and its Hurt case update separate fields.
                // Adding to CRIT_HIGH therefore leaves CritHighHurt unchanged.
                case AttrType.CRIT_BASIC:
                {
                    attrVal.CritBasic.Add(value);
                    break;
                }
                case AttrType.CRIT_BASIC_HURT:
                {
                    attrVal.CritBasicHurt.Add(value);
                    break;
                }
                case AttrType.CRIT_HIGH:
                {
                    attrVal.CritHigh.Add(value);
                    break;
                }
                case AttrType.CRIT_HIGH_HURT:
                {
                    attrVal.CritHighHurt.Add(value);
                    break;
                }
                case AttrType.CRIT_HIGHEST:
                {
                    attrVal.CritHighest.Add(value);
                    break;
                }
                case AttrType.CRIT_HIGHEST_HURT:
                {
                    attrVal.CritHighestHurt.Add(value);
                    break;
                }
                case AttrType.GOD_SPELL_HURT_PER:
                {
                    attrVal.GodSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.ACTOR_BIG_SPELL_HURT_PER:
                {
                    attrVal.ActorBigSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.ACTOR_SPELL_HURT_PER:
                {
                    attrVal.ActorSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.BOSS_HURT_PER:
                {
                    attrVal.BossHurtPer.Add(value);
                    break;
                }
                case AttrType.MONSTER_HURT_PER:
                {
                    attrVal.MonsterHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_SPELL_HURT_PER:
                {
                    attrVal.PetSpellHurtPer.Add(value);
                    break;
                }
                // The per-race boss, monster and DamageJia cases, six of each, in Race1 to Race6
                // order.
                case AttrType.RACE1_BOSS_HURT_PER:
                {
                    attrVal.Race1BossHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE2_BOSS_HURT_PER:
                {
                    attrVal.Race2BossHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE3_BOSS_HURT_PER:
                {
                    attrVal.Race3BossHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE4_BOSS_HURT_PER:
                {
                    attrVal.Race4BossHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE5_BOSS_HURT_PER:
                {
                    attrVal.Race5BossHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE6_BOSS_HURT_PER:
                {
                    attrVal.Race6BossHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE1_MONSTER_HURT_PER:
                {
                    attrVal.Race1MonsterHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE2_MONSTER_HURT_PER:
                {
                    attrVal.Race2MonsterHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE3_MONSTER_HURT_PER:
                {
                    attrVal.Race3MonsterHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE4_MONSTER_HURT_PER:
                {
                    attrVal.Race4MonsterHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE5_MONSTER_HURT_PER:
                {
                    attrVal.Race5MonsterHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE6_MONSTER_HURT_PER:
                {
                    attrVal.Race6MonsterHurtPer.Add(value);
                    break;
                }
                case AttrType.RACE1_DAMAGE_JIA_PER:
                {
                    attrVal.Race1DamageJiaPer.Add(value);
                    break;
                }
                case AttrType.RACE2_DAMAGE_JIA_PER:
                {
                    attrVal.Race2DamageJiaPer.Add(value);
                    break;
                }
                case AttrType.RACE3_DAMAGE_JIA_PER:
                {
                    attrVal.Race3DamageJiaPer.Add(value);
                    break;
                }
                case AttrType.RACE4_DAMAGE_JIA_PER:
                {
                    attrVal.Race4DamageJiaPer.Add(value);
                    break;
                }
                case AttrType.RACE5_DAMAGE_JIA_PER:
                {
                    attrVal.Race5DamageJiaPer.Add(value);
                    break;
                }
                case AttrType.RACE6_DAMAGE_JIA_PER:
                {
                    attrVal.Race6DamageJiaPer.Add(value);
                    break;
                }
                // The pet cases are grouped by attribute first and then by the pet codes Cl, Hy,
                // Hh, Xj, Yf, Tq, matching list positions 96 to 137.
                case AttrType.PET_CL_HP_PER:
                {
                    attrVal.PetClHpPer.Add(value);
                    break;
                }
                case AttrType.PET_HY_HP_PER:
                {
                    attrVal.PetHyHpPer.Add(value);
                    break;
                }
                case AttrType.PET_HH_HP_PER:
                {
                    attrVal.PetHhHpPer.Add(value);
                    break;
                }
                case AttrType.PET_XJ_HP_PER:
                {
                    attrVal.PetXjHpPer.Add(value);
                    break;
                }
                case AttrType.PET_YF_HP_PER:
                {
                    attrVal.PetYfHpPer.Add(value);
                    break;
                }
                case AttrType.PET_TQ_HP_PER:
                {
                    attrVal.PetTqHpPer.Add(value);
                    break;
                }
                case AttrType.PET_CL_ATTACK_PER:
                {
                    attrVal.PetClAttackPer.Add(value);
                    break;
                }
                case AttrType.PET_HY_ATTACK_PER:
                {
                    attrVal.PetHyAttackPer.Add(value);
                    break;
                }
                case AttrType.PET_HH_ATTACK_PER:
                {
                    attrVal.PetHhAttackPer.Add(value);
                    break;
                }
                case AttrType.PET_XJ_ATTACK_PER:
                {
                    attrVal.PetXjAttackPer.Add(value);
                    break;
                }
                case AttrType.PET_YF_ATTACK_PER:
                {
                    attrVal.PetYfAttackPer.Add(value);
                    break;
                }
                case AttrType.PET_TQ_ATTACK_PER:
                {
                    attrVal.PetTqAttackPer.Add(value);
                    break;
                }
                // The DefencePer pet cases use the DEFENCE spelling both in the AttrType name and
                // in the field.
                case AttrType.PET_CL_DEFENCE_PER:
                {
                    attrVal.PetClDefencePer.Add(value);
                    break;
                }
                case AttrType.PET_HY_DEFENCE_PER:
                {
                    attrVal.PetHyDefencePer.Add(value);
                    break;
                }
                case AttrType.PET_HH_DEFENCE_PER:
                {
                    attrVal.PetHhDefencePer.Add(value);
                    break;
                }
                case AttrType.PET_XJ_DEFENCE_PER:
                {
                    attrVal.PetXjDefencePer.Add(value);
                    break;
                }
                case AttrType.PET_YF_DEFENCE_PER:
                {
                    attrVal.PetYfDefencePer.Add(value);
                    break;
                }
                case AttrType.PET_TQ_DEFENCE_PER:
                {
                    attrVal.PetTqDefencePer.Add(value);
                    break;
                }
                case AttrType.PET_CL_CRIT_PER:
                {
                    attrVal.PetClCritPer.Add(value);
                    break;
                }
                case AttrType.PET_HY_CRIT_PER:
                {
                    attrVal.PetHyCritPer.Add(value);
                    break;
                }
                case AttrType.PET_HH_CRIT_PER:
                {
                    attrVal.PetHhCritPer.Add(value);
                    break;
                }
                case AttrType.PET_XJ_CRIT_PER:
                {
                    attrVal.PetXjCritPer.Add(value);
                    break;
                }
                case AttrType.PET_YF_CRIT_PER:
                {
                    attrVal.PetYfCritPer.Add(value);
                    break;
                }
                case AttrType.PET_TQ_CRIT_PER:
                {
                    attrVal.PetTqCritPer.Add(value);
                    break;
                }
                case AttrType.PET_CL_BOSS_HURT_PER:
                {
                    attrVal.PetClBossHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_HY_BOSS_HURT_PER:
                {
                    attrVal.PetHyBossHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_HH_BOSS_HURT_PER:
                {
                    attrVal.PetHhBossHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_XJ_BOSS_HURT_PER:
                {
                    attrVal.PetXjBossHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_YF_BOSS_HURT_PER:
                {
                    attrVal.PetYfBossHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_TQ_BOSS_HURT_PER:
                {
                    attrVal.PetTqBossHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_CL_GOD_SPELL_HURT_PER:
                {
                    attrVal.PetClGodSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_HY_GOD_SPELL_HURT_PER:
                {
                    attrVal.PetHyGodSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_HH_GOD_SPELL_HURT_PER:
                {
                    attrVal.PetHhGodSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_XJ_GOD_SPELL_HURT_PER:
                {
                    attrVal.PetXjGodSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_YF_GOD_SPELL_HURT_PER:
                {
                    attrVal.PetYfGodSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_TQ_GOD_SPELL_HURT_PER:
                {
                    attrVal.PetTqGodSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_CL_ACTOR_BIG_SPELL_HURT_PER:
                {
                    attrVal.PetClActorBigSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_HY_ACTOR_BIG_SPELL_HURT_PER:
                {
                    attrVal.PetHyActorBigSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_HH_ACTOR_BIG_SPELL_HURT_PER:
                {
                    attrVal.PetHhActorBigSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_XJ_ACTOR_BIG_SPELL_HURT_PER:
                {
                    attrVal.PetXjActorBigSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_YF_ACTOR_BIG_SPELL_HURT_PER:
                {
                    attrVal.PetYfActorBigSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.PET_TQ_ACTOR_BIG_SPELL_HURT_PER:
                {
                    attrVal.PetTqActorBigSpellHurtPer.Add(value);
                    break;
                }
                // LEVEL_ATTACK_PER through the equipment cases are single fields with no grouping.
                case AttrType.LEVEL_ATTACK_PER:
                {
                    attrVal.LevelAttackPer.Add(value);
                    break;
                }
                case AttrType.ACTOR_GOLD_PET_SPELL_HURT_PER:
                {
                    attrVal.ActorGoldPetSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.ACTOR_WOLD_PET_SPELL_HURT_PER:
                {
                    attrVal.ActorWoldPetSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.ACTOR_SOIL_PET_SPELL_HURT_PER:
                {
                    attrVal.ActorSoilPetSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.ACTOR_WATER_PET_SPELL_HURT_PER:
                {
                    attrVal.ActorWaterPetSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.ACTOR_FIRE_PET_SPELL_HURT_PER:
                {
                    attrVal.ActorFirePetSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.EQUIP_PET_SPELL_HURT_PER:
                {
                    attrVal.EquipPetSpellHurtPer.Add(value);
                    break;
                }
                case AttrType.EQUIP_QUALITY_ATTACK_PER:
                {
                    attrVal.EquipQualityAttackPer.Add(value);
                    break;
                }
                case AttrType.EQUIP_RANGE_SHORT_ATTACK_PER:
                {
                    attrVal.EquipRangeShortAttackPer.Add(value);
                    break;
                }
                case AttrType.EQUIP_RANGE_MID_ATTACK_PER:
                {
                    attrVal.EquipRangeMidAttackPer.Add(value);
                    break;
                }
                case AttrType.EQUIP_RANGE_FAR_ATTACK_PER:
                {
                    attrVal.EquipRangeFarAttackPer.Add(value);
                    break;
                }
                // The shield tiers follow the crit tiers: Basic, High and Highest, each with a
                // Hurt partner.
                case AttrType.SHIELD_BASIC:
                {
                    attrVal.ShieldBasic.Add(value);
                    break;
                }
                case AttrType.SHIELD_BASIC_HURT:
                {
                    attrVal.ShieldBasicHurt.Add(value);
                    break;
                }
                case AttrType.SHIELD_HIGH:
                {
                    attrVal.ShieldHigh.Add(value);
                    break;
                }
                case AttrType.SHIELD_HIGH_HURT:
                {
                    attrVal.ShieldHighHurt.Add(value);
                    break;
                }
                case AttrType.SHIELD_HIGHEST:
                {
                    attrVal.ShieldHighest.Add(value);
                    break;
                }
                case AttrType.SHIELD_HIGHEST_HURT:
                {
                    attrVal.ShieldHighestHurt.Add(value);
                    break;
                }
                default:
                    // A type code with no case lands here, and the attribute set is left
                    // unchanged. The method throws nothing and returns nothing, so only the log
                    // records the miss. The message says that setting the attribute value failed
                    // because the attribute type did not match.
                    AOT.LogUtil.LogError("设置属性数值失败：匹配属性类型错误");
                    break;
            }
        }

        /// <summary>
        /// Looks up the BigInt stored for an AttrType and returns that same object, not a copy.
        /// Calling Add or any other mutating member on the result therefore changes this attribute
        /// set directly. After the list overload runs, a reference fetched earlier no longer
        /// matches the field, because that overload assigns new objects. A code with no case logs
        /// an error and returns null.
        /// </summary>
        public BigInt GetAttrValue(AttrType type)
        {
            // Every case returns immediately, so there is no fall-through and no break. The case
            // order only mirrors the setter and the list positions.
            switch (type)
            {
                // For example, GetAttrValue(AttrType.MOVE_SPEED) returns attrVal.MoveSpeed, the
                // same object the per-type setter calls Add on for MOVE_SPEED.
                case AttrType.MOVE_SPEED:
                    return attrVal.MoveSpeed;
                case AttrType.MOVE_SPEED_PER_ALL:
                    return attrVal.MoveSpeedPerAll;
                case AttrType.MAX_HP:
                    return attrVal.MaxHp;
                case AttrType.MAX_HP_PER_ALL:
                    return attrVal.MaxHpPerAll;
                case AttrType.ATTACK:
                    return attrVal.Attack;
                case AttrType.ATTACK_PER_ALL:
                    return attrVal.AttackPerAll;
                case AttrType.DEFENSE:
                    return attrVal.Defense;
                case AttrType.DEFENSE_PER_ALL:
                    return attrVal.DefensePerAll;
                case AttrType.SHORT_HP_PER:
                    return attrVal.ShortHpPer;
                case AttrType.SHORT_ATTACK_PER:
                    return attrVal.ShortAttackPer;
                case AttrType.SHORT_DEFENSE_PER:
                    return attrVal.ShortDefensePer;
                case AttrType.MID_HP_PER:
                    return attrVal.MidHpPer;
                case AttrType.MID_ATTACK_PER:
                    return attrVal.MidAttackPer;
                case AttrType.MID_DEFENSE_PER:
                    return attrVal.MidDefensePer;
                case AttrType.FAR_HP_PER:
                    return attrVal.FarHpPer;
                case AttrType.FAR_ATTACK_PER:
                    return attrVal.FarAttackPer;
                case AttrType.FAR_DEFENSE_PER:
                    return attrVal.FarDefensePer;
                case AttrType.GOLD_HP_PER:
                    return attrVal.GoldHpPer;
                case AttrType.GOLD_ATTACK_PER:
                    return attrVal.GoldAttackPer;
                case AttrType.GOLD_DEFENSE_PER:
                    return attrVal.GoldDefensePer;
                case AttrType.WOOD_HP_PER:
                    return attrVal.WoodHpPer;
                case AttrType.WOOD_ATTACK_PER:
                    return attrVal.WoodAttackPer;
                case AttrType.WOOD_DEFENSE_PER:
                    return attrVal.WoodDefensePer;
                case AttrType.SOIL_HP_PER:
                    return attrVal.SoilHpPer;
                case AttrType.SOIL_ATTACK_PER:
                    return attrVal.SoilAttackPer;
                case AttrType.SOIL_DEFENSE_PER:
                    return attrVal.SoilDefensePer;
                case AttrType.WATER_HP_PER:
                    return attrVal.WaterHpPer;
                case AttrType.WATER_ATTACK_PER:
                    return attrVal.WaterAttackPer;
                case AttrType.WATER_DEFENSE_PER:
                    return attrVal.WaterDefensePer;
                case AttrType.FIRE_HP_PER:
                    return attrVal.FireHpPer;
                case AttrType.FIRE_ATTACK_PER:
                    return attrVal.FireAttackPer;
                case AttrType.FIRE_DEFENSE_PER:
                    return attrVal.FireDefensePer;
                // For the race triples, the returned object is whichever BigInt was last assigned
                // to the field, either by the list overload or by whatever set the field before.
                case AttrType.RACE1_HP_PER:
                    return attrVal.Race1HpPer;
                case AttrType.RACE1_ATTACK_PER:
                    return attrVal.Race1AttackPer;
                case AttrType.RACE1_DEFENSE_PER:
                    return attrVal.Race1DefensePer;
                case AttrType.RACE2_HP_PER:
                    return attrVal.Race2HpPer;
                case AttrType.RACE2_ATTACK_PER:
                    return attrVal.Race2AttackPer;
                case AttrType.RACE2_DEFENSE_PER:
                    return attrVal.Race2DefensePer;
                case AttrType.RACE3_HP_PER:
                    return attrVal.Race3HpPer;
                case AttrType.RACE3_ATTACK_PER:
                    return attrVal.Race3AttackPer;
                case AttrType.RACE3_DEFENSE_PER:
                    return attrVal.Race3DefensePer;
                case AttrType.RACE4_HP_PER:
                    return attrVal.Race4HpPer;
                case AttrType.RACE4_ATTACK_PER:
                    return attrVal.Race4AttackPer;
                case AttrType.RACE4_DEFENSE_PER:
                    return attrVal.Race4DefensePer;
                case AttrType.RACE5_HP_PER:
                    return attrVal.Race5HpPer;
                case AttrType.RACE5_ATTACK_PER:
                    return attrVal.Race5AttackPer;
                case AttrType.RACE5_DEFENSE_PER:
                    return attrVal.Race5DefensePer;
                case AttrType.RACE6_HP_PER:
                    return attrVal.Race6HpPer;
                case AttrType.RACE6_ATTACK_PER:
                    return attrVal.Race6AttackPer;
                case AttrType.RACE6_DEFENSE_PER:
                    return attrVal.Race6DefensePer;
                case AttrType.PET_SAME_HP_PER:
                    return attrVal.PetSameHpPer;
                case AttrType.PET_SAME_ATTACK_PER:
                    return attrVal.PetSameAttackPer;
                case AttrType.PET_SAME_DEFENSE_PER:
                    return attrVal.PetSameDefensePer;
                case AttrType.LIAN_JI:
                    return attrVal.LianJi;
                case AttrType.MISS_RATE:
                    return attrVal.MissRate;
                case AttrType.HUI_XIN:
                    return attrVal.HuiXin;
                case AttrType.HUI_XIN_HURT:
                    return attrVal.HuiXinHurt;
                case AttrType.SPELL_HURT:
                    return attrVal.SpellHurt;
                case AttrType.SPELL_COMMON_HURT:
                    return attrVal.SpellCommonHurt;
                case AttrType.DEBUFF_HURT:
                    return attrVal.DebuffHurt;
                case AttrType.CALLER_HURT:
                    return attrVal.CallerHurt;
                case AttrType.STATE_HIT:
                    return attrVal.StateHit;
                // STATE_ANTI reads StateAnit, the same field the setter writes for this code.
                case AttrType.STATE_ANTI:
                    return attrVal.StateAnit;
                case AttrType.ATTACK_SPEED:
                    return attrVal.AttackSpeed;
                case AttrType.DAMAGE_JIA_PER:
                    return attrVal.DamageJiaPer;
                case AttrType.DAMAGE_JIAN_PER:
                    return attrVal.DamageJianPer;
                // The crit getters return the same six fields that GetAttrTxt formats with
                // ToPercent.
                case AttrType.CRIT_BASIC:
                    return attrVal.CritBasic;
                case AttrType.CRIT_BASIC_HURT:
                    return attrVal.CritBasicHurt;
                case AttrType.CRIT_HIGH:
                    return attrVal.CritHigh;
                case AttrType.CRIT_HIGH_HURT:
                    return attrVal.CritHighHurt;
                case AttrType.CRIT_HIGHEST:
                    return attrVal.CritHighest;
                case AttrType.CRIT_HIGHEST_HURT:
                    return attrVal.CritHighestHurt;
                case AttrType.GOD_SPELL_HURT_PER:
                    return attrVal.GodSpellHurtPer;
                case AttrType.ACTOR_BIG_SPELL_HURT_PER:
                    return attrVal.ActorBigSpellHurtPer;
                case AttrType.ACTOR_SPELL_HURT_PER:
                    return attrVal.ActorSpellHurtPer;
                case AttrType.BOSS_HURT_PER:
                    return attrVal.BossHurtPer;
                case AttrType.MONSTER_HURT_PER:
                    return attrVal.MonsterHurtPer;
                case AttrType.PET_SPELL_HURT_PER:
                    return attrVal.PetSpellHurtPer;
                case AttrType.RACE1_BOSS_HURT_PER:
                    return attrVal.Race1BossHurtPer;
                case AttrType.RACE2_BOSS_HURT_PER:
                    return attrVal.Race2BossHurtPer;
                case AttrType.RACE3_BOSS_HURT_PER:
                    return attrVal.Race3BossHurtPer;
                case AttrType.RACE4_BOSS_HURT_PER:
                    return attrVal.Race4BossHurtPer;
                case AttrType.RACE5_BOSS_HURT_PER:
                    return attrVal.Race5BossHurtPer;
                case AttrType.RACE6_BOSS_HURT_PER:
                    return attrVal.Race6BossHurtPer;
                case AttrType.RACE1_MONSTER_HURT_PER:
                    return attrVal.Race1MonsterHurtPer;
                case AttrType.RACE2_MONSTER_HURT_PER:
                    return attrVal.Race2MonsterHurtPer;
                case AttrType.RACE3_MONSTER_HURT_PER:
                    return attrVal.Race3MonsterHurtPer;
                case AttrType.RACE4_MONSTER_HURT_PER:
                    return attrVal.Race4MonsterHurtPer;
                case AttrType.RACE5_MONSTER_HURT_PER:
                    return attrVal.Race5MonsterHurtPer;
                case AttrType.RACE6_MONSTER_HURT_PER:
                    return attrVal.Race6MonsterHurtPer;
                case AttrType.RACE1_DAMAGE_JIA_PER:
                    return attrVal.Race1DamageJiaPer;
                case AttrType.RACE2_DAMAGE_JIA_PER:
                    return attrVal.Race2DamageJiaPer;
                case AttrType.RACE3_DAMAGE_JIA_PER:
                    return attrVal.Race3DamageJiaPer;
                case AttrType.RACE4_DAMAGE_JIA_PER:
                    return attrVal.Race4DamageJiaPer;
                case AttrType.RACE5_DAMAGE_JIA_PER:
                    return attrVal.Race5DamageJiaPer;
                case AttrType.RACE6_DAMAGE_JIA_PER:
                    return attrVal.Race6DamageJiaPer;
                // Inside each attribute group, the pet getters keep the Cl, Hy, Hh, Xj, Yf, Tq
                // order used by the setter and by the list positions.
                case AttrType.PET_CL_HP_PER:
                    return attrVal.PetClHpPer;
                case AttrType.PET_HY_HP_PER:
                    return attrVal.PetHyHpPer;
                case AttrType.PET_HH_HP_PER:
                    return attrVal.PetHhHpPer;
                case AttrType.PET_XJ_HP_PER:
                    return attrVal.PetXjHpPer;
                case AttrType.PET_YF_HP_PER:
                    return attrVal.PetYfHpPer;
                case AttrType.PET_TQ_HP_PER:
                    return attrVal.PetTqHpPer;
                case AttrType.PET_CL_ATTACK_PER:
                    return attrVal.PetClAttackPer;
                case AttrType.PET_HY_ATTACK_PER:
                    return attrVal.PetHyAttackPer;
                case AttrType.PET_HH_ATTACK_PER:
                    return attrVal.PetHhAttackPer;
                case AttrType.PET_XJ_ATTACK_PER:
                    return attrVal.PetXjAttackPer;
                case AttrType.PET_YF_ATTACK_PER:
                    return attrVal.PetYfAttackPer;
                case AttrType.PET_TQ_ATTACK_PER:
                    return attrVal.PetTqAttackPer;
                case AttrType.PET_CL_DEFENCE_PER:
                    return attrVal.PetClDefencePer;
                case AttrType.PET_HY_DEFENCE_PER:
                    return attrVal.PetHyDefencePer;
                case AttrType.PET_HH_DEFENCE_PER:
                    return attrVal.PetHhDefencePer;
                case AttrType.PET_XJ_DEFENCE_PER:
                    return attrVal.PetXjDefencePer;
                case AttrType.PET_YF_DEFENCE_PER:
                    return attrVal.PetYfDefencePer;
                case AttrType.PET_TQ_DEFENCE_PER:
                    return attrVal.PetTqDefencePer;
                case AttrType.PET_CL_CRIT_PER:
                    return attrVal.PetClCritPer;
                case AttrType.PET_HY_CRIT_PER:
                    return attrVal.PetHyCritPer;
                case AttrType.PET_HH_CRIT_PER:
                    return attrVal.PetHhCritPer;
                case AttrType.PET_XJ_CRIT_PER:
                    return attrVal.PetXjCritPer;
                case AttrType.PET_YF_CRIT_PER:
                    return attrVal.PetYfCritPer;
                case AttrType.PET_TQ_CRIT_PER:
                    return attrVal.PetTqCritPer;
                case AttrType.PET_CL_BOSS_HURT_PER:
                    return attrVal.PetClBossHurtPer;
                case AttrType.PET_HY_BOSS_HURT_PER:
                    return attrVal.PetHyBossHurtPer;
                case AttrType.PET_HH_BOSS_HURT_PER:
                    return attrVal.PetHhBossHurtPer;
                case AttrType.PET_XJ_BOSS_HURT_PER:
                    return attrVal.PetXjBossHurtPer;
                case AttrType.PET_YF_BOSS_HURT_PER:
                    return attrVal.PetYfBossHurtPer;
                case AttrType.PET_TQ_BOSS_HURT_PER:
                    return attrVal.PetTqBossHurtPer;
                case AttrType.PET_CL_GOD_SPELL_HURT_PER:
                    return attrVal.PetClGodSpellHurtPer;
                case AttrType.PET_HY_GOD_SPELL_HURT_PER:
                    return attrVal.PetHyGodSpellHurtPer;
                case AttrType.PET_HH_GOD_SPELL_HURT_PER:
                    return attrVal.PetHhGodSpellHurtPer;
                case AttrType.PET_XJ_GOD_SPELL_HURT_PER:
                    return attrVal.PetXjGodSpellHurtPer;
                case AttrType.PET_YF_GOD_SPELL_HURT_PER:
                    return attrVal.PetYfGodSpellHurtPer;
                case AttrType.PET_TQ_GOD_SPELL_HURT_PER:
                    return attrVal.PetTqGodSpellHurtPer;
                case AttrType.PET_CL_ACTOR_BIG_SPELL_HURT_PER:
                    return attrVal.PetClActorBigSpellHurtPer;
                case AttrType.PET_HY_ACTOR_BIG_SPELL_HURT_PER:
                    return attrVal.PetHyActorBigSpellHurtPer;
                case AttrType.PET_HH_ACTOR_BIG_SPELL_HURT_PER:
                    return attrVal.PetHhActorBigSpellHurtPer;
                case AttrType.PET_XJ_ACTOR_BIG_SPELL_HURT_PER:
                    return attrVal.PetXjActorBigSpellHurtPer;
                case AttrType.PET_YF_ACTOR_BIG_SPELL_HURT_PER:
                    return attrVal.PetYfActorBigSpellHurtPer;
                case AttrType.PET_TQ_ACTOR_BIG_SPELL_HURT_PER:
                    return attrVal.PetTqActorBigSpellHurtPer;
                case AttrType.LEVEL_ATTACK_PER:
                    return attrVal.LevelAttackPer;
                case AttrType.ACTOR_GOLD_PET_SPELL_HURT_PER:
                    return attrVal.ActorGoldPetSpellHurtPer;
                case AttrType.ACTOR_WOLD_PET_SPELL_HURT_PER:
                    return attrVal.ActorWoldPetSpellHurtPer;
                case AttrType.ACTOR_SOIL_PET_SPELL_HURT_PER:
                    return attrVal.ActorSoilPetSpellHurtPer;
                case AttrType.ACTOR_WATER_PET_SPELL_HURT_PER:
                    return attrVal.ActorWaterPetSpellHurtPer;
                case AttrType.ACTOR_FIRE_PET_SPELL_HURT_PER:
                    return attrVal.ActorFirePetSpellHurtPer;
                case AttrType.EQUIP_PET_SPELL_HURT_PER:
                    return attrVal.EquipPetSpellHurtPer;
                case AttrType.EQUIP_QUALITY_ATTACK_PER:
                    return attrVal.EquipQualityAttackPer;
                case AttrType.EQUIP_RANGE_SHORT_ATTACK_PER:
                    return attrVal.EquipRangeShortAttackPer;
                case AttrType.EQUIP_RANGE_MID_ATTACK_PER:
                    return attrVal.EquipRangeMidAttackPer;
                case AttrType.EQUIP_RANGE_FAR_ATTACK_PER:
                    return attrVal.EquipRangeFarAttackPer;
                // The shield getters close the switch. Any code after the last case drops to
                // default.
                case AttrType.SHIELD_BASIC:
                    return attrVal.ShieldBasic;
                case AttrType.SHIELD_BASIC_HURT:
                    return attrVal.ShieldBasicHurt;
                case AttrType.SHIELD_HIGH:
                    return attrVal.ShieldHigh;
                case AttrType.SHIELD_HIGH_HURT:
                    return attrVal.ShieldHighHurt;
                case AttrType.SHIELD_HIGHEST:
                    return attrVal.ShieldHighest;
                case AttrType.SHIELD_HIGHEST_HURT:
                    return attrVal.ShieldHighestHurt;
                default:
                    // The log text is the same as the setter's, so a log line on its own does not
                    // show whether a read or a write missed.
                    AOT.LogUtil.LogError("设置属性数值失败：匹配属性类型错误");
                    // Returning null means callers such as GetAttrValueStr pass null onward for
                    // codes with no case, so they must handle it.
                    return null;
            }
        }
        
        /// <summary>
        /// An overload for callers that hold raw integer codes. The cast does not validate, so a
        /// code outside AttrType reaches the default branch above and returns null.
        /// </summary>
        public BigInt GetAttrValue(int type)
        {
            return GetAttrValue((AttrType)type);
        }

        /// <summary>
        /// Formats one attribute by fetching its stored BigInt and passing the type, the value and
        /// isBigint to AttrUtils.GetAttrValueStr, which produces the text. isBigint is false when
        /// omitted. For a code with no case, the value passed on is null.
        /// </summary>
        public string GetAttrValueStr(int type, bool isBigint = false)
        {
            return AttrUtils.GetAttrValueStr(type, GetAttrValue(type), isBigint);
        }

        /// <summary>
        /// Builds display text for one AttrConsts.AttrEnum index, a separate numbering from
        /// AttrType that is never cast to it here. Attack, MaxHp and Defense use ToString(2, true),
        /// and the crit entries use ToPercent(2). Crit and CritLevel both read CritBasic, so they
        /// produce the same text. Any other index returns an empty string rather than null.
        /// </summary>
        public string GetAttrTxt(int index)
        {
            // In this switch expression the first matching arm wins and the discard arm catches
            // everything else. A new index therefore needs its own arm above the discard.
            return index switch
            {
                //攻击
                (int)AttrConsts.AttrEnum.Attack => attrVal.Attack.ToString(2, true),
                //生命
                (int)AttrConsts.AttrEnum.MaxHp => attrVal.MaxHp.ToString(2, true),
                //防御
                (int)AttrConsts.AttrEnum.Defense => attrVal.Defense.ToString(2, true),
                //暴击率
                (int)AttrConsts.AttrEnum.Crit => attrVal.CritBasic.ToPercent(2),
                //暴击等级
                (int)AttrConsts.AttrEnum.CritLevel => attrVal.CritBasic.ToPercent(2),
                (int)AttrConsts.AttrEnum.CritHurt => attrVal.CritBasicHurt.ToPercent(2),
                (int)AttrConsts.AttrEnum.TopCrit => attrVal.CritHigh.ToPercent(2),
                (int)AttrConsts.AttrEnum.TopCritHurt => attrVal.CritHighHurt.ToPercent(2),
                (int)AttrConsts.AttrEnum.MaxCrit => attrVal.CritHighest.ToPercent(2),
                (int)AttrConsts.AttrEnum.MaxCritHurt => attrVal.CritHighestHurt.ToPercent(2),
                _ => ""
            };
        }
    }
}
