namespace HotUpdate.Play
{
    /// <summary>
    /// Single-row constants for the stronghold battle. Fields are read in declaration order, and
    /// any change to the table layout must be mirrored in Read.
    /// </summary>
    public class StrongpointBattleDB : IDB
    {
        /// <summary>
        /// 常量ID
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 公会要塞战   报名公会数量
        /// </summary>
        public int signUpCount { get; set; }
        /// <summary>
        /// 要塞   公会建设度
        /// </summary>
        public int guildLevel { get; set; }
        /// <summary>
        /// 要塞   公会成员人数
        /// </summary>
        public int guildMemberCount { get; set; }
        /// <summary>
        /// 占领后安全时长/
        /// </summary>
        public int safeTime { get; set; }
        /// <summary>
        /// 占领要塞消耗精力道具
        /// </summary>
        public string ENERGY_COST_item { get; set; }
        /// <summary>
        /// 占领要塞消耗精力数量
        /// </summary>
        public int strongpoint_energy { get; set; }
        /// <summary>
        /// 据点部队行军   消耗精力/
        /// </summary>
        public int unit_distance_energy { get; set; }
        /// <summary>
        /// 据点部队行军   消耗时间
        /// </summary>
        public int unit_distance_time { get; set; }
        /// <summary>
        /// 攻城   消耗精力   自己英雄
        /// </summary>
        public int atk_hero_energy { get; set; }
        /// <summary>
        /// 攻城   消耗精力   据点守军
        /// </summary>
        public int atk_guard_energy { get; set; }
        /// <summary>
        /// Kept as raw text; its format is not parsed here.
        /// </summary>
        public string guardHp { get; set; }
        /// <summary>
        /// 占领要塞消耗时间
        /// </summary>
        public int guardHpTime { get; set; }
        /// <summary>
        /// 公会要塞战   盟军组队进攻积分
        /// </summary>
        public string occupy_score { get; set; }
        /// <summary>
        /// 协助占领获得占领积分百分比
        /// </summary>
        public int assist_score_per { get; set; }
        /// <summary>
        /// 据点守军数量
        /// </summary>
        public int garrisonCount { get; set; }
        /// <summary>
        /// 据点部队归来   消耗时间/
        /// </summary>
        public int unit_time { get; set; }
        /// <summary>
        /// 部队归来   奖励精力道具
        /// </summary>
        public string unit_prize { get; set; }
        /// <summary>
        /// 据点部队归来   奖励范围
        /// </summary>
        public int circle_radius { get; set; }
        /// <summary>
        /// 攻击占领要塞获得的增益系数
        /// </summary>
        public int circle_buff_per { get; set; }
        /// <summary>
        /// 出征时间/
        /// </summary>
        public int atk_hero_time { get; set; }
        /// <summary>
        /// The time and cost values that follow are read without any unit conversion.
        /// </summary>
        public int atk_guard_time { get; set; }
        /// <summary>
        /// Raw text, left as read.
        /// </summary>
        public string actorHpTime { get; set; }
        /// <summary>
        /// 英雄自动复活时间延迟
        /// </summary>
        public int autoReviveDelay { get; set; }
        /// <summary>
        /// Raw text naming the revive cost item.
        /// </summary>
        public string REVIVE_COST_item { get; set; }
        /// <summary>
        /// 要塞占领提示文本ID
        /// </summary>
        public string[] occupyTxt { get; set; }
        /// <summary>
        /// 颜色数量
        /// </summary>
        public int colorIdSize { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            signUpCount = buf.ReadInt();
            guildLevel = buf.ReadInt();
            guildMemberCount = buf.ReadInt();
            safeTime = buf.ReadInt();
            ENERGY_COST_item = buf.ReadUTFString();
            strongpoint_energy = buf.ReadInt();
            unit_distance_energy = buf.ReadInt();
            unit_distance_time = buf.ReadInt();
            atk_hero_energy = buf.ReadInt();
            atk_guard_energy = buf.ReadInt();
            guardHp = buf.ReadUTFString();
            guardHpTime = buf.ReadInt();
            occupy_score = buf.ReadUTFString();
            assist_score_per = buf.ReadInt();
            garrisonCount = buf.ReadInt();
            unit_time = buf.ReadInt();
            unit_prize = buf.ReadUTFString();
            circle_radius = buf.ReadInt();
            circle_buff_per = buf.ReadInt();
            atk_hero_time = buf.ReadInt();
            atk_guard_time = buf.ReadInt();
            actorHpTime = buf.ReadUTFString();
            autoReviveDelay = buf.ReadInt();
            REVIVE_COST_item = buf.ReadUTFString();
            // A count of zero or below leaves occupyTxt null, not empty.
            short occupyTxtCount = buf.ReadShort();
            if (occupyTxtCount > 0)
            {
                occupyTxt = new string[occupyTxtCount];
                for (int i = 0; i < occupyTxtCount; i++)
                {
                    occupyTxt[i] = buf.ReadUTFString();
                }
            }
            // colorIdSize is the last field and is read only after all the occupy texts.
            colorIdSize = buf.ReadInt();
            return id;
        }
    }
}
