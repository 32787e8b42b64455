namespace HotUpdate.Play
{
    /// <summary>
    /// The spelling of Acotr is part of the member name and must be kept.
    /// </summary>
    public enum UnitAssetType
    {
        Acotr,
        Monster
    }

    /// <summary>
    /// These are int constants rather than an enum, so the values can be compared directly with
    /// numbers from the server.
    /// </summary>
    public static class UnitType
    {
        #region 别名（调用处使用的其他写法）
        /// <summary>
        /// 自己（SelfData 的类型）
        /// </summary>
        public const int Self = LEADER;
        /// <summary>
        /// 队友（英雄）
        /// </summary>
        public const int Mate = HERO;
        /// <summary>
        /// 敌方（怪物）
        /// </summary>
        public const int Enemy = MONSTER;
        public const int Pet = PET;
        public const int BossPet = PET;
        public const int GodProtect = GOD_PROTECT;
        public const int Npc = NPC;
        public const int Collect = COLLECTION;
        /// <summary>
        /// 场景对象（SceneObject）里按英雄 id 标识的单位
        /// </summary>
        public const int MonsterMaster = HERO;
        /// <summary>
        /// 场景对象里按英雄 id 标识、存在英雄下的助战单位
        /// </summary>
        public const int LeagueDragon = HERO_ACTOR;
        /// <summary>
        /// 场景对象里按整数 guid 标识、存在英雄下的助战角色
        /// </summary>
        public const int OceanWorldTeam = ACTOR;
        public const int UnionSeverBeast = PET;
        public const int RemoteProp = GOD_PROTECT;
        /// <summary>
        /// 红点触发物（碰到后通知服务器）
        /// </summary>
        public const int RedDot = TRIGGER;
        /// <summary>
        /// 服务器当怪物处理的护送单位
        /// </summary>
        public const int SpriteUnit = ESCORT;
        /// <summary>
        /// 界面里展示的英雄模型
        /// </summary>
        public const int HeroUnit = HERO;
        #endregion

        public const int LEADER = 1;  //队长
        public const int HERO = 2;    //队员
        public const int MONSTER = 3; //怪物
        public const int DROP_ITEM = 4;  //掉落物品
        public const int PET = 5; //宠物
        public const int NPC = 6; //npc
        public const int COLLECTION = 7; //采集品
        public const int PORTAL = 8; //传送门
        public const int JUMP_POINT = 9; //跳转点
        public const int BOX = 10; //宝箱
        public const int ESCORT = 11; //护送
        public const int BONFIRE_BOX = 12; //篝火内
        public const int TRIGGER = 13; //触发物件      
        public const int ROBOT = 14; // 机器人
        public const int GOD_PROTECT = 15;//神护
        /// <summary>
        /// HERO_ACTOR and ACTOR share the same label but are separate values.
        /// </summary>
        public const int HERO_ACTOR = 16;//助战
        public const int ACTOR = 17;//助战
        public const int CAMPFIRE = 18;//篝火
        public const int POST = 19;//传送点
        public const int CHEST = 20;//法阵宝箱
        public const int TOMBSTONE = 21;//墓碑
        /// <summary>
        /// OTHERS sits far above the numbered range, so new kinds can be added as 22 and up.
        /// </summary>
        public const int OTHERS = 1000;

        #region 别名（调用处使用的其他写法）
        /// <summary>
        /// 玩家操作的队长
        /// </summary>
        public const int Player = LEADER;
        public const int Hero = HERO;
        public const int Monster = MONSTER;
        /// <summary>
        /// 召唤物（宠物）
        /// </summary>
        public const int Summon = PET;
        public const int JumpPoint = JUMP_POINT;
        #endregion
    }
}
