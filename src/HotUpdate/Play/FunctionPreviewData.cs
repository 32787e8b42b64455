/*
 * Tracks reward-claim progress for the function-preview feature (system 106) with one entry per
 * FunctionPreviewDB row. Entries are kept sorted by their table order, and most queries re-sort
 * before scanning. A scan walks the entries in that order and stops at the first one whose feature
 * is still locked or whose reward is still unclaimed. The same list drives the red-dot check, the
 * window's choice of which entry to show, and the decision to close the system once every reward
 * has been claimed. Initialize must run before the other members, because it creates the list.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 功能预览数据类
    /// </summary>
    public class FunctionPreviewData : ManagedSingleton<FunctionPreviewData>
    {
        /// <summary>
        /// 功能奖励领取状态数组
        /// </summary>
        List<FunctionPreviewInfo> infoList;
        /// <summary>
        /// 当前领取索引
        /// </summary>
        int curOrder { get; set; }
        /// <summary>
        /// 可领取下一个的索引
        /// </summary>
        int nextOrder { get; set; }

        /// <summary>
        /// The cursors start at 1, and the list is sized to the table. UpdateInfo skips a row whose
        /// order value already exists, so when two rows share an order, only the first one iterated
        /// gets an entry. The list is then sorted ascending, and the red-dot node is registered.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            Dictionary<int, FunctionPreviewDB> allSystem = DB.GetAll<FunctionPreviewDB>();
            curOrder = 1;
            nextOrder = 1;
            infoList = new List<FunctionPreviewInfo>(allSystem.Count);
            foreach (var functionDB in allSystem)
            {
                UpdateInfo(functionDB.Value.id, functionDB.Value.order);
            }

            SortInfo();
            InitHD();
        }

        public override void Clean()
        {
            infoList.Clear();
            base.Clean();
        }

        /// <summary>
        /// 获取当前可领奖功能索引
        /// </summary>
        public int GetCurRewardOrder()
        {
            // Picks the order value of the first entry that still needs attention, meaning it is
            // unlocked but unclaimed, or still locked. For example, with orders 1 (unlocked,
            // claimed), 2 (unlocked, unclaimed) and 3 (locked), the result is 2. If every entry is
            // unlocked and claimed, curOrder stays 0 and falls back to the last entry's order.
            SortInfo();
            curOrder = 0;
            for (int i = 0; i < infoList.Count; i++)
            {
                if (infoList[i].IsOpend && !infoList[i].IsReward)
                {
                    curOrder = infoList[i].Db.order;
                    break;
                }
                else if (!infoList[i].IsOpend)
                {
                    curOrder = infoList[i].Db.order;
                    break;
                }
            }

            if (curOrder == 0)
            {
                curOrder = infoList[infoList.Count - 1].Order;
            }

            return curOrder;
        }

        /// <summary>
        /// 获取下一个可领取的索引
        /// </summary>
        public int GetNextRewardOrder()
        {
            // Unlike GetCurRewardOrder, this ignores claim state and returns the order of the
            // first locked entry. When every entry is unlocked, it falls back to the last entry's
            // order.
            SortInfo();
            nextOrder = 0;
            if (infoList == null) return nextOrder;
            for (int i = 0; i < infoList.Count; i++)
            {
                if (!infoList[i].IsOpend)
                {
                    nextOrder = infoList[i].Db.order;
                    break;
                }

            }

            if (nextOrder == 0)
            {
                nextOrder = infoList[infoList.Count - 1].Order;
            }

            return nextOrder;
        }

        public void CheckIsClose()
        {
            // isEnd stays true only if every entry is both unlocked and claimed. In that case
            // system 106 is closed, which the window triggers whenever it is hidden.
            bool isEnd = true;
            SortInfo();
            if (infoList == null)
            {
                return;
            }
            foreach (FunctionPreviewInfo info in infoList)
            {
                if (!info.IsOpend)
                {
                    isEnd = false;
                    break;
                }
                else if (info.IsOpend && !info.IsReward)
                {
                    isEnd = false;
                    break;
                }
            }

            if (isEnd)
            {
                Singleton<SystemOpener>.Ins.CloseSystem(106);
            }
        }

        public FunctionPreviewInfo GetInfoByOrder(int order)
        {
            FunctionPreviewInfo info = null;
            if (infoList == null)
            {
                return null;
            }
            for (int i = 0; i < infoList.Count; i++)
            {
                // Matches on the cached Order copied from the table row, and returns null when no
                // entry has that order.
                if (infoList[i].Order == order)
                {
                    info = infoList[i];
                    break;
                }
            }

            return info;
        }

        public FunctionPreviewInfo GetInfoById(int id)
        {
            FunctionPreviewInfo info = null;
            for (int i = 0; i < infoList.Count; i++)
            {
                if (infoList[i].Id == id)
                {
                    info = infoList[i];
                    break;
                }
            }

            return info;
        }

        FunctionPreviewInfo UpdateInfo(int id, int order)
        {
            // An entry is created only when no existing entry has this order. The value returned
            // is the pre-existing entry, or null when a new one was just added.
            FunctionPreviewInfo info = GetInfoByOrder(order);
            if (info == null)
            {
                infoList.Add(new FunctionPreviewInfo(id));
            }

            return info;
        }

        public void InitPrizeStatus(bool[] status)
        {
            // Each position in the status array is used as a function-preview id and passed to
            // GetInfoById. Positions with no matching entry are ignored.
            for (int i = 0; i < status.Length; i++)
            {
                FunctionPreviewInfo info = GetInfoById(i);
                if (info != null)
                {
                    info.IsReward = status[i];
                }
            }
        }

        public void SetPrizeGet()
        {
            // Marks the entry at curOrder as claimed and increments curOrder by one. The next
            // lookup by order therefore targets the order value directly after it.
            FunctionPreviewInfo info = GetInfoByOrder(curOrder);
            if (info != null)
            {
                info.IsReward = true;
                curOrder++;
            }
        }

        void SortInfo()
        {
            if (infoList != null)
            {
                infoList.Sort(SortByOrder);
            }
        }

        int SortByOrder(FunctionPreviewInfo x, FunctionPreviewInfo y)
        {
            // Subtraction gives an ascending sort, so orders 3, 1, 2 become 1, 2, 3.
            return x.Db.order - y.Db.order;
        }

        private void InitHD()
        {
            // Red-dot node for system 106. Its state comes from CheckHd and is re-evaluated when a
            // prize is claimed, when a prize status arrives, or when a system opens or closes.
            long hdKeyFunctionPreview = HDManager.GetHDID(106);
            HDNode node = Singleton<HDManager>.Ins.GetHDNode(hdKeyFunctionPreview, true);
            //显示活动总红点
            node.SetFunc(CheckHd);
            node.RegisterEvent(EventId.System_PrizeGet);
            node.RegisterEvent(EventId.System_Function_Close);
            node.RegisterEvent(EventId.System_Function_Open);
            node.RegisterEvent(EventId.System_PrizeStatusGet);
        }

        /// <summary>
        /// 检查是否有可领取的奖励
        /// </summary>
        private bool CheckHd()
        {
            // Scans the entries in their last sorted order, and stops at the first locked one,
            // because later entries are not yet claimable. It returns true as soon as an unlocked
            // entry with an unclaimed reward is found.
            if (!Singleton<SystemOpener>.Ins.IsOpened(106, false)) return false;
            foreach (FunctionPreviewInfo info in infoList)
            {
                if (!info.IsOpend)
                {
                    break;
                }
                else if (!info.IsReward)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
