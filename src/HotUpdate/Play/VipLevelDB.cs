/*
 * Table row types, each filled by a Read method that pulls its fields from a ByteBuf and returns
 * the row's key: level for VipLevelDB, quality for WashBaseDB, and id for the rest. The sequence
 * of reads is the data layout, so each field must be read in exactly the order it was written;
 * adding, dropping or reordering a read shifts every value after it. Each map field arrives as a
 * short count followed by its entries, and a count of zero or less leaves the property null rather
 * than empty. BigInt values arrive as a long followed by an int.
 */
using System.Collections.Generic;
namespace HotUpdate.Play
{
    /// <summary>
    /// VIP level row keyed by the level that Read returns; its reward and attribute maps may be
    /// null when the data holds no entries for them.
    /// </summary>
    public class VipLevelDB : IDB
    {
        public int level { get; set; }//VIP等级
        public int exp { get; set; }//VIP经验
        public string bigIcon { get; set; }//大图标名称
        public string smallIcon { get; set; }//小图标名称
        public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set; }
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }
        public string attDes { get; set; }//VIP属性描述文字
        public int addDiamondTimes { get; set; }//钻石挑战次数
        public int addSilverTimes { get; set; }//金币挑战次数
        public int addSpellTimes { get; set; }//火焰附魔书挑战次数
        public int addPetTimes { get; set; }//战宠挑战次数
        public int addGodProtectTimes { get; set; }//神守挑战次数
        /// <summary>
        /// Read with ReadUTFString at its slot, unlike the int counters around it; addAdTimes is
        /// handled the same way.
        /// </summary>
        public string addWuxingTimes { get; set; }//五行挑战次数
        public int addRuneTimes { get; set; }//神佑挑战次数
        public int addPokerTimes { get; set; }//神兵挑战次数
        public int addNecklaceTimes { get; set; }//项链挑战次数
        public int subSilverPer { get; set; }//小怪金币百分比
        public int addRoleExpPer { get; set; }//战将经验百分比
        public int addOfflinePer { get; set; }//离线经验百分比
        public int addMainTaskPer { get; set; }//主线任务经验百分比
        public int addDailyTaskPer { get; set; }//日常任务经验百分比
        public int addWuXingHurtPer { get; set; }//五行伤害百分比
        public int addPokerFragmentPer { get; set; }//神兵碎片爆率增幅
        public int bossChallengeTime { get; set; }//boss挑战次数
        public string addAdTimes { get; set; }//广告增幅次数
        public int cultivateMaxCount { get; set; }//养成最大次数
        public Dictionary<int, BigInt> ATTR_AttributeStruct { get; set; }

        public int Read(ByteBuf buf)
        {
            level = buf.ReadInt();
            exp = buf.ReadInt();
            bigIcon = buf.ReadUTFString();
            smallIcon = buf.ReadUTFString();
            // The count is a short, and each entry is an int key followed by a long and an int. A
            // duplicate key makes Dictionary.Add throw ArgumentException, which stops Read partway
            // through the row.
            short PRIZE_CurrencyStructCount = buf.ReadShort();
            if (PRIZE_CurrencyStructCount > 0) {
                this.PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < PRIZE_CurrencyStructCount; i++) {
                    int PRIZE_CurrencyStructKey = buf.ReadInt();
                    long _value = buf.ReadLong();
                    int _hand = buf.ReadInt();
                    BigInt PRIZE_CurrencyStructValue = new BigInt(_value, _hand);
                    this.PRIZE_CurrencyStruct.Add(PRIZE_CurrencyStructKey, PRIZE_CurrencyStructValue);
                }
            }
            // Same pattern with int keys and int values. A zero or negative count leaves
            // PRIZE_ItemStruct null and reads nothing more for this map.
            short PRIZE_ItemStructCount = buf.ReadShort();
            if (PRIZE_ItemStructCount > 0) {
                this.PRIZE_ItemStruct = new Dictionary<int, int>();
                for (int i = 0; i < PRIZE_ItemStructCount; i++) {
                    int PRIZE_ItemStructKey = buf.ReadInt();
                    int PRIZE_ItemStructValue = buf.ReadInt();
                    this.PRIZE_ItemStruct.Add(PRIZE_ItemStructKey, PRIZE_ItemStructValue);
                }
            }
            attDes = buf.ReadUTFString();
            addDiamondTimes = buf.ReadInt();
            addSilverTimes = buf.ReadInt();
            addSpellTimes = buf.ReadInt();
            addPetTimes = buf.ReadInt();
            addGodProtectTimes = buf.ReadInt();
            addWuxingTimes = buf.ReadUTFString();
            addRuneTimes = buf.ReadInt();
            addPokerTimes = buf.ReadInt();
            addNecklaceTimes = buf.ReadInt();
            subSilverPer = buf.ReadInt();
            addRoleExpPer = buf.ReadInt();
            addOfflinePer = buf.ReadInt();
            addMainTaskPer = buf.ReadInt();
            addDailyTaskPer = buf.ReadInt();
            addWuXingHurtPer = buf.ReadInt();
            addPokerFragmentPer = buf.ReadInt();
            bossChallengeTime = buf.ReadInt();
            addAdTimes = buf.ReadUTFString();
            cultivateMaxCount = buf.ReadInt();
            // The attribute map is the last field of the row, and its entries use the same
            // long-plus-int BigInt layout as the currency rewards.
            short ATTR_AttributeStructCount = buf.ReadShort();
            if (ATTR_AttributeStructCount > 0) {
                this.ATTR_AttributeStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < ATTR_AttributeStructCount; i++) {
                    int ATTR_AttributeStructKey = buf.ReadInt();
                    long _value = buf.ReadLong();
                    int _hand = buf.ReadInt();
                    BigInt ATTR_AttributeStructValue = new BigInt(_value, _hand);
                    this.ATTR_AttributeStruct.Add(ATTR_AttributeStructKey, ATTR_AttributeStructValue);
                }
            }
            // Returns level as the row key rather than a separate id.
            return level;
        }
    }
    /// <summary>
    /// Wash cost row whose Read returns quality as its key; the cost item is kept as an unparsed
    /// string.
    /// </summary>
    public class WashBaseDB : IDB
    {
        public int quality { get; set; }//品质
        public int COST_silver { get; set; }//洗练消耗金币
        public string COST_item { get; set; }//洗练消耗道具
        public int attrCount { get; set; }//属性个数

        public int Read(ByteBuf buf)
        {
            quality = buf.ReadInt();
            COST_silver = buf.ReadInt();
            COST_item = buf.ReadUTFString();
            attrCount = buf.ReadInt();
            return quality;
        }
    }
    /// <summary>
    /// Locked-wash cost row. Unlike WashBaseDB, its key is the id, so quality and lockCount are
    /// plain data columns.
    /// </summary>
    public class WashLockDB : IDB
    {
        public int id { get; set; }//UUID
        public int quality { get; set; }//品质
        public int lockCount { get; set; }//锁定个数
        public int COST_silver { get; set; }//洗练消耗金币
        public string COST_item { get; set; }//洗练消耗道具


        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            quality = buf.ReadInt();
            lockCount = buf.ReadInt();
            COST_silver = buf.ReadInt();
            COST_item = buf.ReadUTFString();
            return id;
        }
    }
    /// <summary>
    /// Item subtype whose constructor fixes itemType. Read fills the inherited item fields as well
    /// as its own, interleaving them: first id, then the six own columns, then isShowToBag and
    /// getTips, and finally the shared item columns.
    /// </summary>
    public class WeaponSpiritDB : ItemBaseDB
    {
        public WeaponSpiritDB()
        {
            this.itemType = ItemType.WeaponSpirit;
        }
        public string weaponSoulName { get; set; }//神兵锻魂名称
        public int actorQuality { get; set; }//英雄强制品质
        public string raceLimit { get; set; }//穿戴种族限制
        public int actorLimit { get; set; }//穿戴英雄限制
        public int starGroup { get; set; }//星级组
        public int levelGroup { get; set; }//等级组
        public int getTips { get; set; }//获取提示

        /// <summary>
        /// Overrides the base Read entirely. There is no base.Read call, so the inherited fields
        /// get values only from the reads listed here.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            this.id = buf.ReadInt();//UUID
            this.weaponSoulName = buf.ReadUTFString();//神兵锻魂名称
            this.actorQuality = buf.ReadInt();//英雄强制品质
            this.raceLimit = buf.ReadUTFString();//穿戴种族限制
            this.actorLimit = buf.ReadInt();//穿戴英雄限制
            this.starGroup = buf.ReadInt();//星级组
            this.levelGroup = buf.ReadInt();//等级组
            this.isShowToBag = buf.ReadInt();//是否在背包显示
            this.getTips = buf.ReadInt();//获取提示
            this.name = buf.ReadUTFString();//物品名称
            this.maxCount = buf.ReadInt();//叠加限制
            this.label = buf.ReadInt();//标签类型
            this.quality = buf.ReadInt();//物品品质（职业）
            this.icon = buf.ReadUTFString();//小图
            this.middleIcon = buf.ReadUTFString();//中图
            this.shopIcon = buf.ReadUTFString();//商城图
            this.dropModel = buf.ReadInt();//掉落模型
            this.useDescribe = buf.ReadUTFString();//使用描述
            this.flyTargetType = buf.ReadInt();//飞行目标索引
            this.sourceDescribe = buf.ReadUTFString();//来源描述
            this.available = buf.ReadInt();//可获取途径
            this.jumpWay = buf.ReadInt();//跳转方式
            this.jumpParam = buf.ReadUTFString();//跳转参数
            this.sellPrice = buf.ReadInt();//出售价格
            this.discardable = buf.ReadInt();//是否丢弃
            // These two flags are single bytes, with any nonzero byte meaning true, while the
            // other yes/no columns around them stay as ints.
            this.directUse = buf.ReadByte() != 0;//是否直接使用
            this.isSellable = buf.ReadByte() != 0;//是否可出售
            this.chatShow = buf.ReadInt();//聊天展示
            this.depot = buf.ReadInt();//库存额度
            this.putToShareStashBound = buf.ReadInt();//道具是否可被放入到共享仓库中
            this.specialTips = buf.ReadInt();//是否提示使用
            this.system = buf.ReadInt();//所属系统
            this.isShowPopRollTip = buf.ReadInt();//获取道具时屏幕中央弹窗显示
            this.commodityId = buf.ReadUTFString();//推荐商品ID
            return this.id;
        }
    }
    /// <summary>
    /// Per-level row for a group. Cost items, reward items and attributes are read in that order,
    /// and each is left null when its count is zero or less.
    /// </summary>
    public class WeaponSpiritGroupDB : IDB
    {
        public int id { get; set; }//神兵锻魂ID
        public int group { get; set; }//组ID
        public int level { get; set; }//等级
        public Dictionary<int, int> COST_ItemStruct { get; set; }
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }
        public Dictionary<int, BigInt> ATTR_AttributeStruct { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            group = buf.ReadInt();
            level = buf.ReadInt();
            short COST_ItemStructCount = buf.ReadShort();
            if (COST_ItemStructCount > 0) {
                this.COST_ItemStruct = new Dictionary<int, int>();
                for (int i = 0; i < COST_ItemStructCount; i++) {
                    int COST_ItemStructKey = buf.ReadInt();
                    int COST_ItemStructValue = buf.ReadInt();
                    this.COST_ItemStruct.Add(COST_ItemStructKey, COST_ItemStructValue);
                }
            }
            short PRIZE_ItemStructCount = buf.ReadShort();
            if (PRIZE_ItemStructCount > 0) {
                this.PRIZE_ItemStruct = new Dictionary<int, int>();
                for (int i = 0; i < PRIZE_ItemStructCount; i++) {
                    int PRIZE_ItemStructKey = buf.ReadInt();
                    int PRIZE_ItemStructValue = buf.ReadInt();
                    this.PRIZE_ItemStruct.Add(PRIZE_ItemStructKey, PRIZE_ItemStructValue);
                }
            }
            short ATTR_AttributeStructCount = buf.ReadShort();
            if (ATTR_AttributeStructCount > 0) {
                this.ATTR_AttributeStruct = new Dictionary<int, BigInt>();
                for (int i = 0; i < ATTR_AttributeStructCount; i++) {
                    int ATTR_AttributeStructKey = buf.ReadInt();
                    long _value = buf.ReadLong();
                    int _hand = buf.ReadInt();
                    BigInt ATTR_AttributeStructValue = new BigInt(_value, _hand);
                    this.ATTR_AttributeStruct.Add(ATTR_AttributeStructKey, ATTR_AttributeStructValue);
                }
            }
            return id;
        }
    }
    /// <summary>
    /// Star row: costCount is a single int rather than a map, and the passive effect and
    /// description fields are kept as raw strings.
    /// </summary>
    public class WeaponSpiritStarDB : IDB
    {
        public int id { get; set; }//ID
        public int group { get; set; }//组ID
        public int star { get; set; }//星级
        public int costCount { get; set; }//消耗数量
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }
        public string passiveEffect { get; set; }//被动效果
        public string describe { get; set; }//描述
        public string describeParam { get; set; }//描述参数

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            group = buf.ReadInt();
            star = buf.ReadInt();
            costCount = buf.ReadInt();
            short PRIZE_ItemStructCount = buf.ReadShort();
            if (PRIZE_ItemStructCount > 0) {
                this.PRIZE_ItemStruct = new Dictionary<int, int>();
                for (int i = 0; i < PRIZE_ItemStructCount; i++) {
                    int PRIZE_ItemStructKey = buf.ReadInt();
                    int PRIZE_ItemStructValue = buf.ReadInt();
                    this.PRIZE_ItemStruct.Add(PRIZE_ItemStructKey, PRIZE_ItemStructValue);
                }
            }
            passiveEffect = buf.ReadUTFString();
            describe = buf.ReadUTFString();
            describeParam = buf.ReadUTFString();
            return id;
        }
    }
    /// <summary>
    /// Icon row with two string columns, keyed by id.
    /// </summary>
    public class WuxingIconDB : IDB
    {
        public int id { get; set; }//ID
        public string gushenIcon { get; set; }//神守图标
        public string petIcon { get; set; }//战宠图标

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            gushenIcon = buf.ReadUTFString();
            petIcon = buf.ReadUTFString();
            return id;
        }
    }
}
