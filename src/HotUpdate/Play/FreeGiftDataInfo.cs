/*
 * Plain data holders for the free gift feature: a gift group, a single gift entry that loads its
 * FreeGiftDB row on construction, and a record holding an id and the countdown to the next claim.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class FreeGiftGroupInfo
    {
        public int Id { get; set; }
        public BigInt count { get; set; }
        public int Jump { get; set; }
        public string Title { get; set; }
        public List<int> Ids { get; set; }
    }

    public class FreeGiftItemInfo
    {
        public int Id
        {
            get;
            private set;
        }
        public int PrizeCount
        {
            get;
            set;
        }
        public int cd
        {
            get;
            set;
        }
        public FreeGiftDB Db
        {
            get;
            private set;
        }
        public FreeGiftItemInfo(int id)
        {
            // Id and Db have private setters and are set only here, so an entry keeps the row it
            // was built with.
            Db = DB.Get<FreeGiftDB>(id);
            this.Id = id;
        }

        public long ServerCd { get; set; }
    }

    public class FreeGiftDataInfo
    {
        public int id { get; private set; }
        /// <summary>
        /// 下一次领取倒计时
        /// </summary>
        public int cd { get; private set; }
    }
}
