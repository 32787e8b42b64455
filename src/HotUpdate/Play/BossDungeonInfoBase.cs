/*
 * Holds one player's state for a boss dungeon type: remaining entries, challenges done today,
 * entry cost item and count, and prize id. Limits come from the MapBaseDB that db returns through
 * GetCurDB. The base returns null there, so Reset, CheckHD and a lost UpdateData need a subclass
 * override. UpdateData spends an attempt and fires the refresh events. RegisterHD, for subclasses
 * to call, attaches CheckHD to an HD node that re-runs on those events, on changes to the cost
 * item's bag count and on daily reset.
 */
using System.Collections.Generic;
using AOT;
namespace HotUpdate.Play
{
    /// <summary>
    /// 首领副本数据类  
    /// </summary>
    public class BossDungeonInfoBase : IDungeonInfo
    {
        //剩余次数
        public int times;

        //挑战次数
        public int challengeTimes;

        //消耗Id
        public int costId;

        //消耗数量
        public int costNum;

        //奖励id
        public int prizeId;

        //开启时间
        public long startTime;
        //副本类型
        public int Type { get; set; }

        //副本Db
        public MapBaseDB db => GetCurDB();

        //目前层数  //部分系统有层级，需要关注到层级
        public int Layer { get; set; }

        /// <summary>
        /// 每日重置
        /// </summary>
        public virtual void Reset()
        {
            // Adds the daily free count and caps the total at BaseAddMax, so unused entries carry
            // over only up to the cap; e.g. times 3, BaseFree 2, BaseAddMax 4 gives 4.
            times += db.BaseFree;
            if (times > db.BaseAddMax)
            {
                times = db.BaseAddMax;
            }
            challengeTimes = 0;
        }

        //获得奖励list
        public virtual List<CommonItemData> GetPrizeList(int level)
        {
            return null;
        }

        /// <summary>
        /// Returns null here; the members that read db rely on a subclass overriding this.
        /// </summary>
        public virtual MapBaseDB GetCurDB()
        {
            return null;
        }

        public virtual List<BigInt> GetAllHurt()
        {
            return null;
        }

        public virtual BigInt GetMaxHurt()
        {
            return null;
        }

        //获得层级信息
        public virtual int GetLayer()
        {
            // Dungeons without layers report layer 1.
            return 1;
        }

        //获得两个禁用的种族
        public virtual int[] GetForBidRace()
        {
            return null;
        }

        /// <summary>
        /// 挑战副本后调用
        /// </summary>
        public void UpdateData(bool succ)
        {


            // A win costs one challenge and, while any remain, one entry; times never drops below
            // zero.
            if (succ)//副本挑战成功
            {
                //挑战次数增加
                challengeTimes++;

                if (times > 0)//副本次数减少
                    times--;
            }
            else
            {
                // A loss costs an attempt only when the row's BaseCostType is 1; any other value
                // makes a failed run free.
                if (db.BaseCostType == 1) //次数要扣
                {
                    //挑战次数增加
                    challengeTimes++;

                    if (times > 0)//副本次数减少
                        times--;
                }
            }

            // Both the fixed refresh event, carrying Type, and the per-type dynamic event fire, so
            // listeners of either kind refresh, including the node added by RegisterHD.
            Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.Dungenon_Freshed, null, Type);
            Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, Type));
        }

        protected void RegisterHD()
        {
            // Adds a node under the function root, keyed by the system id that DungeonModule maps
            // this Type to, with CheckHD as its condition.
            HDNode mainLine = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)HDTreeId.Function, (long)HDHotsPointType.Root), HDManager.GetHDID((long)ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(Type)), () =>
            {
                return CheckHD();
            });

            // The node re-evaluates when any of these fire: the dungeon-get event for this type, a
            // bag change of the cost item, daily reset, this dungeon's refresh, or its system
            // opening.
            mainLine.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, Type));
            mainLine.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, costId));
            mainLine.RegisterEvent(EventId.DailyReset_Hero);
            mainLine.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, Type));
            mainLine.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(Type)));
        }

        private bool CheckHD()
        {
            // A BaseChallengeMax of 0 means no challenge cap; otherwise reaching the cap turns the
            // node off even with entries or items left.
            if (db.BaseChallengeMax != 0)
            {
                if (challengeTimes >= db.BaseChallengeMax)
                {
                    return false;
                }
            }

            // Below the cap, a free entry or at least costNum of the cost item in the bag is
            // enough to return true.
            if (times > 0)
                return true;
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costId) >= costNum)
                return true;

            return false;
        }
    }
}
