/*
 * Entry classes for each ranking list, plus the reward row used by RankingData. Each entry's
 * Decode reads the base fields through base.Decode first and then its own fields in wire order.
 * RankingResponser runs these decoders back to back on one buffer, so each must read exactly its
 * own fields. Depending on the class, Type is set in the constructor, inside Decode, or by the
 * responser before decoding.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary> 关卡排行简单数据 </summary>
    public class RankingDungeonInfo : RankingBaseInfo
    {
        /// <summary>层级</summary>
        public int Layer
        {
            get;
            set;
        }

        /// <summary>波数</summary>
        public int Wave
        {
            get;
            set;
        }

        /// <summary>
        /// Type is already set at construction, so it is correct when RankingResponser checks rows
        /// after decoding.
        /// </summary>
        public RankingDungeonInfo()
        {
            Type = RankingType.Dungeon;
        }

        public override void Decode(ByteBuf buf)
        {
            base.Decode(buf);
            // Layer comes before Wave, both as int32.
            Layer = SocketByteUtil.ReadInt32(buf);
            Wave = SocketByteUtil.ReadInt32(buf);
        }
    }

    /// <summary> 联盟排行简单数据 </summary>
    public class RankingGuildInfo : RankingBaseInfo
    {
        public GuildId guildId   {
            get;
            set;
        }
        public int totem {
            get;
            set;
        }
        public string name  {
            get;
            set;
        }
        public int level    {
            get;
            set;
        }
        public int memberCount  {
            get;
            set;
        }
        public long money   {
            get;
            set;
        }
        public RankingGuildInfo()
        {
            Type = RankingType.Guild;
        }

        /// <summary>
        /// Reads the guild id, totem, name, level and member count, then money as a 64-bit value.
        /// The name goes into this class's own property, while the stronghold classes fill the base
        /// GuildName.
        /// </summary>
        public override void Decode(ByteBuf buf)
        {
            base.Decode(buf);
            guildId = new GuildId();
            guildId.Decode(buf);
            totem = SocketByteUtil.ReadInt32(buf);
            name = SocketByteUtil.ReadString(buf);
            level = SocketByteUtil.ReadInt32(buf);
            memberCount = SocketByteUtil.ReadInt32(buf);
            money = SocketByteUtil.ReadInt64(buf);
        }
    }

    /// <summary>
    /// Starts with the same guild fields as RankingGuildInfo but ends with total damage as a BigInt
    /// instead of member count and money.
    /// </summary>
    public class RankingGuildPracticeInfo : RankingBaseInfo
    {
        /// <summary>联盟ID</summary>
        public GuildId guildId
        {
            get;
            set;
        }

        /// <summary>联盟图腾</summary>
        public int totem
        {
            get;
            set;
        }

        /// <summary>联盟名称</summary>
        public string name
        {
            get;
            set;
        }

        /// <summary>联盟阶级</summary>
        public int level
        {
            get;
            set;
        }

        /// <summary>总伤害</summary>
        public BigInt hurt
        {
            get;
            set;
        }

        public RankingGuildPracticeInfo()
        {
            Type = RankingType.GuildPractice;
        }

        public override void Decode(ByteBuf buf)
        {
            base.Decode(buf);
            guildId = new GuildId();
            guildId.Decode(buf);
            totem = SocketByteUtil.ReadInt32(buf);
            name = SocketByteUtil.ReadString(buf);
            level = SocketByteUtil.ReadInt32(buf);
            hurt = BigInt.Decode(buf);
        }
    }

    /// <summary> 冥想排行简单数据 </summary>
    public class RankingMeditationInfo : RankingBaseInfo
    {
        public int score
        {
            get;
            set;
        }// 最高积分
        /// <summary>
        /// This class has no constructor that sets Type; RankingResponser assigns Meditation when
        /// it creates the row.
        /// </summary>
        public override void Decode(ByteBuf buf)
        {
            base.Decode(buf);
            score = SocketByteUtil.ReadInt32(buf);
        }
    }

    /// <summary> 宠物排行简单数据 </summary>
    public class RankingPetInfo : RankingBaseInfo
    {
        /// <summary>宠物ID</summary>
        public int PetId
        {
            get;
            set;
        }

        /// <summary>宠物等级</summary>
        public int PetLevel
        {
            get;
            set;
        }

        public RankingPetInfo()
        {
            Type = RankingType.Pet;
        }

        public override void Decode(ByteBuf buf)
        {
            base.Decode(buf);
            PetId = SocketByteUtil.ReadInt32(buf);
            PetLevel = SocketByteUtil.ReadInt32(buf);
        }
    }


    /// <summary> 排行奖励信息 </summary>
    public class RankingRewardInfo
    {
        /// <summary>
        /// RankingData fills this with a dungeon layer, RewardItemId 1, and RewardCount equal to
        /// the layer times MAIN_DUNGEON_PRIZE_gold_bound.
        /// </summary>
        public int layer; //关卡信息

        public int RewardItemId { get; set; }

        public int RewardCount { get; set; }
    }


    /// <summary>
    /// 神戒排行榜信息类
    /// 专门处理「神戒伤害排行榜」的客户端数据解析，继承自通用排行榜基类
    /// </summary>
    public class RankingRingInfo : RankingBaseInfo
    {
        /// <summary> 伤害值 </summary>
        public BigInt Hurt { get; set; }  
        
        /// <summary>
        /// 重写父类解码方法
        /// 从服务器协议缓冲区中，解析神戒排行榜的核心伤害数据
        /// </summary>
        /// <param name="buf">服务器下发的字节缓冲区</param>
        public override void Decode(ByteBuf buf)
        {
            // 先调用父类方法，解析玩家基础排行信息
            base.Decode(buf);
            
            // 解析神戒专属核心数据：伤害值
            // BigInt:大数类型，用于存储超大数值（防止溢出）
            Hurt = BigInt.Decode(buf);
        }
    }
    
    
    /// <summary>
    /// Has no name property of its own; the guild name is written into the base GuildName. Type is
    /// assigned inside Decode, so it is correct only once decoding has run.
    /// </summary>
    public class RankingStrongholdGuildInfo : RankingBaseInfo
    {
        /// <summary>联盟ID</summary>
        public GuildId guildId
        {
            get;
            set;
        }

        /// <summary>联盟图腾</summary>
        public int totem
        {
            get;
            set;
        }

        /// <summary> 联盟阶级</summary>
        public int level
        {
            get;
            set;
        }

        /// <summary>获得城堡的数量</summary>
        public int count
        {
            get;
            set;
        }

        /// <summary>联盟当前积分</summary>
        public long score
        {
            get;
            set;
        }

        public override void Decode(ByteBuf buf)
        {
            base.Decode(buf);
            Type = RankingType.StrongholdGuild;
            guildId = new GuildId();
            guildId.Decode(buf);
            totem = SocketByteUtil.ReadInt32(buf);
            GuildName = SocketByteUtil.ReadString(buf);
            level = SocketByteUtil.ReadInt32(buf);
            count = SocketByteUtil.ReadInt32(buf);
            // Score is read as 64-bit here, while the personal stronghold row reads its score as
            // 32-bit.
            score = SocketByteUtil.ReadInt64(buf);
        }
    }

    /// <summary> 个人排行简单数据 </summary>
    public class RankingStrongholdPersonInfo : RankingBaseInfo
    {
        /// <summary>玩家 - 服务器ID</summary>
        public int serverId 
        {
            get;
            set;
        }

        /// <summary>玩家 - 攻破城堡的数量</summary>
        public int count
        {
            get;
            set;
        }

        /// <summary>玩家 - 当前玩家 - 总积分</summary>
        public int score
        {
            get;
            set;
        }

        /// <summary>
        /// Wire order is server id, name, count, then score; the name is stored in the base
        /// GuildName.
        /// </summary>
        public override void Decode(ByteBuf buf)
        {
            base.Decode(buf);
            Type = RankingType.StrongholdPerson;
            serverId = SocketByteUtil.ReadInt32(buf);
            GuildName = SocketByteUtil.ReadString(buf);
            count = SocketByteUtil.ReadInt32(buf);
            score = SocketByteUtil.ReadInt32(buf);
        }
    }

    /// <summary> 巅峰排行简单数据 </summary>
    public class RankingTopRankInfo : RankingBaseInfo
    {
        // 累计数量（统计类排行榜）
        public int Count { get; set; }

        // 觉醒等级排行榜专属数据（阶段 + 星级）
        public int stage { get; set; }   // 觉醒阶数
        public int star { get; set; }    // 觉醒星级

        // 历史战力排行榜数据，使用 BigInt 大数类型，防止数值溢出
        public BigInt power { get; set; }

        /// <summary>
        /// 数据解码
        /// 1. 根据排行榜类型 Type 区分不同数据结构
        /// 2. 统计类排行榜 → 只解析 Count
        /// 3. 战力历史榜 → 只解析 power（大数类型 BigInt）
        /// 4. 觉醒排行榜 → 连续解析 stage阶段 + star星级
        /// </summary>
        public override void Decode(ByteBuf buf)
        {
            // 先调用父类方法，解析通用信息
            base.Decode(buf);

            // Type must already be set, as RankingResponser does before calling Decode; a Type not
            // listed below reads nothing past the base fields.
            switch (Type)
            {
                // 统计类排行榜：只下发一个 Count
                case RankingType.TopRankProp:
                case RankingType.TopRankGodCallHistory:
                case RankingType.TopRankEquipCallHistory:
                case RankingType.TopRankPetCallHistory:
                case RankingType.TopRankCardCallHistory:
                case RankingType.TopRankGodCall:
                case RankingType.TopRankEquipCall:
                case RankingType.TopRankPetCall:
                case RankingType.TopRankCardCall:
                case RankingType.TopRankNeckCallHistory:
                case RankingType.TopRankNeckCall:
                case RankingType.TopRankRingCallHistory:
                case RankingType.TopRankRingCall:
                    Count = SocketByteUtil.ReadInt32(buf); // 读取数量
                    break;

                // 历史战力排行榜
                case RankingType.TopRankPowerHistory:
                    power = BigInt.Decode(buf);     // 解码大数战力
                    break;

                // 觉醒等级排行榜
                case RankingType.TopRankAwakenLevel:
                    stage = SocketByteUtil.ReadInt32(buf); // 觉醒阶数
                    star = SocketByteUtil.ReadInt32(buf);  // 觉醒星级
                    break;
            }
        }
    }
 }
