/*
 * Wraps one FunctionPreviewDB row with its claim flag, its reward list, and a readable description
 * of how its feature unlocks. SetId loads the row, caches its order, and rebuilds the rewards. The
 * constructor runs SetId, so Db, Order and RewardList are filled as soon as the object exists.
 * IsOpend reads the live unlock state from SystemOpener on every access rather than caching it.
 * GetDetailDes reads the linked SystemDB row and assembles localized text from an optional
 * secondary condition followed by the main condition.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FunctionPreviewInfo
    {
        public FunctionPreviewInfo(int id)
        {
            SetId(id);
        }
        public int Id { get; set; }
        /// <summary>
        /// 预览表数据
        /// </summary>
        public FunctionPreviewDB Db = null;
        /// <summary>
        /// 排序序号
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// 是否开启功能
        /// </summary>
        public bool IsOpend
        {
            // Queries SystemOpener on every access, so the value follows unlocks without being
            // stored here.
            get { return Singleton<SystemOpener>.Ins.IsOpened(Db.systemId, false); }
        }
        /// <summary>
        /// 是否领取该奖励
        /// </summary>
        public bool IsReward {get; set;}

        public List<CommonItemData> RewardList = new List<CommonItemData>();
        /// <summary>
        /// Replaces the id and the table row. Calling it again re-reads the table and rebuilds
        /// RewardList from scratch.
        /// </summary>
        public bool SetId(int id)
        {
            Id = id;
            Db = DB.Get<FunctionPreviewDB>(Id);
            Order = Db.order;
            GetRewardList();
            return true;
        }

        private void GetRewardList()
        {
            // Clears first, so repeated calls don't duplicate rewards. Item rewards are added
            // before currency rewards, and item counts are wrapped in BigInt while currency values
            // are assigned as they are.
            RewardList.Clear();
            if (Db.PRIZE_ItemStruct != null)
            {
                foreach (var item in Db.PRIZE_ItemStruct)
                {
                    RewardList.Add(new CommonItemData()
                    {
                        Id = item.Key,
                        BigNum = new BigInt(item.Value)
                    });
                }
            }

            if (Db.PRIZE_CurrencyStruct != null)
            {
                foreach (var currenct in Db.PRIZE_CurrencyStruct)
                {
                    RewardList.Add(new CommonItemData()
                    {
                        Id = currenct.Key,
                        BigNum = currenct.Value
                    });
                }
            }
        }
        
        public string GetDetailDes()
        {
            var systemDB = DB.Get<SystemDB>(Db.systemId);
            string des = string.Empty;
            // A non-zero secondary opening type adds a prefix for server days or login days, such
            // as an "open day 3 and" text ahead of the main condition. Other secondary types add
            // nothing.
            if (systemDB.openingType2 != 0)
            {
                SystemOpeningType systemOpeningType2 = (SystemOpeningType)systemDB.openingType2;
                switch (systemOpeningType2)
                {
                    case SystemOpeningType.ServerDays:
                        des += string.Format(Singleton<Lang>.Ins.Get("开服第{0}天且"), systemDB.openingParam2);
                        break;
                    case SystemOpeningType.LoginDays:
                        des += string.Format(Singleton<Lang>.Ins.Get("累计登陆第{0}天且"), systemDB.openingParam2);
                        break;
                    default:
                        break;
                }
            }
            // The main condition is chosen by the numeric opening type: 1 is level, 2 is a task's
            // index, 3 is a stage pair built from openingParam and extraArg, 6 is a dungeon, and 7
            // is awaken tier. Any other value leaves only the prefix, or an empty string.
            switch (systemDB.openingType)
            {

                case 1:
                    des += string.Format(Singleton<Lang>.Ins.Get("等级{0}级开启"), systemDB.openingParam);
                    break;
                case 2:
                    var taskDB = DB.Get<TaskDB>(systemDB.openingParam);
                    des += string.Format(Singleton<Lang>.Ins.Get("完成任务{0}开启"), taskDB.index);
                    break;
                case 3:
                    des += string.Format(Singleton<Lang>.Ins.Get("通关关卡{0}-{1}开启"), systemDB.openingParam, systemDB.extraArg);
                    break;
                case 6:
                    // The format that includes a layer number is used only when extraArg is
                    // positive.
                    string name = systemDB.extraArg > 0 ? "通关{0}第{1}层开启" : "通关{0}开启";
                    int systemId = ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(systemDB.openingParam);
                    if (systemId == -1)
                    {
                        // When the dungeon has no system id, this message is returned on its own,
                        // and any prefix already built is dropped.
                        return $"副本{systemDB.openingParam}没有系统ID，或者没有注册";
                    }
                    var dungeonSystemDB = DB.Get<SystemDB>(systemId);
                    des += string.Format(Singleton<Lang>.Ins.Get(name), Singleton<Lang>.Ins.DBGet(dungeonSystemDB.name), systemDB.extraArg);
                    break;
                case 7:
                    des += string.Format(Singleton<Lang>.Ins.Get("达到{0}阶觉醒开启"), systemDB.openingParam);
                    break;
            }

            return des;
        }
    }
}
