/*
 * Tracks one decoration entry (a photo frame, head frame or bubble) built from a table row: its
 * activation state, its clamped level and whether it should show an HD flag. CostNum is recomputed
 * on every read from Level and PhotoFrameData's cost rows. For non-head entries, IsHD compares
 * CostNum with the bag count of db.itemId. Every instance subscribes to bag-change events in its
 * constructor and raises RoleBase_DecotationInfoGetOk when its own cost item changes.
 */
using HotUpdate.Event;

using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;
using AOT;

namespace HotUpdate.Play
{
    public class DecorationInfo
    {
        public int[] Cost_Item { get; set; }
        public int Id { get; set; }
        public long HDID { get; set; }
        public DecorationType type { get; set; }
        public int ActState = 3; //0已经激活 2 可激活 3 未激活
        private long costNum = 0;
        /// <summary>
        /// Each read calls SetCostNum first, so the value follows the current Level and is never
        /// cached between reads.
        /// </summary>
        public long CostNum
        {
            get
            {
                SetCostNum();
                return costNum;
            }
        }

        public DecorationBaseDB db { get; set; }
        /// <summary>
        /// Head entries return the flag stored by the setter, while other types ignore it and
        /// compute from the bag. Example: Level 1, MaxLevel 3, a level-2 cost of 10 and 12 items in
        /// the bag give true; at Level 3 the result is false.
        /// </summary>
        public bool IsHD
        {
            get
            {
                if (type == DecorationType.Head) return isHd;
                if (level >= MaxLevel) return false;

                if (type != DecorationType.Head)
                {
                    if (BagData.Ins.GetBagItemCount(db.itemId) >= CostNum) return true;
                    return false;
                }
                return false;
            }
            set
            {
                isHd = value;
            }
        }

        private bool isHd = false;
        private int level = 0;
        /// <summary>
        /// 当前属性阶级
        /// </summary>
        public int Level
        {
            get { return level; }
            // Clamping keeps Level within 0..MaxLevel, so a level of 7 with MaxLevel 5 is stored
            // as 5.
            set { level = Mathf.Clamp(value, 0, MaxLevel); }
        }

        public int MaxLevel { get; set; }
        private List<int[]> costParam = null;
        /// <summary>
        /// 合成道具消耗参数
        /// </summary>
        public List<int[]> CostParam
        {
            get
            {
                // Parsed once from db.cost_ratio, with '_' separating groups and '=' separating
                // numbers, so "1=2_3=4" gives {1,2} and {3,4}.
                if (costParam == null)
                {
                    costParam = new List<int[]>();
                    var str_Array = db.cost_ratio.Split('_');
                    costParam = str_Array.Select(x => StringExtensions.ToIntArr(x, '=')).ToList();
                }
                return costParam;
            }
        }

        public DecorationInfo()
        {
            // OnCostItemChange reads the event payload as a list of changed item ids.
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnCostItemChange, -1);
        }

        /// <summary>
        /// 获取属性描述
        /// </summary>
        /// <returns></returns>
        public List<string> GetAttStr(int curLevel)
        {
            List<string> strings = new List<string>();
            // Level 0 is read as level 1 because PhotoFrameData.GetAttr indexes rows by level - 1.
            int l_value = curLevel == 0 ? 1 : curLevel;
            foreach (var item in PhotoFrameData.Ins.GetAttr(db.attrIndex, l_value))
            {
                strings.Add(AttrUtils.GetAttrName(item.Key) + "<color=#EB8500>" + AttrUtils.GetAttrValueStr(item.Key, item.Value, true) + "</color>");
            }
            return strings;
        }
        public Dictionary<int, BigInt> GetAttr(int curLevel)
        {
            int l_value = curLevel == 0 ? 1 : curLevel;
            return PhotoFrameData.Ins.GetAttr(db.attrIndex, l_value);
        }
        public void InitHD()
        {
            if (type != DecorationType.Head)
            {
                if (BagData.Ins.GetBagItemCount(db.itemId) >= CostNum)
                {
                    IsHD = true;
                }
            }
        }
        private void OnCostItemChange(object data)
        {
            // Entries at MaxLevel, or whose attrIndex has no cost rows, have CostNum 0 and raise
            // no event.
            if (CostNum <= 0) return;
            if ((data as List<int>).Contains(db.itemId)) //道具时
            {
                if (BagData.Ins.GetBagItemCount(db.itemId) >= CostNum)
                {
                    IsHD = true;
                }
                Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBase_DecotationInfoGetOk);
            }
        }
        private void SetCostNum()
        {
            // The cost is for reaching the next level. Level 2 reads the level-3 row, which is
            // index 2 of the attrIndex group.
            if (level < 0 || level >= MaxLevel)
            {
                costNum = 0;
                return;
            }
            int l_level = level + 1;
            costNum = PhotoFrameData.Ins.GetCostCount(db.attrIndex, l_level);
        }
    }
}
