/*
 * Holds one dig scene's layout, loaded from JSON strings, and answers lookups on it. AnalysisData
 * deserialises the box position, broad, grid, prop and template data from the public JSON fields.
 * It then merges saved server grid state into the grids by Row and Col. The getters return the
 * stored arrays, not copies, and GetAllPropTempData picks one template list by index.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Script.RuntimeScript.model.Data
{
    public class DinggingSceneData
    {
        private Vector3 _taskBoxPositon = Vector3.zero;

        public string BoxPositionJson;

        public string AllBroadJson;

        public string AllPropJson;

        public string AllCubeJson;
        public string AllTempJson;
        BroadData[] _allBroadData;
        GridData[] _allGridData;
        PropData[] _allPropData;

        List<List<PropTempData>> _allPropTempData;

        /// <summary>
        /// The JSON fields must be set and serverGrid must not be null before this is called. Each
        /// grid first derives Row and Col from LocalPos, then takes IsOpen and hasClickCount from
        /// every server entry with the same Row and Col. With duplicate entries the last one wins,
        /// and unmatched grids keep their deserialised values. A server entry of Row 3, Col 2 and
        /// IsOpen 1 opens the grid at LocalPos (3, 2).
        /// </summary>
        public void AnalysisData(List<ServerGridData> serverGrid)
        {
            _taskBoxPositon = JsonConvert.DeserializeObject<Vector3>(BoxPositionJson);
            _allBroadData = JsonConvert.DeserializeObject<BroadData[]>(AllBroadJson);
            _allGridData = JsonConvert.DeserializeObject<GridData[]>(AllCubeJson);
            _allPropData = JsonConvert.DeserializeObject<PropData[]>(AllPropJson);
            _allPropTempData = JsonConvert.DeserializeObject<List<List<PropTempData>>>(AllTempJson);
            foreach (var grid in _allGridData)
            {
                grid.Init();
                for (int i = 0; i < serverGrid.Count; i++)
                {
                    if (serverGrid[i].Row == grid.Row  && serverGrid[i].Col == grid.Col)
                    {
                        grid.IsOpen = serverGrid[i].IsOpen == 1;
                        grid.hasClickCount = serverGrid[i].hasClickCount;
                    }
                }
            }
        }

        /// <summary>
        /// Empties only the grid and prop arrays; box position, broad and template data stay.
        /// </summary>
        public void Reset()
        {
            _allGridData = new GridData[0];
            _allPropData = new PropData[0];
        }

        /// <summary>
        /// Linear scan returning the first grid at that row and column, or null.
        /// </summary>
        public GridData GetGridData(int row, int col)
        {
            foreach (var grid in _allGridData)
            {
                if (grid.Row == row && grid.Col == col)
                {
                    return grid;
                }
            }

            return null;
        }

        public Vector3 GetTaskPosPositon()
        {
            return _taskBoxPositon;
        }

        public BroadData[] GetAllBroadData()
        {
            return _allBroadData;
        }

        public GridData[] GetAllGridData()
        {
            return _allGridData;
        }

        public PropData[] GetAllPropData()
        {
            return _allPropData;
        }

        /// <summary>
        /// Returns null when no templates are loaded. An index past the end is replaced by a random
        /// valid one: with 3 lists an index of 5 becomes 0, 1 or 2. A negative index is not
        /// remapped.
        /// </summary>
        public List<PropTempData> GetAllPropTempData(int index)
        {
            if (_allPropTempData == null || _allPropTempData.Count == 0)
            {
                return null;
            }
            if (index >= _allPropTempData.Count)
            {
                index = GetOnePropTempDataIndex();
            }
            return _allPropTempData[index];
        }

        public int GetOnePropTempDataIndex()
        {
            // The integer Random.Range excludes the maximum, giving 0 to Count − 1, so the list
            // must be loaded and non-empty.
            return UnityEngine.Random.Range(0, _allPropTempData.Count);
        }
    }
}
