/*
 * Single-selection list built on LoopScrollCellList. It registers DoItemInited as the
 * cell-initialized callback, so every bound cell gets click wiring, when a handler is set, and a
 * selection state matching SelectedId. SelectedId holds the selected item's index, or -1 for none,
 * and outlasts scrolling because cells take their state from it when rebound. Clicks go through
 * OnItemClicked, which deselects the previous cell, records the new index and data, and calls the
 * user handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.UIExtern
{
    public class NormalLoopScrollCellList : LoopScrollCellList
    {
        public int SelectedId { get; protected set; }
        private Func<LoopScrollCellItem, bool> itemClickFilter;
        private Action<LoopScrollCellItem> itemClickHandler;
        private bool reClick;
        private object lastData;

        public NormalLoopScrollCellList()
        {
            // Registered in the constructor, so it is in place before any data is set.
            SelectedId = -1;
            SetItemInitedCallback(DoItemInited);
        }

        /// <summary>
        /// 设置选种回调
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="filter"></param>
        public void SetItemClickCallback(Action<LoopScrollCellItem> callback, bool reClick = false,Func<LoopScrollCellItem, bool> filter = null)
        {
            // Only stored here; cells pick it up in DoItemInited, so cells already bound keep
            // their old wiring until they are rebound.
            itemClickHandler = callback;
            this.reClick = reClick;
            itemClickFilter = filter;
        }

        /// <summary>
        /// 设置为非选中状态
        /// </summary>
        public void SetUnSelected()
        {
            // The selected cell may be scrolled out of view; then only SelectedId is reset.
            var item = GetCellItem(SelectedId);
            if (item)
            {
                item.SetSelectedState(false);
            }

            SelectedId = -1;
        }

        /// <summary>
        /// 设置Cell的选中状态
        /// </summary>
        /// <param name="idx">选中的Cell的索引</param>
        /// <param name="invokeCallback">当选中状态改变时，是否执行回调</param>
        public void SetSelectedId(int idx, bool invokeCallback = true)
        {
            //处理上一个被选中的cell
            var preItem = GetCellItem(SelectedId);
            if (preItem)
            {
                // Selecting the same index again reapplies the selected state, which, with
                // invokeCallback, runs the click path once more.
                if (idx == SelectedId) //点击id不变，设置选中状态
                {
                    preItem.SetSelectedState(true, invokeCallback);
                }
                else //点击了不同的cell, 设置为非选中状态
                {
                    preItem.SetSelectedState(false);
                    var item = GetCellItem(idx);
                    if (item) //设置本次选中的cell为选中状态
                    {
                        item.SetSelectedState(true, invokeCallback);
                    }
                }
            }
            else
            {
                //不存在上一个已选中的cell， 设置选中的cell为选中状态
                var item = GetCellItem(idx);
                if (item) item.SetSelectedState(true, invokeCallback);
            }

            // Stored even when the target cell is not visible, so the cell shows as selected once
            // DoItemInited binds it.
            SelectedId = idx;
        }

        /// <summary>
        /// 刷新视野内的列表
        /// </summary>
        /// <param name="showCount">列表展示Cell个数</param>
        /// <param name="offset">列表偏移Cell个数</param>
        /// <param name="resetPos">是否重置列表</param>
        public void RefreshCells(int showCount, int offset = 0, bool resetPos = true)
        {
            ScrollRect2.SetCells(showCount, offset, resetPos);
        }

        /// <summary>
        /// 得到可视的所有孩子的CellItemDelagete
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public List<T> GetAllVisibleChildrensDelegate<T>() where T : LoopScrollCellItemDelegate
        {
            // GetComponentsInChildren skips inactive children by default, so only active cells are
            // collected.
            LoopScrollCellItem[] resultList =
                ScrollRect2.Content.transform.GetComponentsInChildren<LoopScrollCellItem>();

            List<T> resultDelegateList = new List<T>();
            for (int i = 0; i < resultList.Length; ++i)
            {
                // A null delegater is added as null; a delegate of another type throws
                // InvalidCastException.
                resultDelegateList.Add((T) resultList[i].delegater);
            }

            return resultDelegateList;
        }
        
        public Vector2 GetPrefabCellSize()
        {
            // Reads the prefab's sizeDelta, which equals its size only when its anchors are not
            // stretched.
            return ScrollRect2.prefabSource.prefabCell.GetComponent<RectTransform>().sizeDelta;
        }

        public override void Clear(bool destroyImme = true)
        {
            base.Clear(destroyImme);
            SelectedId = -1;
        }

        private void DoItemInited(LoopScrollCellItem cellItem)
        {
            // Without a handler, cells get no click wiring, so a filter alone has no effect. The
            // selection state below is applied with invokeCallback false, so rebinding a selected
            // cell does not count as a click.
            if (itemClickHandler != null)
            {
                cellItem.SetItemClickCallback(OnItemClicked, itemClickFilter);
            }

            //设置选中状态
            cellItem.SetSelectedState(SelectedId == cellItem.CellIdx, false);
        }

        //子节点被点击的时候调用的回调
        private void OnItemClicked(LoopScrollCellItem cellItem)
        {
            // The same index with the same data, compared by reference, is ignored unless reClick
            // is set. A new data object at the same index, for example after SetDataList, still
            // goes through.
            if (cellItem.CellIdx == SelectedId && cellItem.Data == lastData && !reClick)
            {
                return;
            }

            var selectedObj = GetCellItem(SelectedId);
            // The previous cell is deselected only for a different index, and only if it is
            // currently bound.
            if (cellItem.CellIdx != SelectedId)
            {
                if (selectedObj)
                {
                    selectedObj.SetSelectedState(false);
                }
            }

            SelectedId = cellItem.CellIdx;
            lastData = cellItem.Data;

            // The handler runs after SelectedId and lastData are updated, so it sees the new
            // selection.
            itemClickHandler?.Invoke(cellItem);
        }
    }
}
