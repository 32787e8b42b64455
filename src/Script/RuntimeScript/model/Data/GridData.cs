/*
 * Holds one grid cell's state: layout fields come from scene JSON, while IsOpen and hasClickCount
 * are the progress saved through ServerGridData.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Script.RuntimeScript.model.Data
{
    public class GridData
    {
        public int PropId;
        public bool IsBorder;
        public bool DoubleClick;
        public int ID = 1;
        public Vector3 LocalPos = Vector3.zero;
        public int Row;

        public int Col;

        public GridPropData ConfigData;
        public int hasClickCount;

        public bool IsOpen { get; set; }

        /// <summary>
        /// Row and Col are LocalPos x and y truncated toward zero, so (3.7, 2.0) gives Row 3, Col
        /// 2; lookups by row and column need this to run first.
        /// </summary>
        public void Init()
        {
            Row = (int)LocalPos.x;
            Col = (int)LocalPos.y;
        }

        /// <summary>
        /// Writes only the fields AnalysisData merges back, with IsOpen as 1 or 0.
        /// </summary>
        public string ToJson()
        {
            return new ServerGridData
            {
                Row = Row,
                Col = Col,
                IsOpen = IsOpen ? 1 : 0,
                hasClickCount = hasClickCount
            }.ToJson();
        }
    }
}
