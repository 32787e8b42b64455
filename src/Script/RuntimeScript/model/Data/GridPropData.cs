/*
 * Describes a prop's footprint and the grids that must open before it can be taken. Init loads the
 * config row for PropId and reshapes PropArr into TempArr. AddGrid collects the covering grids,
 * IsCanOpen checks them, and SetTargetPropItem stores the PropItem the prop flies to.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using Game;
using Script.RuntimeScript.GameLogic;
using UnityEngine;

namespace Script.RuntimeScript.model.Data
{
    public class GridPropData
    {
        public int PropId;
        public int PropRows = 2;
        public int PropColumns = 2;

        public int PropDirection;

        public int[] PropArr;
        public int[,] TempArr;

        public bool AlreadyOpen { get; set; }

        public GridData ParentGird { get; set; }

        public DiggingItemList Config;
        private List<GridData> _needOpenGrids = new List<GridData>();

        private PropItem _targetPropItem;
        public PropItem TargetPropItem => _targetPropItem;

        private int Row;
        private int Col;
        
        /// <summary>
        /// PropArr must already hold at least PropRows × PropColumns values, or GetArray throws.
        /// </summary>
        public void Init(int propid, int row, int col)
        {
            PropId = propid;
            Row = row;
            Col = col;
            Config = GContext.container.Resolve<DiggingGameManager>().TableData.TbDiggingItemList.Get(PropId);
            TempArr = GetArray();
        }

        public void AddGrid(GridData grid)
        {
            // Duplicates are found through Equals, which GridData does not override, so only the
            // same instance counts as a duplicate.
            if (_needOpenGrids.IndexOf(grid) >= 0)
            {
                return;
            }
            DiggingGameManager.LogWarning("AddGridX::"+grid.Row+"  AddGridY::"+grid.Col);
            _needOpenGrids.Add(grid);
        }

        public void SetTargetPropItem(PropItem propItem)
        {
            _targetPropItem = propItem;
        }

        /// <summary>
        /// True only when every registered grid is open, and also true for an empty list; the
        /// answer is cached in AlreadyOpen.
        /// </summary>
        public bool IsCanOpen()
        {
            bool result = true;
            for (int i = 0; i < _needOpenGrids.Count; i++)
            {
                if (!_needOpenGrids[i].IsOpen)
                {
                    result = false;
                    AlreadyOpen = result;
                    return result;
                }
            }

            AlreadyOpen = result;
            return result;
        }

        /// <summary>
        /// Fills row by row: with 2 × 2, PropArr [a, b, c, d] gives temp[0,1] = b and temp[1,0] =
        /// c.
        /// </summary>
        private int[,] GetArray()
        {
            int[,] temp = new int[PropRows, PropColumns];
            for (int i = 0; i < PropRows; i++)
            {
                for (int j = 0; j < PropColumns; j++)
                {
                    temp[i, j] = PropArr[i * PropColumns + j];
                }
            }

            return temp;
        }
    }
}
