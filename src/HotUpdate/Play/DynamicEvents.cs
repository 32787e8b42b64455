/*
 * Keeps one EventCode per pair of event key and item id, building it on first request and caching
 * it so every later request for the same pair returns the same instance. The public string fields
 * are the keys callers pass to GetDynamicEvent. They are static, not const, so reassigning one
 * changes which cache bucket later requests use, while codes already made keep the old string.
 */
using HotUpdate.Event;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public static class DynamicEvents
    {
        /// <summary>
        /// The outer map is keyed by event key and the inner map by item id. Entries are only
        /// added, never removed, so the cache grows with each distinct pair requested.
        /// </summary>
        private static Dictionary<string, Dictionary<int, EventCode>> dynamicEvents = new Dictionary<string, Dictionary<int, EventCode>>();

        /// <summary>
        /// 背包道具数量改变的事件Key
        /// </summary>
        public static string BagItemChangeEventKey = "BagItemChange";

        /// <summary>
        /// 背包道具数量改变的事件Key。获取相同类型道具的changeEvent
        /// </summary>
        public static string BagItemTypeChangeEventKey = "BagItemChangeType";

        /// <summary>
        /// 货币改变的事件Key。获取指定道具的changeEvent
        /// </summary>
        public static string CurrencyChangeEventKey = "CurrencyChange";

        /// <summary>
        /// 觉醒道具改变的事件Key
        /// </summary>
        public static string AwakenEquipChangeEventKey = "AwakenEquipByIdx";

        /// <summary>
        /// 仙石改变的事件Key
        /// </summary>
        public static string ImmortalStoneChangeEventKey = "ImmortalStoneByIdx";

        /// <summary>
        /// 修行升级的事件Key
        /// </summary>
        public static string TrainUpgradeEventKey = "TrainUpgradeOk";

        /// <summary>
        /// 每日任务完成的事件Key
        /// </summary>
        public static string Target_DailyTaskChangeKey = "DailyTaskChange";

        /// <summary>
        /// 每日活跃度奖励领取的事件Key
        /// </summary>
        public static string Target_DailyPrizeGetKey = "DailyPrizeGet";

        /// <summary>
        /// 循环任务完成的事件Key
        /// </summary>
        public static string Target_LoopTaskChangeKey = "LoopTaskChange";

        /// <summary>
        /// 循环活跃度奖励领取的事件Key
        /// </summary>
        public static string Target_LoopPrizeGetKey = "LoopPrizeGet";

        /// <summary>
        /// 系统功能开启Key
        /// </summary>
        public static string SystemFunctionOpenKey = "SystemFunctionOpen";

        /// <summary>
        /// 模块初始化Key
        /// </summary>
        public static string ModuleInitializedEventKey = "Module_Initialized";

        /// <summary>
        /// 激活战将
        /// </summary>
        public static string EquipActiveKey = "EquipActive";

        /// <summary>
        /// 激活战将，同时也是系统广播事件，全服战将激活都会收到。适用于激活后的战将表现层处理，例如Notice
        /// </summary>
        public static string ActorActiveBroadcastKey = "ActorActiveBroadcast";

        /// <summary>
        /// 战将升级
        /// </summary>
        public static string ActorLevelUpgradeEventKey = "ActorLevelUpgrade";

        /// <summary>
        /// 战将升星
        /// </summary>
        public static string ActorStarUpgradeEventKey = "ActorStarUpgrade";

        /// <summary>
        /// 酒馆领取免费奖励
        /// </summary>
        public static string HirePrizeEventKey = "HirePrize";

        /// <summary>
        /// 酒馆招募战将
        /// </summary>
        public static string HireActorEventKey = "HireActor";

        /// <summary>
        /// 酒馆取消战将
        /// </summary>
        public static string HireCancelEventKey = "HireCancel";

        /// <summary>
        /// 冒险关卡奖励获取
        /// </summary>
        public static string DungeonGetEventKey = "DungeonGet";

        /// <summary>
        /// 冒险关卡奖励获取之后更新了关卡
        /// </summary>
        public static string DungenonFreshedEventKey = "DungenonFreshed";

        /// <summary>
        /// 装备激活
        /// </summary>
        public static string EquipCellActiveEventKey = "EquipCellActive";

        /// <summary>
        /// 装备穿戴
        /// </summary>
        public static string EquipCellPutOnEventKey = "EquipCellPutOn";

        /// <summary>
        /// 装备升级
        /// </summary>
        public static string EquipCellLvUpEventKey = "EquipCellLvUp";

        /// <summary>
        /// 装备强化
        /// </summary>
        public static string EquipCellStrengthEventKey = "EquipCellStrength";

        /// <summary>
        /// 装备合成
        /// </summary>
        public static string EquipCellComposeEventKey = "EquipCellCompose";

        /// <summary>
        /// These keys have no description but work like the others: pass one, together with an item
        /// id, to GetDynamicEvent.
        /// </summary>
        public static string MysteriousShopBuyEventKey = "MysteriousShopBuy";

        public static string ShopCommodityBuyEventKey = "ShopCommodityBuy";

        public static string SkillLevelChangeEventKey = "SkillLevelChange";

        /// <summary>
        /// Both levels are created lazily. A first call with ("CurrencyChange", 3) adds an empty
        /// inner map for that key and then an EventCode built from "CurrencyChange" and "3"; a
        /// second identical call returns that same object. Any int id works, so -1 becomes "-1",
        /// but a null key makes Dictionary.TryGetValue throw ArgumentNullException.
        /// </summary>
        public static EventCode GetDynamicEvent(string key, int itemId)
        {
            if (!dynamicEvents.TryGetValue(key, out var list))
            {
                list = new Dictionary<int, EventCode>();
                dynamicEvents.Add(key, list);
            }
            if (!list.TryGetValue(itemId, out var result))
            {
                // The item id goes into the EventCode as its decimal string; the int form is used
                // only as the inner map key.
                result = new EventCode(key, itemId.ToString());
                list.Add(itemId, result);
            }
            return result;
        }
    }
}
