
/*
 * Holds one pet configuration row as plain properties. Unlike most rows in this namespace, it has
 * no Read method and does not implement IDB, so whatever creates it sets the properties directly.
 * Its fields cover models, icons, int ATTR_ values, share layout positions and several combat
 * numbers.
 */
namespace HotUpdate.Play
{
    public class PetconfigDB
    {
        public int id { get; set; }

        public string name { get; set; }

        public int model { get; set; }

        public float modelScale { get; set; }

        public int quality { get; set; }

        public int levelGroup { get; set; }

        public int starGroup { get; set; }

        /// <summary>
        /// The ATTR_ values here are plain ints. In MonsterTemplateDB, by contrast, max HP is a
        /// string turned into a BigInt.
        /// </summary>
        public int ATTR_move_speed { get; set; }

        public int ATTR_max_hp { get; set; }

        public int ATTR_attack { get; set; }

        public int ATTR_defense { get; set; }

        public int ATTR_crit { get; set; }

        public int ATTR_crit_anti { get; set; }

        public int ATTR_state_anti { get; set; }

        public int ATTR_state_hit { get; set; }

        public int mount { get; set; }

        public int type { get; set; }
        /// <summary>
        /// 宠物升级消耗的碎片银币
        /// </summary>
        public int spellLevelUpSilver { get; set; }
        /// <summary>
        /// 宠物背包。炼化所需要的碎片数量
        /// </summary>
        public int materialCountToMake { get; set; }
        /// <summary>
        /// 给主角加移动速度 万分比
        /// </summary>
        public int ATTR_HERO_move_speed { get; set; }

        public string itemicon    { get; set; }

        public string headicon    { get; set; }

        public string halficon    { get; set; }

        public string cicon  { get; set; }

        public string cultureicon { get; set; }

        public string callshowicon    { get; set; }

        public int atrType { get; set; }

        public string achieveIcon { get; set; }

        public string shareIconBg { get; set; }

        public string decribe { get; set; }

        public string shareIcon { get; set; }

        public string shareIcon2 { get; set; }

        /// <summary>
        /// shareX, shareY, nameShareX and nameShareY are floats, while shareOrder and scale are
        /// ints.
        /// </summary>
        public float shareX { get; set; }

        public float shareY { get; set; }

        public int shareOrder { get; set; }

        /// <summary>
        /// scale is an int, separate from the float modelScale.
        /// </summary>
        public int scale { get; set; }

        public float nameShareX { get; set; }

        public float nameShareY { get; set; }

        public string attrPct1Pool { get; set; }

        public int remakesOpen { get; set; }

        public int breakOpen { get; set; }

        public string obtainPath    { get; set; }

        /// <summary>
        /// No default is assigned, so this stays null unless it is set.
        /// </summary>
        public string[] PRIZE_DISASSEMBLE_item { get; set; }


        /// <summary>
        /// 宠物激活战力万分比相加给出所有英雄
        /// </summary>
        public int attrsHeroPctBasic { get; set; }

        /// <summary>
        /// 进阶激活战力
        /// </summary>
        public int attrsHeroPctAdvanced { get; set; }

        public int wuxing { get; set; }
        /// <summary>
        /// 是否可被隐藏
        /// </summary>
        public bool isHide { get; set; }

        /// <summary>
        /// 怒气值最大值
        /// </summary>
        public int angryMax { get; set; }
        /// <summary>
        /// 上阵后的cd
        /// </summary>
        public int callbackCD { get; set; }
        /// <summary>
        /// 技能Id
        /// </summary>
        public int callbackSpell { get; set; }
        /// <summary>
        /// 是否可以回收
        /// </summary>
        public bool isSellable { get; set; }

        /// <summary>
        /// walkSpeed is an int here, as it is in PetDB.
        /// </summary>
        public int walkSpeed { get; set; }
        /// <summary>
        /// 宠物抽取得到的Icon
        /// </summary>
        public string drawIcon { get; set; }
        /// <summary>
        /// 宠物抽取得到的名字
        /// </summary>
        public string drawName { get; set; }
        /// <summary>
        /// 宠物抽取得到的描述
        /// </summary>
        public string drawDecribe { get; set; }
    }
}
