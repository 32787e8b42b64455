/*
 * Client-side model of first-charge offers. ChargeFirstInfo holds one offer's id, type, price,
 * purchase time, localized title and item strings, and a list of per-day ChargeFirstPrizeInfo. Day
 * i's reward unlocks once the local clock reaches midnight of the purchase date plus i days. Day
 * entries are created on demand when rewards or choice items are filled in, while claim-status
 * records only update days that already exist. Purchase-time and claim-status changes are
 * announced through EventModule with the offer id.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using Proto;

namespace HotUpdate.Play
{
    public class ChargeFirstInfo
    {
        /// <summary>
        /// The list index is the day offset from the purchase day, and DayCount is its length.
        /// </summary>
        private List<ChargeFirstPrizeInfo> prizeInfo = new List<ChargeFirstPrizeInfo>();
        public ChargeFirstInfo(int id, int type, int rmb)
        {
            Id = id;
            Type = type;
            Rmb = rmb;
        }
        public int Id { get; private set; }
        public int Type { get; private set; }
        public int Rmb { get; private set; }
        public long BuyTime { get; private set; }
        /// <summary>
        /// Derived from the price, for example Rmb 6 gives 6 times GlobalModule.rmb2VipExp.
        /// </summary>
        public int VipExp => Rmb * GlobalModule.rmb2VipExp;
        
        /// <summary>
        /// Fixed at four slots and filled by SetTitleStr; ItemStr works the same way.
        /// </summary>
        public string[] TitleStr { get; private set; } = new string[4];
        public string[] ItemStr { get; private set; } = new string[4];
        public string Name { get; set; }
        public string IconName { get; set; }
        public int DayCount => prizeInfo.Count;

        public bool HasBuy => BuyTime > 0;

        /// <summary>
        /// True when there are no days at all; days whose entry is null are skipped.
        /// </summary>
        public bool HasGetAllPrize
        {
            get
            {
                for (int i = 0; i < DayCount; i++)
                {
                    ChargeFirstPrizeInfo prizeInfo = GetPrizeInfo(i);
                    if (prizeInfo != null && !prizeInfo.HasGetPrize)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public bool HasPrizeCanGet
        {
            get
            {
                if (BuyTime <= 0)
                {
                    return false;
                }

                // .Date truncates the purchase time to midnight, so a purchase in the afternoon
                // unlocks day 0 at once and day 1 at the next midnight.
                var date = TimeUtil.GetDateMs(BuyTime).Date;
                for (int i = 0; i < DayCount; i++)
                {
                    ChargeFirstPrizeInfo prizeInfo = GetPrizeInfo(i);
                    if (prizeInfo != null && !prizeInfo.HasGetPrize)
                    {
                        var date1 = date.AddDays(i);
                        if (System.DateTime.Now >= date1)
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// False before purchase. Otherwise false only if some unlocked, unclaimed day still needs
        /// a choice; days not yet unlocked are ignored.
        /// </summary>
        public bool AllCustomPrizeHasSelect
        {
            get
            {
                if (BuyTime <= 0)
                {
                    return false;
                }
                var date = TimeUtil.GetDateMs(BuyTime).Date;
                for (int i = 0; i < DayCount; i++)
                {
                    ChargeFirstPrizeInfo prizeInfo = GetPrizeInfo(i);
                    if (prizeInfo != null)
                    {
                        var date1 = date.AddDays(i);
                        if (System.DateTime.Now >= date1 && !prizeInfo.HasGetPrize && !prizeInfo.HasChoose)
                            return false;
                    }
                }
                return true;
            }
        }
        
        public void SetTitleStr(string param)
        {
            // The localized text is split on '_' and part 1 becomes Name, so it needs at least two
            // parts. Missing slots up to four become empty, and extra parts are dropped.
            var strTmp = Lang.Ins.DBGet(param).Split('_');
            for (int i = 0; i < TitleStr.Length; i++)
            {
                if (i == 0)
                {
                    Name = strTmp[1];
                }
                TitleStr[i] = i < strTmp.Length ? strTmp[i] : string.Empty;
            }
        }

        public void SetItemStr(string param)
        {
            var strTmp = Lang.Ins.DBGet(param).Split('_');
            for (int i = 0; i < ItemStr.Length; i++)
            {
                ItemStr[i] = i < strTmp.Length ? strTmp[i] : string.Empty;
            }
        }

        public void SetPrizeInfo(int day, PrizeProto prizeProto)
        {
            // Creates the day if needed and rebuilds its reward list from scratch.
            ChargeFirstPrizeInfo prizeInfo = GetPrizeInfo(day, true);
            prizeInfo.Exp = prizeProto.Exp;
            prizeInfo.RewardList.Clear();
            for (int n = 0; n < prizeProto.Item.Count; n++)
            {
                ItemProto item = prizeProto.Item[n];
                prizeInfo.RewardList.Add(new RewardItemData()
                {
                    Id = item.Id,
                    IntNum = item.Count
                });
            }
            // Type and Value are parallel lists, with type n paired with value n, so Value must be
            // at least as long as Type.
            for (int n = 0; n < prizeProto.Type.Count; n++)
            {
                prizeInfo.RewardList.Add(new RewardItemData()
                {
                    Id = prizeProto.Type[n],
                    LongNum = prizeProto.Value[n],
                });
            }
        }
        
        public void SetPrizeInfo(int day, ChargeFirstRecordProto proto)
        {
            // A day that was never created is ignored, and no event is fired.
            ChargeFirstPrizeInfo prizeInfo = GetPrizeInfo(day);
            if (prizeInfo == null)
            {
                return;
            }
            prizeInfo.HasGetPrize = proto.Status;
            prizeInfo.ChooseItemId = proto.ItemId;
            // Fired on every record, even when status and choice are unchanged.
            EventModule.Ins.TriggerEvent(EventId.Charge_First_Reward_Status_Change, null, Id);
        }

        /// <summary>
        /// Keyed by the choice index; an existing entry is overwritten in place rather than
        /// replaced.
        /// </summary>
        public void SetChooseInfo(int day, int index, ItemProto itemProto)
        {
            ChargeFirstPrizeInfo prizeInfo = GetPrizeInfo(day, true);
            if (!prizeInfo.ChooseList.ContainsKey(index))
            {
                prizeInfo.ChooseList[index] = new CommonItemData();
            }
            prizeInfo.ChooseList[index].Id = itemProto.Id;
            prizeInfo.ChooseList[index].IntNum = itemProto.Count;
        }

        public void SetBuyTime(long time)
        {
            // The event fires only on an actual change of purchase time.
            if (BuyTime != time)
            {
                BuyTime = time;
                EventModule.Ins.TriggerEvent(EventId.Charge_First_BuyTime_Change, null, Id);
            }
        }

        //领取条件检查
        public bool CheckGetPrizeCondition(int day)
        {
            // Uses the same midnight-based unlock rule as HasPrizeCanGet but ignores claim state.
            // For example, day 0 returns true right after purchase.
            if (BuyTime <= 0)
            {
                return false;
            }
            System.DateTime date1 = System.DateTime.Now;
            System.DateTime date = TimeUtil.GetDateMs(BuyTime);
            date = date.Date;
            return date1 >= date.AddDays(day);
        }

        /// <summary>
        /// For example, with 2 entries, day 4 and isCreate true: count1 = 4 + 1 - 2 = 3, so three
        /// entries are added and index 4 is returned.
        /// </summary>
        public ChargeFirstPrizeInfo GetPrizeInfo(int day,bool isCreate = false)
        {
            if (day < prizeInfo.Count)
            {
                return prizeInfo[day];
            }
            if (isCreate)
            {
                int count1 = day + 1 - prizeInfo.Count;
                for (int n = 0; n < count1; n++)
                {
                    prizeInfo.Add(new ChargeFirstPrizeInfo());
                }
                return prizeInfo[day];
            }
            return null;
        }
    }

    public class ChargeFirstPrizeInfo
    {
        public long Exp { get; set; }
        public bool HasGetPrize { get; set; }
        public int ChooseItemId { get; set; }

        /// <summary>
        /// Returns the first choice whose Id equals ChooseItemId, or null when none matches.
        /// </summary>
        public CommonItemData ChooseItem
        {
            get
            {
                foreach (var itemKv in ChooseList)
                {
                    if (itemKv.Value.Id == ChooseItemId)
                    {
                        return itemKv.Value;
                    }
                }
                return null;
            }
        }
        public List<RewardItemData> RewardList = new List<RewardItemData>();
        public Dictionary<int, CommonItemData> ChooseList = new Dictionary<int, CommonItemData>();
        /// <summary>
        /// True when the day offers no choices at all; otherwise true only if ChooseItemId matches
        /// one of them.
        /// </summary>
        public bool HasChoose
        {
            get
            {
                if (ChooseList == null || ChooseList.Count == 0)
                {
                    return true;
                }

                return ChooseItem != null;
            }
        }

        public bool NotEmpty => RewardList.Count > 0 || ChooseList.Count > 0;
    }
}
