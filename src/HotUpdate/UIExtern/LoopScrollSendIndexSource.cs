/*
 * Data source that binds a cell by its position in a shared object list. For a valid index, it
 * sets the cell's index and data, registers the cell, then reports it to the scroll rect's cell
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.UIExtern
{
    /// <summary>
    ///     简单bind数据
    /// </summary>
    public class LoopScrollSendIndexSource : LoopScrollDataSource
    {
        public List<object> DataList { get; private set; }

        public override void ProvideData(Transform transform, int idx, LoopScrollRect scrollRect)
        {
            //处理异常
            if (DataList == null || DataList.Count <= idx || idx < 0) return;
            // A null list, an index out of range, or a transform without LoopScrollCellItem leaves
            // the cell untouched.
            var item = transform.GetComponent<LoopScrollCellItem>();
            if (item)
            {
                // Index and data are set before OnItemInited, so its handlers can read CellIdx and
                // Data.
                item.Init(idx);
                item.SetData(DataList[idx]);
                item.OnRegister();
                scrollRect.ScrollCellList?.OnItemInited(item);
            }
        }

        public void SetDataList(List<object> dataList)
        {
            // Stores the reference, not a copy.
            this.DataList = dataList;
        }

        /// <summary>
        ///     回收数据
        /// </summary>
        public void Clear()
        {
            this.DataList = null;
        }
    }
}
