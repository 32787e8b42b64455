/*
 * Holds a flat set of combat attribute values, and every member is a public read-write BigInt
 * auto-property with no logic, initializer or validation. Properties come in parallel groups: a
 * base stat with a PerAll companion, Hp/Attack/Defense triples keyed by range band, element, race
 * and PetSame, six-way race boss, monster and damage sets, and blocks keyed by the pet prefixes
 * Cl, Hy, Hh, Xj, Yf and Tq. Callers fill and read the properties directly; nothing here combines
 * values or needs any call order.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// With no initializers, each property holds default(BigInt) until a caller assigns it, and a
    /// setter stores whatever value it is given without checking range or sign.
    /// </summary>
    public class AttrProperty
    {
        //属性[0-100]
        public BigInt MoveSpeed { get; set; }
        /// <summary>
        /// Each base stat is paired with a PerAll companion; the two are separate fields, and this
        /// class never applies one to the other.
        /// </summary>
        public BigInt MoveSpeedPerAll { get; set; }
        public BigInt MaxHp { get; set; }
        public BigInt MaxHpPerAll { get; set; }
        public BigInt Attack { get; set; }
        public BigInt AttackPerAll { get; set; }
        public BigInt Defense { get; set; }
        public BigInt DefensePerAll { get; set; }
        //---------------------------
        //相对位置属性
        public BigInt ShortHpPer { get; set; }
        public BigInt ShortAttackPer { get; set; }
        public BigInt ShortDefensePer { get; set; }
        public BigInt MidHpPer { get; set; }
        public BigInt MidAttackPer { get; set; }
        public BigInt MidDefensePer { get; set; }
        public BigInt FarHpPer { get; set; }
        public BigInt FarAttackPer { get; set; }
        public BigInt FarDefensePer { get; set; }
        //特殊属性
        public BigInt GoldHpPer { get; set; }
        public BigInt GoldAttackPer { get; set; }
        public BigInt GoldDefensePer { get; set; }
        public BigInt WoodHpPer { get; set; }
        public BigInt WoodAttackPer { get; set; }
        public BigInt WoodDefensePer { get; set; }
        public BigInt SoilHpPer { get; set; }
        public BigInt SoilAttackPer { get; set; }
        public BigInt SoilDefensePer { get; set; }
        public BigInt WaterHpPer { get; set; }
        public BigInt WaterAttackPer { get; set; }
        public BigInt WaterDefensePer { get; set; }
        public BigInt FireHpPer { get;set; }
        public BigInt FireAttackPer { get; set; }
        public BigInt FireDefensePer { get; set; }
        /// <summary>
        /// Races are numbered 1 to 6 in the property names rather than indexed, so code that picks
        /// a race's value has to map the number to the matching property itself; the same numbering
        /// returns in the race boss, monster and damage blocks further down.
        /// </summary>
        public BigInt Race1HpPer { get;set; }
        public BigInt Race1AttackPer { get; set; }
        public BigInt Race1DefensePer { get; set; }
        public BigInt Race2HpPer { get;set; }
        public BigInt Race2AttackPer { get; set; }
        public BigInt Race2DefensePer { get; set; }
        public BigInt Race3HpPer { get;set; }
        public BigInt Race3AttackPer { get; set; }
        public BigInt Race3DefensePer { get; set; }
        public BigInt Race4HpPer { get;set; }
        public BigInt Race4AttackPer { get; set; }
        public BigInt Race4DefensePer { get; set; }
        public BigInt Race5HpPer { get;set; }
        public BigInt Race5AttackPer { get; set; }
        public BigInt Race5DefensePer { get; set; }
        public BigInt Race6HpPer { get;set; }
        public BigInt Race6AttackPer { get; set; }
        public BigInt Race6DefensePer { get; set; }
        
        /// <summary>
        /// PetSame adds one more Hp/Attack/Defense triple outside the element and race sets.
        /// </summary>
        public BigInt PetSameHpPer { get;set; }
        public BigInt PetSameAttackPer { get; set; }
        public BigInt PetSameDefensePer { get; set; }
        //连击
        public BigInt LianJi { get; set; }
        //miss
        public BigInt MissRate { get; set; }
        //暴击
        public BigInt HuiXin { get; set; }
        /// <summary>
        /// HuiXinHurt pairs with HuiXin in the same value-plus-Hurt shape that the Crit and Shield
        /// tiers below follow.
        /// </summary>
        public BigInt HuiXinHurt { get; set; }
        //--------------
        //技能间增伤
        public BigInt SpellHurt { get; set; }
        //一般技能增伤
        public BigInt SpellCommonHurt { get; set; }
        //负面技能增伤
        public BigInt DebuffHurt { get; set; }
        //召唤物技能增伤
        public BigInt CallerHurt { get; set; }
        //--------------
        //技能符阵命中
        public BigInt StateHit { get; set; }
        //技能符阵抗性
        public BigInt StateAnit { get; set; }
        //->攻速
        public BigInt AttackSpeed { get; set; }
        //--------------
        //伤害增加比例
        public BigInt DamageJiaPer { get; set; }
        //伤害减少比例
        public BigInt DamageJianPer { get; set; }
        //--------------
        //普通暴击值
        public BigInt CritBasic { get; set; }
        //普通暴击增伤伤害
        public BigInt CritBasicHurt { get; set; }
        //高级暴击值
        public BigInt CritHigh { get; set; }
        //高级暴击增伤伤害
        public BigInt CritHighHurt { get; set; }
        //传奇暴击值
        public BigInt CritHighest { get; set; }
        //传奇暴击增伤伤害
        public BigInt CritHighestHurt { get; set; }
        //--------------
        //对来自神器的技能的伤害增加比例
        public BigInt GodSpellHurtPer { get; set; }
        //对来自大招的技能的伤害增加比例
        public BigInt ActorBigSpellHurtPer { get; set; }
        //对来自主角的技能的伤害增加比例 
        public BigInt ActorSpellHurtPer { get; set; }
        //对boss伤害增加比例
        public BigInt BossHurtPer { get; set; }
        //对小怪物伤害增加比例
        public BigInt MonsterHurtPer { get; set; }
        //对来自宠物的技能的伤害增加比例
        public BigInt PetSpellHurtPer { get; set; }
        //对对应种族Boss的伤害比例
        public BigInt Race1BossHurtPer { get; set; }
        public BigInt Race2BossHurtPer { get; set; }
        public BigInt Race3BossHurtPer { get; set; }
        public BigInt Race4BossHurtPer { get; set; }
        public BigInt Race5BossHurtPer { get; set; }
        public BigInt Race6BossHurtPer { get; set; }
        //对对应种族怪物的伤害比例
        public BigInt Race1MonsterHurtPer { get; set; }
        public BigInt Race2MonsterHurtPer { get; set; }
        public BigInt Race3MonsterHurtPer { get; set; }
        public BigInt Race4MonsterHurtPer { get; set; }
        public BigInt Race5MonsterHurtPer { get; set; }
        public BigInt Race6MonsterHurtPer { get; set; }
        //增加对应种族战斗内的伤害比例
        public BigInt Race1DamageJiaPer { get; set; }
        public BigInt Race2DamageJiaPer { get; set; }
        public BigInt Race3DamageJiaPer { get; set; }
        public BigInt Race4DamageJiaPer { get; set; }
        public BigInt Race5DamageJiaPer { get; set; }
        public BigInt Race6DamageJiaPer { get; set; }
        
        /// <summary>
        /// The pet-prefix blocks from here through PetTqActorBigSpellHurtPer list Cl, Hy, Hh, Xj,
        /// Yf and Tq in the same order each time; these blocks spell Defence, while the earlier
        /// triples spell Defense.
        /// </summary>
        public BigInt PetClHpPer { get;set; }
        public BigInt PetHyHpPer { get;set; }
        public BigInt PetHhHpPer { get;set; }
        public BigInt PetXjHpPer { get;set; }
        public BigInt PetYfHpPer { get;set; }
        public BigInt PetTqHpPer { get;set; }
        public BigInt PetClAttackPer { get; set; }
        public BigInt PetHyAttackPer { get; set; }
        public BigInt PetHhAttackPer { get; set; }
        public BigInt PetXjAttackPer { get; set; }
        public BigInt PetYfAttackPer { get; set; }
        public BigInt PetTqAttackPer { get; set; }
        public BigInt PetClDefencePer { get; set; }
        public BigInt PetHyDefencePer { get; set; }
        public BigInt PetHhDefencePer { get; set; }
        public BigInt PetXjDefencePer { get; set; }
        public BigInt PetYfDefencePer { get; set; }
        public BigInt PetTqDefencePer { get; set; }
        /// <summary>
        /// Crit, BossHurt, GodSpellHurt and ActorBigSpellHurt extend the six-prefix layout past Hp,
        /// Attack and Defence, giving seven blocks of six that a new prefix would need an entry in
        /// to keep the layout.
        /// </summary>
        public BigInt PetClCritPer { get; set; }
        public BigInt PetHyCritPer { get; set; }
        public BigInt PetHhCritPer { get; set; }
        public BigInt PetXjCritPer { get; set; }
        public BigInt PetYfCritPer { get; set; }
        public BigInt PetTqCritPer { get; set; }
        public BigInt PetClBossHurtPer { get; set; }
        public BigInt PetHyBossHurtPer { get; set; }
        public BigInt PetHhBossHurtPer { get; set; }
        public BigInt PetXjBossHurtPer { get; set; }
        public BigInt PetYfBossHurtPer { get; set; }
        public BigInt PetTqBossHurtPer { get; set; }
        public BigInt PetClGodSpellHurtPer { get; set; }
        public BigInt PetHyGodSpellHurtPer { get; set; }
        public BigInt PetHhGodSpellHurtPer { get; set; }
        public BigInt PetXjGodSpellHurtPer { get; set; }
        public BigInt PetYfGodSpellHurtPer { get; set; }
        public BigInt PetTqGodSpellHurtPer { get; set; }
        public BigInt PetClActorBigSpellHurtPer { get; set; }
        public BigInt PetHyActorBigSpellHurtPer { get; set; }
        public BigInt PetHhActorBigSpellHurtPer { get; set; }
        public BigInt PetXjActorBigSpellHurtPer { get; set; }
        public BigInt PetYfActorBigSpellHurtPer { get; set; }
        public BigInt PetTqActorBigSpellHurtPer { get; set; }
        //等级提升的攻击力比例
        public BigInt LevelAttackPer { get;set; }
        //主角的庚金的技能增伤比例
        public BigInt ActorGoldPetSpellHurtPer { get; set; }
        //主角的辛木的技能增伤比例
        public BigInt ActorWoldPetSpellHurtPer { get; set; }
        //主角的壬土的技能增伤比例
        public BigInt ActorSoilPetSpellHurtPer { get; set; }
        //主角的癸水的技能增伤比例
        public BigInt ActorWaterPetSpellHurtPer { get; set; }
        //主角的火系的技能增伤比例
        public BigInt ActorFirePetSpellHurtPer { get; set; }
        //宠物的技能增伤比例
        public BigInt EquipPetSpellHurtPer { get; set; }
        //装备品质提升的攻击力比例
        public BigInt EquipQualityAttackPer { get; set; }
        //天赋品质在近战范围下懂啊攻击力比例
        public BigInt EquipRangeShortAttackPer { get; set; }
        //天赋品质在中距范围下懂啊攻击力比例
        public BigInt EquipRangeMidAttackPer { get; set; }
        //天赋品质在远距范围下懂啊攻击力比例
        public BigInt EquipRangeFarAttackPer { get; set; }
        /// <summary>
        /// The Shield values mirror the three Crit tiers, Basic, High and Highest, each with a Hurt
        /// companion, and like every property here they are plain storage with no link to the Crit
        /// fields.
        /// </summary>
        public BigInt ShieldBasic { get; set; }
        public BigInt ShieldBasicHurt { get; set; }
        public BigInt ShieldHigh { get; set; }
        public BigInt ShieldHighHurt { get; set; }
        public BigInt ShieldHighest { get; set; }
        public BigInt ShieldHighestHurt { get; set; }
    }
}
