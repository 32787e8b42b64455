/*
 * Row types for a bubble-elimination minigame and for meridian stages. Each reads its properties
 * from a ByteBuf in a fixed order and returns id as the row key. Scalars follow declaration order.
 * Each collection is preceded by a short count, and a count of zero or less leaves that collection
 * null rather than empty. Currency and attribute values are built as BigInt from a long followed
 * by an int. The reader only moves forward, so moving a field or changing its type shifts every
 * field after it.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// 泡泡消除系统基础数据表
    /// </summary>
    public class MeditationDB : IDB
    {
        /// <summary>
        /// ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 初始挑战次数
        /// </summary>
        public int initChallengeTimes { get; set; }

        /// <summary>
        /// 最大挑战次数
        /// </summary>
        public int maxChallengeTimes { get; set; }

        /// <summary>
        /// 单元格人流速度
        /// </summary>
        public int unitTime { get; set; }

        /// <summary>
        /// 总分上限
        /// </summary>
        public int maxScore { get; set; }

        /// <summary>
        /// 最大连击数
        /// </summary>
        public int maxCombo { get; set; }

        /// <summary>
        /// 泡泡添加行数
        /// </summary>
        public int lineCount { get; set; }

        /// <summary>
        /// 广告ID
        /// </summary>
        public string ads { get; set; }

        /// <summary>
        /// 下落速度
        /// </summary>
        public float downSpeed { get; set; }

        /// <summary>
        /// 发射速度
        /// </summary>
        public float pubbleShootSpeed { get; set; }

        /// <summary>
        /// 重力系数
        /// </summary>
        public float gravityScale { get; set; }

        /// <summary>
        /// 火弹爆炸半径
        /// </summary>
        public float fireRadius { get; set; }

        /// <summary>
        /// 火箭爆炸半径
        /// </summary>
        public float rocketRadius { get; set; }

        /// <summary>
        /// 10行特殊阵形
        /// </summary>
        public int rows { get; set; }

        /// <summary>
        /// 100堆泡泡，随机堆
        /// </summary>
        public int pileCount { get; set; }

        /// <summary>
        /// 普通阶段发射数量
        /// </summary>
        public int shootCount1 { get; set; }

        /// <summary>
        /// 增强阶段发射数量
        /// </summary>
        public int shootCount2 { get; set; }

        /// <summary>
        /// 绝唱阶段发射数量
        /// </summary>
        public int shootCount3 { get; set; }

        /// <summary>
        /// 初始分数符文
        /// </summary>
        public string initScore { get; set; }

        /// <summary>
        /// 连击数奖励倍率,1连和2连无倍数
        /// <para>5,p1,p2 = 3,2;6,p1,p2 = 4,3;7,p1,p2 = 5,4.....</para>
        /// </summary>
        public string multiple { get; set; }

        /// <summary>
        /// Reads 20 fields in declaration order, mixing ints, strings and floats, and returns id.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            initChallengeTimes = buf.ReadInt();
            maxChallengeTimes = buf.ReadInt();
            unitTime = buf.ReadInt();
            maxScore = buf.ReadInt();
            maxCombo = buf.ReadInt();
            lineCount = buf.ReadInt();
            // ads is read as text even though it sits between two blocks of ints.
            ads = buf.ReadUTFString();
            // The five values from downSpeed to rocketRadius are read with ReadFloat; reading any
            // of them as an int would shift every later field.
            downSpeed = buf.ReadFloat();
            pubbleShootSpeed = buf.ReadFloat();
            gravityScale = buf.ReadFloat();
            fireRadius = buf.ReadFloat();
            rocketRadius = buf.ReadFloat();
            rows = buf.ReadInt();
            pileCount = buf.ReadInt();
            shootCount1 = buf.ReadInt();
            shootCount2 = buf.ReadInt();
            shootCount3 = buf.ReadInt();
            // initScore and multiple are stored as raw strings and not parsed here.
            initScore = buf.ReadUTFString();
            multiple = buf.ReadUTFString();
            return id;
        }
    }

    /// <summary>
    /// 泡泡消除特殊布局表
    /// </summary>
    public class MeditationLayoutDB : IDB
    {
        /// <summary>
        /// ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 特殊布局字符路径
        /// </summary>
        public string layout { get; set; }

        /// <summary>
        /// Reads only id and the layout path string.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            layout = buf.ReadUTFString();
            return id;
        }
    }

    /// <summary>
    /// 泡泡消除道具表
    /// </summary>
    public class MeditationPropsDB : IDB
    {
        /// <summary>
        /// ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 名称id
        /// </summary>
        public int name { get; set; }

        /// <summary>
        /// 道具ID
        /// </summary>
        public int itemId { get; set; }

        /// <summary>
        /// name is an int identifier, not text, so it is read with ReadInt.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadInt();
            itemId = buf.ReadInt();
            return id;
        }
    }

    /// <summary>
    /// 泡泡消除积分奖励表
    /// </summary>
    public class MeditationScorePrizeDB : IDB
    {
        /// <summary>
        /// ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 指定分数奖励
        /// </summary>
        public int score { get; set; }

        /// <summary>
        /// 首通游戏奖励
        /// </summary>
        public Dictionary<int, int> PRIZE_PLAY_ItemStruct { get; set; }

        /// <summary>
        /// 随机布局
        /// </summary>
        public string layout { get; set; }

        /// <summary>
        /// 泡泡生成权重
        /// </summary>
        public string createWeight { get; set; }

        /// <summary>
        /// 泡泡发射权重
        /// </summary>
        public string shootWeight { get; set; }

        /// <summary>
        /// Reads id and score, then a counted item dictionary, then three strings.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            score = buf.ReadInt();
            short tempLength;
            // A short gives the number of key/value pairs that follow.
            tempLength = buf.ReadShort();
            // With a count of zero or less, no pairs are read and PRIZE_PLAY_ItemStruct stays
            // null, so readers must check for null rather than for an empty dictionary.
            if (tempLength > 0)
            {
                PRIZE_PLAY_ItemStruct = new Dictionary<int, int>();
                for (short i = 0; i < tempLength; i++)
                {
                    // C# evaluates arguments left to right, so the first int is the key and the
                    // second the value: a count of 2 followed by 1001, 5, 1002, 3 gives {1001: 5,
                    // 1002: 3}. A repeated key makes Dictionary.Add throw and stops the read.
                    PRIZE_PLAY_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }

            // The strings follow the pairs directly, so a wrong count misaligns layout,
            // createWeight and shootWeight.
            layout = buf.ReadUTFString();
            createWeight = buf.ReadUTFString();
            shootWeight = buf.ReadUTFString();

            return id;
        }
    }

    /// <summary>
    /// 泡泡消除阶段奖励表
    /// </summary>
    public class MeditationStagePrizeDB : IDB
    {
        /// <summary>
        /// ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 指定分数奖励
        /// </summary>
        public int score { get; set; }

        /// <summary>
        /// 关卡id
        /// </summary>
        public int stage { get; set; }

        /// <summary>
        /// 通关奖励道具
        /// </summary>
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }

        /// <summary>
        /// 通关奖励货币
        /// </summary>
        public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set; }

        /// <summary>
        /// Reads id, score and stage, then two counted dictionaries, items first and currency
        /// second.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            score = buf.ReadInt();
            stage = buf.ReadInt();
            short tempLength;
            tempLength = buf.ReadShort();
            if (tempLength > 0)
            {
                PRIZE_ItemStruct = new Dictionary<int, int>();
                for (short i = 0; i < tempLength; i++)
                {
                    PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }

            // tempLength is reused for the currency count; each dictionary is null when its own
            // count is zero or less.
            tempLength = buf.ReadShort();
            if (tempLength > 0)
            {
                PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for (short i = 0; i < tempLength; i++)
                {
                    // Each currency entry takes an int key, then a long and an int passed to
                    // BigInt in that order.
                    PRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }

            return id;
        }
    }

    /// <summary>
    /// 经脉关卡等级通用表
    /// </summary>
    public class MeridianLevelDB : IDB
    {
        /// <summary>
        /// ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// 第几阶段
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// 等级
        /// </summary>
        public int stage { get; set; }

        /// <summary>
        /// 消耗道具
        /// </summary>
        public string COST_item { get; set; }

        /// <summary>
        /// 条件
        /// </summary>
        public int conditionType { get; set; }

        public int targetID { get; set; }

        public int targetCount { get; set; }

        public int extraArg { get; set; }

        /// <summary>
        /// 条件
        /// </summary>
        public int conditionType2 { get; set; }

        public int targetID2 { get; set; }

        public int targetCount2 { get; set; }

        public int extraArg2 { get; set; }

        /// <summary>
        /// 赠送属性奖励
        /// </summary>
        public Dictionary<int, BigInt> ATTR_AttributeStruct { get; set; }

        /// <summary>
        /// Reads the level ints, then two condition groups that share a four-int pattern (type,
        /// target id, count, extra arg). Last comes a counted attribute dictionary whose BigInt
        /// values are read like the currency entries in MeditationStagePrizeDB.Read.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            type = buf.ReadInt();
            level = buf.ReadInt();
            stage = buf.ReadInt();
            // COST_item is a raw string placed between the level ints and the first condition
            // group.
            COST_item = buf.ReadUTFString();
            conditionType = buf.ReadInt();
            targetID = buf.ReadInt();
            targetCount = buf.ReadInt();
            extraArg = buf.ReadInt();
            conditionType2 = buf.ReadInt();
            targetID2 = buf.ReadInt();
            targetCount2 = buf.ReadInt();
            extraArg2 = buf.ReadInt();
            short tempLength;
            tempLength = buf.ReadShort();
            // A count of zero or less leaves ATTR_AttributeStruct null.
            if (tempLength > 0)
            {
                ATTR_AttributeStruct = new Dictionary<int, BigInt>();
                for (short i = 0; i < tempLength; i++)
                {
                    ATTR_AttributeStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }

            return id;
        }
    }

    /// <summary>
    /// 经脉关卡表
    /// </summary>
    public class MeridianStageDB : IDB
    {
        /// <summary>
        /// ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 关卡最大等级
        /// </summary>
        public int maxLevel { get; set; }

        /// <summary>
        /// 怪物模型
        /// </summary>
        public int monsterModel { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string titleName { get; set; }

        /// <summary>
        /// 显示颜色
        /// </summary>
        public string titleColorName { get; set; }

        /// <summary>
        /// 玉碟光效颜色
        /// </summary>
        public string otherColorName { get; set; }

        /// <summary>
        /// 名称背景
        /// </summary>
        public string titleNameBg { get; set; }

        /// <summary>
        /// 关卡icon
        /// </summary>
        public string titleIcon { get; set; }

        /// <summary>
        /// 关卡背景
        /// </summary>
        public string titleBg { get; set; }

        /// <summary>
        /// 突破道具id
        /// </summary>
        public int costItemId { get; set; }

        /// <summary>
        /// 每日次数用尽之后跳转副本id
        /// </summary>
        public int dungeonId { get; set; }

        /// <summary>
        /// 经脉珠子名称
        /// </summary>
        public string[] beadName { get; set; }

        /// <summary>
        /// 经脉珠子icon
        /// </summary>
        public string[] beadIcon { get; set; }

        /// <summary>
        /// Reads id, maxLevel and monsterModel, six display strings, costItemId and dungeonId, then
        /// two counted string arrays.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            maxLevel = buf.ReadInt();
            monsterModel = buf.ReadInt();
            titleName = buf.ReadUTFString();
            titleColorName = buf.ReadUTFString();
            otherColorName = buf.ReadUTFString();
            titleNameBg = buf.ReadUTFString();
            titleIcon = buf.ReadUTFString();
            titleBg = buf.ReadUTFString();
            costItemId = buf.ReadInt();
            dungeonId = buf.ReadInt();
            short tempLength;
            // Each array has its own short count, and a count of zero or less leaves that array
            // null, so beadName and beadIcon can differ in length or presence.
            tempLength = buf.ReadShort();
            if (tempLength > 0)
            {
                beadName = new string[tempLength];
                for (short i = 0; i < tempLength; i++)
                {
                    // Entries fill in stream order, so beadName[i] is the i-th string after the
                    // count.
                    beadName[i] = buf.ReadUTFString();
                }
            }

            tempLength = buf.ReadShort();
            if (tempLength > 0)
            {
                beadIcon = new string[tempLength];
                for (short i = 0; i < tempLength; i++)
                {
                    beadIcon[i] = buf.ReadUTFString();
                }
            }

            return id;
        }
    }
}
