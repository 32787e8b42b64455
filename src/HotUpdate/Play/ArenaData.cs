/*
 * Holds the client's arena state: config rows read at start, counters sent by the server, the
 * matched opponent, battle records and rewards. Initialize reads the one ArenaDB and
 * ArenaMountainDB rows, parses the ticket price table, the ticket cost and the god attack table,
 * caches both reward tables, and subscribes to daily reset, hero and scene events. ArenaResponser
 * writes the server fields, and the buy popup and the hint node read them. DailyUpdate clears the
 * daily counters and adds free challenges up to a cap. CheckHD decides whether the arena hint node
 * is lit.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using Proto;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ArenaData : DataSingleton<ArenaData>
    {
        /// <summary>
        /// 挑战道具ID
        /// </summary>
        public int CostId { get; set; }
        
        /// <summary>
        /// 挑战道具个数
        /// </summary>
        public int CostNum { get; set; }

        /// <summary>
        /// 竞技场配置
        /// </summary>
        public ArenaDB ArenaDB { get; set; }
        
        /// <summary>
        /// 巅峰竞技场配置
        /// </summary>
        public ArenaMountainDB ArenaMountainDB { get; set; }
        
        /// <summary>
        /// 竞技赛季开始时间
        /// </summary>
        public long SeasonStartTime { get; set; }
        
        /// <summary>
        /// 挑战次数
        /// </summary>
        public int ChallengeTimes { get; set; }
        
        /// <summary>
        /// 免费次数
        /// </summary>
        public int FreeTimes { get; set; }
        
        /// <summary>
        /// 当日已经购买次数
        /// </summary>
        public int BuyCount { get; set; }

        /// <summary>
        /// 每日刷新次数
        /// </summary>
        public int FreeRefreshTimes { get; set; }
        
        /// <summary>
        /// 当日已购买匹配次数
        /// </summary>
        public int BuyRefreshTimes { get; set; }
        
        /// <summary>
        /// 匹配玩家列表
        /// </summary>
        public List<ArenaProto> ArenaProtoList { get; set; } = new List<ArenaProto>();
        
        /// <summary>
        /// 选择玩家
        /// </summary>
        public ArenaProto choosePlayer { get; set;}

        /// <summary>
        /// 个人积分
        /// </summary>
        public int Score { get; set; }
        
        /// <summary>
        /// 积分改变
        /// </summary>
        public int ChangeScore { get; set; }
        
        /// <summary>
        /// 挑战次数
        /// </summary>
        public int FightCount { get; set; }
        
        /// <summary>
        /// 挑战胜利次数
        /// </summary>
        public int FightWinCount { get; set; }
        
        /// <summary>
        /// 挑战记录列表
        /// </summary>
        public List<ArenaRecordProto> ArenaRecordList { get; set; }
        
        /// <summary>
        /// 挑战后获取的奖励
        /// </summary>
        public List<CommonItemData> ItemDatas { get; set; } = new List<CommonItemData>();
        
        /// <summary>
        /// 购买消耗次数列表
        /// </summary>
        public int[] BuyCostCount  { get; set; }
        
        /// <summary>
        /// 神话加攻列表
        /// </summary>
        public List<int[]> AddGodAttackPer { get; set; } = new List<int[]>();
        
        /// <summary>
        /// 赛季奖励表
        /// </summary>
        public List<ArenaSeasonRankAwardDB> SeasonPrizeDB { get; set; }
        /// <summary>
        /// 每日奖励表
        /// </summary>
        public List<ArenaDayRankAwardDB> DayPrizeDB { get; set; }
        
        /// <summary>
        /// 赛季结束时间
        /// </summary>
        public long FightTime { get; set; }
        /// <summary>
        /// Heroes of faction 1 with the hero unit type that entered view, keyed by actorId. The
        /// dictionary is emptied whenever the scene changes.
        /// </summary>
        public Dictionary<int,HeroData> ActorsData = new Dictionary<int, HeroData>();



        public override void Clean()
        {
            base.Clean();
            EventModule.Ins.RemoveEvent(EventId.DailyReset_System, DailyUpdate);
        }

        public override void Initialize()
        {
            base.Initialize();
            // Only the first row of each table is used. A table must have at least one row, or
            // First throws.
            ArenaDB = DB.GetAll<ArenaDB>().Values.First();
            ArenaMountainDB = DB.GetAll<ArenaMountainDB>().Values.First();
            // Price of each ticket purchase, indexed by how many were already bought today.
            BuyCostCount = ArenaDB.buyCostCount.ToIntArr();
            // COST_item is parsed as [itemId, count]: the ticket item, and how many of them one
            // challenge uses, which CheckHD compares against.
            int[] costItem = ArenaMountainDB.COST_item.ToIntArr();
            CostId = costItem[0];
            CostNum = costItem[1];
            // addGodAttackPer holds '_'-separated entries. Each one becomes an int array whose
            // second element is multiplied by 100; for example, an entry parsed as {3,5} is stored
            // as {3,500}.
            var addGodAttack = ArenaMountainDB.addGodAttackPer.Split("_");

            foreach (var s in addGodAttack)
            {
                var attack = s.ToIntArr();
                attack[1] *= 100;
                AddGodAttackPer.Add(attack);
            }

            SeasonPrizeDB = DB.GetAll<ArenaSeasonRankAwardDB>().Values.ToList();
            DayPrizeDB = DB.GetAll<ArenaDayRankAwardDB>().Values.ToList();
            
            // 每日重置事件
            EventModule.Ins.WatchEvent(EventId.DailyReset_System, DailyUpdate);
            // Hero_EnterView goes to the hiding handler, while the SavageLand enter-view event
            // fills ActorsData.
            EventModule.Ins.WatchEvent(Events.Hero_EnterView, OnHideOtherHero);
            EventModule.Ins.WatchEvent(EventId.SavageLand_Actor_Enter_View, OnHeroEnterView);
            EventModule.Ins.WatchEvent(Events.Scene_Change, ClearActor);
            //设置后端热点
            InitHD();
        }

        public void ClearActor()
        {
            ActorsData.Clear();
        }
        
        void OnHeroEnterView(object data)
        {
            var hero = data as HeroData;
            // Only the first HeroData seen for an actorId is kept, and only when it is faction 1
            // and has the hero unit type.
            if (!ActorsData.ContainsKey(hero.actorId) && hero.faction == 1 && hero.unitType == (int)UnitType.Hero)
            {
                ActorsData.Add(hero.actorId, hero);
            }
        }

        void OnHideOtherHero(object data)
        {
            var hero = data as HeroData;
            // While the map is an arena, player-type units that are not faction 1 are hidden as
            // soon as they enter view.
            if(hero.faction != 1 && hero.unitType == (int)UnitType.Player && SceneModule.Ins.MapType == MapTypeEnum.Arena)
            {
                hero.SetActive(false);
            }
        }

        /// <summary> 赛季奖励 </summary>
        public ArenaSeasonRankAwardDB GetSeasonPrizeDbByRank(int rank)
        {
            foreach (var db in SeasonPrizeDB)
            {
                // ranks is stored as "low=high" and both ends count. For example, "4=10" matches
                // ranks 4 to 10. The first matching row in list order is returned, and null is
                // returned when no row matches.
                int[] arr = db.ranks.ToIntArr('=');
                if (arr[0] <= rank && rank <= arr[1])
                {
                    return db;
                }
            }
            
            return null;
        }
        /// <summary> 每日奖励 </summary>
        public ArenaDayRankAwardDB GetDayPrizeDbByRank(int rank)
        {
            foreach (var db in DayPrizeDB)
            {
                // Uses the same inclusive "low=high" rule as the season table. The first match
                // wins, and null is returned when nothing matches.
                int[] arr = db.ranks.ToIntArr('=');
                if (arr[0] <= rank && rank <= arr[1])
                {
                    return db;
                }
            }
            
            return null;
        }

        public void DailyUpdate()
        {
            // Challenge, refresh and purchase counters go back to zero. Free challenges build up
            // day to day but are capped; for example, FreeTimes 3 plus free 5 gives 8, which an
            // addMax of 6 cuts to 6.
            ChallengeTimes = 0;
            BuyRefreshTimes = 0;
            BuyCount = 0;
            FreeTimes += ArenaMountainDB.free;
            if (FreeTimes > ArenaMountainDB.addMax)
            {
                FreeTimes = ArenaMountainDB.addMax;
            }

            // Free refreshes build up and are capped the same way, using ArenaDB's
            // freeRefreshTimes and addRefreshMax.
            FreeRefreshTimes += ArenaDB.freeRefreshTimes;
            if (FreeRefreshTimes > ArenaDB.addRefreshMax)
            {
                FreeRefreshTimes = ArenaDB.addRefreshMax;
            }
        }

        #region 后端热点
        /// <summary>
        /// 初始化后端热点
        /// </summary>
        private void InitHD()
        {
            // The parent hint node is created if it does not exist, so the arena child node below
            // can be added under it.
            if (HDManager.Ins.GetHDNode(HDManager.GetHDID(3L)) == null)
                HDManager.Ins.AddNode(HDManager.GetHDID(147L), HDManager.GetHDID(3L));

            HDNode arenaHD = HDManager.Ins.GetHDNode(HDManager.GetHDID(3L, 0L));
            if (arenaHD == null)
                arenaHD = HDManager.Ins.AddNode(HDManager.GetHDID(3L), HDManager.GetHDID(3L, 0L));
            // CheckHD computes the node's state. It is checked again when arena data arrives, when
            // a battle finishes and when the ticket item count changes, and FreshState checks it
            // once right now.
            arenaHD.SetFunc(CheckHD);
            arenaHD.RegisterEvent(EventId.ArenaGetOk);
            arenaHD.RegisterEvent(EventId.ArenaFinished);
            
            arenaHD.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, CostId));
            arenaHD.FreshState();
        }
        
        public bool CheckHD()
        {
            // A challengeMax of 0 means there is no cap. Under the cap, the node is lit when a
            // free challenge is left or when the player holds at least CostNum ticket items.
            if (ArenaMountainDB.challengeMax == 0 || ChallengeTimes < ArenaMountainDB.challengeMax)
            {
                //免费次数
                if (FreeTimes > 0)
                    return true;
                
                //游戏币
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(CostId) >= CostNum)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
