using System.Collections.Generic;


namespace HotUpdate.Play
{
    /// <summary>
    /// 在线礼包单条礼包信息
    /// </summary>
    public class OnLineGiftItemInfo
    {
        /// <summary>
        /// HD id
        /// </summary>
        public long hdId { get; set; }

        /// <summary>
        /// 在线礼包 id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 配置表数据
        /// </summary>
        public OnlineGiftDB Db { get; private set; }
        /// <summary>
        /// 领取状态 true 已领取
        /// </summary>
        public bool Status { get; set; }
        /// <summary>
        /// 在线领取时间 ms
        /// </summary>
        public long PrizeTime { get; set; }


        /// <summary>
        /// onlineTime is in minutes in the config; 5 minutes gives 5*60*1000 = 300000 ms.
        /// </summary>
        public OnLineGiftItemInfo(int id)
        {
            // DB.Get must find the row, because its fields are read straight away.
            this.Db = DB.Get<OnlineGiftDB>(id);
            // The Id comes from the row rather than the argument, so the two are expected to
            // match.
            this.Id = this.Db.id;
            this.PrizeTime = this.Db.onlineTime * 60 * 1000;
            this.Status = false;
        }
    }

    /// <summary>
    /// One display group: a title, an optional jump target, and the gift ids it contains.
    /// </summary>
    public class OnLineGiftGroupInfo
    {
        /// <summary>
        /// 在线礼包组id
        /// </summary>
        public int Group { get; set; }
        /// <summary>
        /// 跳转编号(0表示不跳转)
        /// </summary>
        public int Jump { get; set; }
        /// <summary>
        /// 礼包组title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 在线礼包组下的id列表
        /// </summary>
        public List<int> IdList { get; set; }
    }

}
