using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// Coordinate definition (x, y, z, right-hand coordinate system)
    /// 坐标定义为(x, y, z, 右手坐标系)
    /// </summary>
    public class MapData
    {
        #region private const
        private const int COST_STRAIGHT = 10;
        private const int COST_DIAGONAL = 14;
        private const int HEAD_SIZE = 6;//头字节
        #endregion

        #region private filed
        private byte[] bytes;

        private bool inited = false;
        #endregion

        #region public properties
        public int Row { get; private set; }
        public int Cell { get; private set; }
        #endregion

        #region public methods
        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="bytes">包含头的byte[]</param>
        public void Initialize(byte[] bytes)
        {
            // The buffer is held by reference, not copied. It needs a 6-byte header, with Row as a
            // big-endian int16 at offset 2 and Cell at offset 4, followed by Row*Cell mark bytes.
            this.bytes = bytes;
            this.inited = true;
            Row = ByteUtility.ToInt16(bytes, 2, false);
            Cell = ByteUtility.ToInt16(bytes, 4, false);
        }

        /// <summary>
        /// 清空地图数据
        /// </summary>
        public void Clear()
        {
            inited = false;
            bytes = null;
        }

        /// <summary>
        /// 指定位置的数据是否存在
        /// </summary>
        /// <param name="x">地图x</param>
        /// <param name="y">地图y</param>
        /// <returns>存在/不存在</returns>
        public bool IsBeing(int x, int y)
        {
            return x >= 0 && x < Cell && y >= 0 && y < Row;
        }

        /// <summary>
        /// 获取指定位置点的地图标记
        /// </summary>
        /// <param name="x">地图x</param>
        /// <param name="y">地图y</param>
        /// <returns>地图标记</returns>
        public int GetPointMark(int x, int y)
        {
            if (inited && IsBeing(x, y))
            {
                // Marks are row-major with x fastest, after the header.
                return (int)(bytes[HEAD_SIZE + y * this.Cell + x]);
            }
            // Uninitialised data or an out-of-grid point reads as mark 1, so it counts as blocked.
            return 1;
        }

        /// <summary>
        /// 判断指定地图坐标点是否为障碍
        /// </summary>
        /// <param name="x">地图坐标x</param>
        /// <param name="y">地图坐标y</param>
        /// <returns>是否为障碍</returns>
        public bool IsBlock(int x, int y)
        {
            return (GetPointMark(x, y) & 1) > 0;
        }

        /// <summary>
        /// 判断指定地图坐标点是否为安全区(桥下)
        /// 桥下属于障碍物，但是允许通过
        /// </summary>
        /// <param name="x">地图坐标x</param>
        /// <param name="y">地图坐标y</param>
        /// <returns>是否是安全区(桥下)</returns>
        public bool IsSafeArea(int x, int y)
        {
            return (GetPointMark(x, y) & 2) > 0;
        }

        /// <summary>
        /// 获得地图块通行优先级
        /// </summary>
        /// <param name="x">地图坐标x</param>
        /// <param name="y">地图坐标y</param>
        /// <returns>通行优先级</returns>
        public int GetSerial(int x, int y)
        {
            // The high nibble holds the priority, 0–15. The low bits 1 and 2 are the block and
            // safe-area flags.
            return GetPointMark(x, y) >> 4;
        }
        #endregion
    }
}
