namespace HotUpdate.Play
{
    /// <summary>
    /// 限时活动配置
    /// </summary>
    public class LimitActivityDB : IDB
    {
        public int id { get; set; }
        /// <summary>
        /// 活动类型（11 为每天定时开放的活动）
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 活动名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 开放活动的系统编号
        /// </summary>
        public int funcOpenId { get; set; }
        /// <summary>
        /// 主界面图标
        /// </summary>
        public string mainIcon { get; set; }
        /// <summary>
        /// 展示的奖励（道具串）
        /// </summary>
        public string rewardShow { get; set; }
        public string title1 { get; set; }
        public string title2 { get; set; }
        /// <summary>
        /// 战斗时长（分钟）
        /// </summary>
        public int duration { get; set; }

        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            type = buf.ReadInt();
            name = buf.ReadUTFString();
            funcOpenId = buf.ReadInt();
            mainIcon = buf.ReadUTFString();
            rewardShow = buf.ReadUTFString();
            title1 = buf.ReadUTFString();
            title2 = buf.ReadUTFString();
            duration = buf.ReadInt();
            return id;
        }
    }
}
