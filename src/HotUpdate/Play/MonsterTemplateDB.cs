/*
 * Holds one monster template row. Read fills the stored fields from a ByteBuf in a fixed order and
 * returns id as the row key. Several raw string fields are turned into parsed values on first
 * access to the matching getter, which caches the result in a private field. Later changes to the
 * raw string are therefore not seen. ReviveCount also empties its source string once it has parsed
 * it.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class MonsterTemplateDB : IDB
    {
        /// <summary>
        /// Parsed from revive, and separate from the reviveCount value that Read fills. A null or
        /// empty revive gives -1. Otherwise the second value of revive.ToIntArr('=') is used, or 0
        /// when fewer than two values come back. Example: if ToIntArr returns [7, 3], the result is
        /// 3.
        /// </summary>
        public int ReviveCount
        {
            get
            {
                if (mReviveCount == int.MinValue)
                {
                    if (string.IsNullOrEmpty(revive))
                    {
                        mReviveCount = -1;
                    }
                    else
                    {
                        int[] args = revive.ToIntArr('=');
                        if (args.Length >= 2)
                        {
                            mReviveCount = args[1];
                        }
                        else
                        {
                            mReviveCount = 0;
                        }
                        // After the first parse revive is emptied. Code that reads revive later
                        // sees an empty string, while ReviveCount keeps returning the cached
                        // number.
                        revive = string.Empty;//检查一遍后清空
                    }
                }
                return mReviveCount;
            }
        }

        /// <summary>
        /// Starts at int.MinValue, which ReviveCount treats as not yet parsed, so the first call
        /// does the parsing.
        /// </summary>
        private int mReviveCount = int.MinValue;

        private BigInt mBaTiMax;

        /// <summary>
        /// Converted from the baTiMax string on first access and cached. Later edits to baTiMax are
        /// not reflected.
        /// </summary>
        public BigInt BaTiMax
        {
            get
            {
                if (mBaTiMax == null)
                {
                    mBaTiMax = new BigInt(baTiMax);
                }
                return mBaTiMax;
            }
        }

        private int[] mPilesArray;
        /// <summary>
        /// Parsed from silverPiles on first access. When parsing yields no values the array
        /// defaults to [2, 3]: SetValue puts 2 at index 0 and 3 at index 1. The cached array itself
        /// is returned, so a caller that writes into it changes what later callers see.
        /// </summary>
        public int[] PilesArray
        {
            get
            {
                if (mPilesArray == null)
                {
                    mPilesArray = silverPiles.ToIntArr('=');
                    if (mPilesArray.Length == 0)
                    {
                        mPilesArray = new int[2];
                        mPilesArray.SetValue(2,0);
                        mPilesArray.SetValue(3,1);
                    }
                }
                return mPilesArray;
            }
        }

        private int[] mPilesPercentArray;
        /// <summary>
        /// Uses the same scheme as PilesArray, parsed from silverPilesPercent, with the same [2, 3]
        /// default.
        /// </summary>
        public int[] PilesPercentArray
        {
            get
            {
                if (mPilesPercentArray == null)
                {
                    mPilesPercentArray = silverPilesPercent.ToIntArr('=');
                    if (mPilesPercentArray.Length == 0)
                    {
                        mPilesPercentArray = new int[2];
                        mPilesPercentArray.SetValue(2,0);
                        mPilesPercentArray.SetValue(3,1);
                    }
                }
                return mPilesPercentArray;
            }
        }

        private BigInt mAttrMaxHp;

        /// <summary>
        /// Built from the ATTR_max_hp string on first access and cached, in the same way as
        /// BaTiMax.
        /// </summary>
        public BigInt AttrMaxHp
        {
            get
            {
                if (mAttrMaxHp == null)
                {
                    mAttrMaxHp = new BigInt(ATTR_max_hp);
                }
                return mAttrMaxHp;
            }
        }

        public int id { get; set; }
        /// <summary>
        /// 玩家的等级 怪物的JS+数值
        /// </summary>
        public int level { get; set; }
        /// <summary>
        /// 显示等级用于显示
        /// </summary>
        public int showLv { get; set; }
        /// <summary>
        /// 1.普通  2.精英  4.boss
        /// </summary>
        public int type { get; set; }

        /// <summary>
        /// 藏坐名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 藏坐简介
        /// </summary>
        public string describe { get; set; }
        /// <summary>
        /// 资源model
        /// </summary>
        public int asset { get; set; }
        /// <summary>
        /// 资源缩放
        /// </summary>
        public float scale { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public string icon { get; set; }


        /// <summary>
        /// 五行
        /// </summary>
        public int wuxing { get; set; }

        /// <summary>
        /// 头顶信息是否显示1:只显示名称 2:只显示血量 3是显示名称和血量
        /// </summary>
        public int headInfoShowType { get; set; }
        /// <summary>
        /// boss血条数量
        /// </summary>
        public int bossHpCount { get; set; }

        /// <summary>
        /// 收到攻击后不显示受攻击特效
        /// </summary>
        public bool unShowHurt { get; set; }

        /// <summary>
        /// 出场特效 关联特效表
        /// </summary>
        public int appearEffect { get; set; }
        /// <summary>
        /// 退场特效 关联特效表
        /// </summary>
        public int leaveEffect { get; set; }
        /// <summary>
        /// 出场是否播动作
        /// </summary>
        public bool appearMotion { get; set; }
        /// <summary>
        /// 初始朝向 1向右 2向下 3向左 4向上
        /// </summary>
        public int initialDirection { get; set; }

        /// <summary>
        /// 出场音效 AssetCircle Music group
        /// </summary>
        public string appearMusic { get; set; }

        /// <summary>
        /// 出场字幕 （预留）
        /// </summary>
        public string bossApperNote { get; set; }
        /// <summary>
        /// 出场黑屏动画 关联组合出场表
        /// </summary>
        public int appearTemplate { get; set; }
        /// <summary>
        /// 出场动作播放速度倍率 客户端有需要应用 
        /// </summary>
        public float appearAnimationSpeed { get; set; }

        /// <summary>
        /// 出场慢镜头 下一个出场的怪物slowMotion=1
        /// </summary>
        public bool slowMotion { get; set; }

        /// <summary>
        /// 不受锁链伤害
        /// </summary>
        public bool impossibleLocked { get; set; }
        /// <summary>
        /// 拥有此属性的敌方单位 护法等AI不会主动抢它目标，玩家点它时 优先锁它身上的其它物件（冥土两种不适用，新和谐不合规）新增功能类 增加lock属性 
        /// </summary>
        public bool unSelected { get; set; }
        /// <summary>
        /// 地图不显示在迷宫mini地图上面 战斗中在地图显示可移动区域
        /// </summary>
        public bool unShowInRadar { get; set; }
        /// <summary>
        /// 断后战斗 危险提示音效
        /// </summary>
        public string warnClip { get; set; }

        /// <summary>
        /// 怪物出场进入战斗时，所使用战斗曲路径ID（Edit里面有这个ID的内容ID,用第一数值）
        /// </summary>
        public int enterId { get; set; }
        /// <summary>
        /// 复活=id string:使用功能程序 int:复活次数
        /// </summary>
        public string revive { get; set; }
        /// <summary>
        /// 1 魔晶石 2koc
        /// </summary>
        public int reviveType { get; set; }
        /// <summary>
        /// 复活需要的资源数量
        /// </summary>
        public int reviveCount { get; set; }
        /// <summary>
        /// 复活时间单位s 覆盖程序内部的复活时间 0/x/dx
        /// </summary>
        public string reviveTime { get; set; }
        /// <summary>
        /// 手动复活 fanzi 完美复活：1 血月：3 生死劫：... reviveTime和MANUAL_REVIVE_COST二者只能有一个有值
        /// </summary>
        public string MANUAL_REVIVE_COST_item { get; set; }

        /// <summary>
        /// 怪物属性
        /// </summary>
        public string ATTR_max_hp { get; set; }

        /// <summary>
        /// 移动速度
        /// </summary>
        public float ATTR_move_speed { get; set; }

        /// <summary>
        /// 吧提光球最大数量
        /// </summary>
        public string baTiMax { get; set; }

        /// <summary>
        /// 吧提光球延时出现
        /// </summary>
        public float baTiDelay { get; set; }
    
        /// <summary>
        /// 死亡掉落填写一个物件
        /// </summary>
        public int deathPickID { get; set; }

        /// <summary>
        /// 索敌扇形半角 单位为360度制 填什么搜索敌方单位的半径不变
        /// </summary>
        public int searchEnemyHalfAngle { get; set; }

        /// <summary>
        /// 是否无敌
        /// </summary>
        public bool isInvulnerable { get; set; }

        /// <summary>
        /// 银锭买命
        /// </summary>
        public string silverPiles { get; set; }

        /// <summary>
        /// 怪物被克制的银币数量
        /// </summary>
        public string silverOfBeKilled { get; set; }
        /// <summary>
        /// 银锭买命 万一分比
        /// </summary>
        public string silverPilesPercent { get; set; }

        /// <summary>
        /// 被克制 骨头id
        /// </summary>
        public int boneOfBeKilled { get; set; }

        /// <summary>
        /// 气泡表id
        /// </summary>
        public int chat { get; set; }
        /// <summary>
        /// 说话频率-1为不说话 不保存
        /// </summary>
        public float chatFreq { get; set; }
        /// <summary>
        /// Reads the fields in the stored column order. That order must match the data exactly,
        /// because each read continues where the last one stopped; inserting or reordering one read
        /// shifts every field after it. revive is not among the fields read here, so ReviveCount
        /// depends on revive being set some other way.
        /// </summary>
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            level = buf.ReadInt();
            showLv = buf.ReadInt();
            type = buf.ReadInt();
            name = buf.ReadUTFString();
            describe = buf.ReadUTFString();
            asset = buf.ReadInt();
            scale = buf.ReadFloat();
            icon = buf.ReadUTFString();
            wuxing = buf.ReadInt();
            headInfoShowType = buf.ReadInt();
            bossHpCount = buf.ReadInt();
            // Booleans are stored as one byte each, and any non-zero byte reads as true.
            unShowHurt = buf.ReadByte() != 0;
            appearEffect = buf.ReadInt();
            leaveEffect = buf.ReadInt();
            appearMotion = buf.ReadByte() != 0;
            initialDirection = buf.ReadInt();
            appearMusic = buf.ReadUTFString();
            bossApperNote = buf.ReadUTFString();
            appearTemplate = buf.ReadInt();
            appearAnimationSpeed = buf.ReadFloat();
            slowMotion = buf.ReadByte() != 0;
            impossibleLocked = buf.ReadByte() != 0;
            unSelected = buf.ReadByte() != 0;
            unShowInRadar = buf.ReadByte() != 0;
            warnClip = buf.ReadUTFString();
            enterId = buf.ReadInt();
            // reviveType and reviveCount come straight from the data. The string revive is left
            // untouched here.
            reviveType = buf.ReadInt();
            reviveCount = buf.ReadInt();
            reviveTime = buf.ReadUTFString();
            MANUAL_REVIVE_COST_item = buf.ReadUTFString();
            ATTR_max_hp = buf.ReadUTFString();
            ATTR_move_speed = buf.ReadFloat();
            baTiMax = buf.ReadUTFString();
            baTiDelay = buf.ReadFloat();
            deathPickID = buf.ReadInt();
            searchEnemyHalfAngle = buf.ReadInt();
            isInvulnerable = buf.ReadByte() != 0;
            silverPiles = buf.ReadUTFString();
            silverOfBeKilled = buf.ReadUTFString();
            silverPilesPercent = buf.ReadUTFString();
            boneOfBeKilled = buf.ReadInt();
            chat = buf.ReadInt();
            chatFreq = buf.ReadFloat();
            // id is returned as the key for the row.
            return id;
        }
    }
}
