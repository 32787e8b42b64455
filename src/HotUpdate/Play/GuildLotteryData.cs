/*
 * Holds the client-side state of the guild lottery: pool money, draws used, the latest draw
 * results and a count table keyed by lottery type. SetLotteryInfo and LotteryPrizeGet update the
 * table. GetLettryResult turns drawn values into a result class, and IsBetterLast compares the
 * current result with a saved copy. Initialize registers a HDManager node whose check,
 * CheckGuildLotteryHD, reads guild membership and PrizeStatus.
 */
using AOT;
using HotUpdate.Event;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class GuildLotteryData : DataSingleton<GuildLotteryData>
    {
        /// <summary>
        /// 奖池金额
        /// </summary>
        public long LastPoolMoney { get; set; } = 0;

        /// <summary>
        /// 抽奖次数
        /// </summary>
        public int LotteryCount { get; set; } = 0;

        /// <summary>
        /// 当前可抽奖次数
        /// </summary>
        public int HoldLotteryCount => ManagedSingleton<GuildInfoData>.Ins.GuildDB.rollCount - LotteryCount;

        /// <summary>
        /// 是否有新奖励
        /// </summary>
        public bool PrizeStatus { get; set; } = false;
        /// <summary>
        /// -1 means no result yet; LotteryPrizeGet uses this value as the key into
        /// GuildLotteryInfoDict.
        /// </summary>
        public int LotteryResult { get; set; } = -1;
        /// <summary>
        /// Saved earlier result that IsBetterLast compares against LotteryResult.
        /// </summary>
        public int LotteryResultCopy { get; set; } = -1;
        public List<int> GuildLotteryBoxsResult { get; set; }
        /// <summary>
        /// IsBetterLast treats a null or empty list here as having no earlier draw to compare with.
        /// </summary>
        public List<int> GuildLotteryBoxsCloneResult { get; set; }
        /// <summary>
        /// Entries are created only in SetLotteryInfo, one per lottery type.
        /// </summary>
        public Dictionary<int, GuildLotteryInfo> GuildLotteryInfoDict { get; set; } = new Dictionary<int, GuildLotteryInfo>();

        public override void Initialize()
        {
            base.Initialize();
            InitHd();
        }

        /// <summary>
        /// Marks a prize as pending and adds one to the count of the type equal to LotteryResult;
        /// if that type has no entry, only the flag is set.
        /// </summary>
        public void LotteryPrizeGet()
        {
            PrizeStatus = true;
            if (GuildLotteryInfoDict.TryGetValue(LotteryResult, out var guildLotteryInfo))
            {
                guildLotteryInfo.count++;
            }
        }

        /// <summary>
        /// The first call for a type creates its entry with the matching GuildLotteryDB row. Every
        /// call then overwrites count, so repeated calls keep the latest value rather than a sum.
        /// </summary>
        public void SetLotteryInfo(int type, int count)
        {
            if (!GuildLotteryInfoDict.TryGetValue(type, out var guildLotteryInfo))
            {
                guildLotteryInfo = new GuildLotteryInfo(type, DB.Get<GuildLotteryDB>(type));
                GuildLotteryInfoDict.Add(type, guildLotteryInfo);
            }
            guildLotteryInfo.count = count;
        }

        /// <summary>
        /// 是否优于上次结果
        /// </summary>
        /// <returns></returns>
        public bool IsBetterLast()
        {
            if (GuildLotteryBoxsCloneResult == null || GuildLotteryBoxsCloneResult.Count == 0)
            {
                return false;
            }
            // A higher value counts as better: a copy of 2 and a current result of 3 return true,
            // and equal values return false.
            if (LotteryResultCopy < LotteryResult)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the first three values: all equal to zero gives 0, all equal but non-zero gives 1,
        /// exactly two zeros gives 2, exactly one zero gives 3, three distinct values give 5, and
        /// anything else gives 4. So [0,0,3] gives 2 and [2,2,5] gives 4. The list needs at least
        /// three elements, and the zero count covers the whole list.
        /// </summary>
        public int GetLettryResult(List<int> list)
        {
            if (list[1] == list[2] && list[0] == list[2])
            {
                if (list[1] == 0)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                var tempInt = 0;
                foreach (var val in list)
                {
                    if (val == 0)
                    {
                        tempInt += 1;
                    }
                }
                if (tempInt == 2)
                {
                    return 2;
                }
                else if (tempInt == 1)
                {
                    return 3;
                }

                if (list[1] != list[2] && list[0] != list[2] && list[0] != list[1])
                {
                    return 5;
                }
            }
            return 4;
        }

        private void InitHd()
        {
            // The node is built from HD ids 69 and 74 with CheckGuildLotteryHD as its check, and
            // is tied to the guild fetch, lottery, prize collect and guild leave events.
            var preNode = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(69), HDManager.GetHDID(74), CheckGuildLotteryHD);
            preNode.RegisterEvent(EventId.Guild_Get_Ok);
            preNode.RegisterEvent(EventId.Guild_Lottery_Ok);
            preNode.RegisterEvent(EventId.Guild_Lottery_Prize_Get_Ok);
            preNode.RegisterEvent(EventId.Guild_Leave_Ok);
        }

        public bool CheckGuildLotteryHD()
        {
            var res = false;
            // A null guild ID means the player is not in a guild, so the result stays false.
            if (ManagedSingleton<GuildInfoData>.Ins.ID != null)
            {
                if (PrizeStatus)
                {
                    return false;
                }

                // PrizeStatus is already false at this point, so this holds whatever
                // HoldLotteryCount is; the result is true for any guild member with no pending
                // prize.
                if (HoldLotteryCount > 0 || !PrizeStatus)
                {
                    res = true;
                }
            }
            return res;
        }
    }
}
