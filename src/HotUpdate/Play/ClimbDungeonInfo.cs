/*
 * Tracks climb-tower progress: current layer, remaining entries, today's challenges and whether
 * the top layer is reached. Writing Layer also swaps db to that layer's ClimbMountainDB row, so db
 * follows Layer. On a win, UpdateData advances the layer. Once the layer passes the last row, it
 * clamps to the top and saves the ClimbMax setting as 1. CheckSelf reads that setting, so Set and
 * UpdateData pin the layer to the top once it is reached.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
namespace HotUpdate.Play
{
    /// <summary>
    /// 爬塔副本数据载体
    /// </summary>
    public class ClimbDungeonInfo : IDungeonInfo
    {
        //剩余次数
        public int times;

        //是否已达最高层
        public bool IsMaxLayer = false;

        public int challengeTimes;

        //副本类型
        public int Type { get; set; }

        //最近通关层数
        public int OpenLayer { get; set; }

        //目前层数  //部分系统有层级，需要关注到层级
        private int layer;
        public int Layer
        {
            get
            {
                return layer;
            }
            set
            {
                layer = value;
                // Every write, Layer++ included, reloads db for the new layer number.
                db = DB.Get<ClimbMountainDB>(ClimbMountainDB.GetId(layer));
            }
        }

        //副本Db
        public ClimbMountainDB db { get; set; }

        public List<ClimbMountainDB> allDB { get; set; }

        public ClimbDungeonInfo()
        {
            // db starts on the first table row and Type is read from it; allDB is then reversed,
            // last row first.
            allDB = DB.GetAll<ClimbMountainDB>().Values.ToList();
            db = allDB[0];
            allDB.Reverse();
            Type = db.BaseDungeonType;
            // The HD node is registered as soon as the object is built.
            RegisterHD();
        }

        public void Set(int layer, int times, int challengeTimes)
        {

            Layer = layer;
            this.times = times;
            this.challengeTimes = challengeTimes;
            // Runs after the server values are applied so a saved top state overrides the incoming
            // layer.
            CheckSelf();
        }

        /// <summary>
        /// 判断是否已达最高层
        /// </summary>
        public void CheckSelf()
        {
            var maxLayer = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.ClimbMax);
            IsMaxLayer = maxLayer == 1;
            if (IsMaxLayer)
            {
                // Treats the row count of the table as the highest layer.
                Layer = DB.GetAll<ClimbMountainDB>().Count;
            }
        }

        public CommonItemData GetPrize(ClimbMountainDB tempDB)
        {
            // An item prize is preferred; without an item struct the first currency entry is used.
            if (tempDB.PRIZE_ItemStruct != null)
            {
                return new CommonItemData(tempDB.PRIZE_ItemStruct.First().Key, tempDB.PRIZE_ItemStruct.First().Value);
            }
            return new CommonItemData(tempDB.PRIZE_CurrencyStruct1.First().Key, tempDB.PRIZE_CurrencyStruct1.First().Value);
        }

        public void Reset()
        {
            // The daily reset clears only challengeTimes; times is left as it is.
            challengeTimes = 0;
        }

        /// <summary>
        /// 挑战副本后调用
        /// </summary>
        public void UpdateData(bool succ)
        {
            if (succ)//副本挑战成功
            {
                //挑战次数增加
                challengeTimes++;
                //层数自增
                Layer++;

                if (times > 0)//副本次数减少
                    times--;
                //更新最近通关层级
                OpenLayer = Layer;
                //改变IsMaxLayer状态
                var count = DB.GetAll<ClimbMountainDB>().Count;
                // E.g. with 50 rows, winning on layer 50 makes Layer 51, which is clamped back to
                // 50, flags the top and saves the setting at once so CheckSelf keeps it.
                if (Layer > count)
                {
                    Layer = count;
                    IsMaxLayer = true;
                    ManagedSingleton<SettingData>.Ins.Set(SettingType.ClimbMax, 1, false);
                    ManagedSingleton<SettingData>.Ins.OnSaveData();
                }
            }
            else
            {
                // As in the boss dungeon, a loss costs an attempt only when BaseCostType is 1.
                if (db.BaseCostType == 1) //次数要扣
                {
                    //挑战次数增加
                    challengeTimes++;

                    if (times > 0)//副本次数减少
                        times--;
                }
            }
            // CheckSelf runs before the events so listeners see the pinned layer.
            CheckSelf();
            Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.Dungenon_Freshed, null, Type);
            Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, Type));
        }


        private void RegisterHD()
        {
            // The node is keyed by Type directly and its condition always returns false.
            HDNode mainLine = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)HDTreeId.Function, (long)HDHotsPointType.Root), HDManager.GetHDID((long)HDTreeId.Function, (long)Type), () =>
            {
                return false;
            });
        }
    }
}
