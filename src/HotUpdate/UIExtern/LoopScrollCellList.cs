/*
 * MonoBehaviour front end over a LoopScrollRect on the same GameObject that feeds it a data list
 * and exposes cell lookup, scrolling and clearing. The data methods convert any typed list to
 * List<object>, hand it to the scroll rect with SetData and set totalCount. They differ in whether
 * the cells are then rebuilt: SetDataList refills from index 0, OnlySetData moves to a chosen
 * cell, and AddDataList and UpdateData leave the cells for the caller to refresh. An optional
 * panel is shown when the list is null or empty. OnItemInited relays each newly bound cell to a
 * registered callback.
 */
using AOT;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{

    /// <summary>
    /// 循环滚动单元列表, 展示大量对象
    /// </summary>
    public class LoopScrollCellList : MonoBehaviour
    {
        /// <summary>
        /// Fetched lazily and cached; Unity's null check fetches again if the cached component was
        /// destroyed. Returns null when no LoopScrollRect is attached.
        /// </summary>
        public LoopScrollRect ScrollRect2
        {
            get
            {
                if (!scrollRect2)
                {
                    scrollRect2 = GetComponent<LoopScrollRect>();
                }
                return scrollRect2;
            }
        }

        [Header("没内容时显示的面板")]
        [SerializeField]
        private GameObject emptyPanel;

        /// <summary>
        /// Object copy of the last list passed in; RefreshItem indexes into it, so it must be set
        /// before cells are refreshed.
        /// </summary>
        public List<object> DataList { get; set; }
        private Action<LoopScrollCellItem> itemInitedCallback;
        private LoopScrollRect scrollRect2;

        protected virtual void OnDestroy()
        {
            itemInitedCallback = null;
        }

        /// <summary>
        /// 设置Item逻辑代理
        /// </summary>
        /// <param name="delegater"></param>
        public void SetItemLogicDelegate(Func<LoopScrollCellItemDelegate> delegater)
        {
            ScrollRect2?.SetItemLogicDelegate(delegater);
        }

        /// <summary>
        /// 设置Cell创建的回调
        /// </summary>
        /// <param name="callback"></param>
        public void SetItemInitedCallback(Action<LoopScrollCellItem> callback)
        {
            itemInitedCallback = callback;
        }

        /// <summary>
        /// Virtual so subclasses can react to newly bound cells; by default it only relays to the
        /// callback set by SetItemInitedCallback.
        /// </summary>
        public virtual void OnItemInited(LoopScrollCellItem cellItem)
        {
            if (itemInitedCallback != null) itemInitedCallback(cellItem);
        }

        /// <summary>
        /// 展示Cell列表
        /// </summary>
        /// <param name="dataList">Cell数据集</param>
        public virtual void SetDataList<T>(List<T> dataList)
        {
            if (!ScrollRect2) return;

            // Null clears the cells and shows the empty panel, but DataList keeps its previous
            // value.
            if (dataList == null)
            {
                ScrollRect2.ClearCells(true);
                ShowEmptyPanel(true);
                return;
            }

            // ConvertAll builds a new List<object>, so later changes to the caller's list are not
            // seen until the next call.
            DataList = dataList.ConvertAll<object>(x => x);

            // Data is set before totalCount and the refill, so the cells rebuilt from index 0 bind
            // to the new list.
            ScrollRect2.SetData(DataList);
            ScrollRect2.totalCount = dataList.Count;
            ScrollRect2.RefillCells(0);
            ShowEmptyPanel(dataList.Count == 0);
        }

        /// <summary>
        /// 在原数据基础上添加
        /// </summary>
        /// <param name="dataList">Cell数据集</param>
        public virtual void AddDataList<T>(List<T> dataList)
        {
            if (!ScrollRect2) return;

            if (dataList == null)
            {
                ScrollRect2.ClearCells(true);
                ShowEmptyPanel(true);
                return;
            }

            // The incoming list replaces the old data without a refill, so the scroll position
            // stays; the caller redraws the cells (RefreshAllItem), as MainLayerReward does.
            DataList = dataList.ConvertAll<object>(x => x);

            ScrollRect2.SetData(DataList);
            ScrollRect2.totalCount = dataList.Count;
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void UpdateData<T>(List<T> dataList)
        {
            if (!ScrollRect2) return;

            // Unlike SetDataList, there is no null branch, the empty panel is left as it is, and
            // the cells are not rebuilt.
            DataList = dataList.ConvertAll<object>(x => x);

            ScrollRect2.SetData(DataList);
            ScrollRect2.totalCount = dataList.Count;
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void OnlySetData<T>(List<T> dataList, int index, Alignment moveType = Alignment.Top)
        {
            if (!ScrollRect2) return;

            DataList = dataList.ConvertAll<object>(x => x);

            ScrollRect2.SetData(DataList);
            ScrollRect2.totalCount = dataList.Count;
            // After the data swap, the cells are rebuilt around index, aligned according to
            // moveType.
            MoveToCell(index, moveType);
        }

        /// <summary>
        /// 刷新Item数据展示
        /// </summary>
        public void RefreshItem(LoopScrollCellItemDelegate item)
        {
            // Skips null delegates and indexes outside DataList, for example index 5 after the
            // list shrank to 3 items. DataList itself must not be null.
            if (item == null || item.CellIdx < 0 || item.CellIdx >= DataList.Count) return;
            // Goes through the cell rather than the delegate, so the cell's Data is updated before
            // the delegate's SetData runs.
            item.CellItem.SetData(DataList[item.CellIdx]);
        }
        
        /// <summary>
        /// 刷新Item数据展示
        /// </summary>
        public void RefreshAllItem()
        {
            var allItem = ScrollRect2.GetAllCellItemDelegate();
            foreach (var item in allItem)
            {
                // Cells whose index is beyond the current DataList are skipped.
                RefreshItem(item);
            }
        }
        
        /// <summary>
        /// 滚动到顶部
        /// </summary>
        public void LocateTop()
        {
            if (ScrollRect2.Content)
            {
                // Only y is reset to 0 and x is kept. StopMovement cancels any inertia that would
                // otherwise carry the content on.
                var pos = ScrollRect2.Content.anchoredPosition;
                ScrollRect2.Content.anchoredPosition = new Vector2(pos.x, 0);
                ScrollRect2.StopMovement();
            }
        }

        public LoopScrollCellItem GetCellItem(int idx)
        {
            return ScrollRect2.GetCellItem(idx);
        }

        public LoopScrollCellItemDelegate GetCellItemDelegate(int index)
        {
            return ScrollRect2.GetCellItemDelegate(index);
        }

        public List<LoopScrollCellItemDelegate> GetAllCellItemDelegate()
        {
            return ScrollRect2.GetAllCellItemDelegate();
        }

        /// <summary>
        /// 得到所有挂载依附cell的脚本
        /// </summary>
        /// <returns></returns>
        public List<LoopScrollCellItemDelegate> GetAllChildCellItemDelegate()
        {
            return ScrollRect2.GetAllChildCellItemDelegate();
        }

        public void SrollToCell(int idx, int speed = 1000, Action doneCallback = null)
        {
            if (ScrollRect2)
            {
                ScrollRect2.SrollToCell(idx, speed, doneCallback);
            }
        }
        
        public void MoveToCell(int idx, Alignment moveType = Alignment.Top)
        {
            // Any other Alignment value does nothing.
            switch (moveType)
            {
                case Alignment.Top:
                    ScrollRect2.RefillCells(idx);
                    break;
                case Alignment.Center:
                    ScrollRect2.RefillCellsFromCenter(idx);
                    break;
                case Alignment.Bottom:
                    ScrollRect2.RefillCellsFromEnd(idx);
                    break;
            }
        }
        public void StopScroll()
        {
            if (ScrollRect2)
            {
                ScrollRect2.StopMovement();
            }
        }

        public void RefreshScrollList()
        {
            if (ScrollRect2)
            {
                ScrollRect2.RefreshCells();
            }
        }

        public virtual void Clear(bool destroyImme = true)
        {
            if (ScrollRect2)
            {
                ScrollRect2.ClearCells(destroyImme);
            }

            // The panel and DataList are reset only if there was data; after an earlier Clear, the
            // cells are still cleared but the panel is left as it is.
            if (DataList != null)
            {
                DataList.Clear();
                DataList = null;
                ShowEmptyPanel(true);
            }
        }

        private void ShowEmptyPanel(bool isShow)
        {
            // A missing panel is allowed; the call then does nothing.
            if (emptyPanel == null) return;
            emptyPanel.SetActive(isShow);
        }
    }
}
