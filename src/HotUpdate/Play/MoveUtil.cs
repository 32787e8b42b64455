/*
 * Provides path and movement math on the map grid. World (server) positions become grid cells by
 * subtracting SceneController's OriginPosServer and flooring, and grid points go back by adding
 * it. FindPath runs AStar within one area serial. When start and end lie in different areas, it
 * first finds a chain of jump points through jumpPointMaps and targets the first of them.
 * InitJumpPoint must fill jumpPointMaps for the current map beforehand. Timing helpers use speed
 * to estimate how long a path takes and to drop the segments already travelled since a server
 * timestamp.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;
namespace HotUpdate.Play
{
    /// <summary>
    /// 移动工具类
    /// 移动流程：
    ///     1.自动寻路
    ///     2.开始移动位置同步（根据客户端移动速度）
    ///     3.根据延迟时间开始位置矫正计算
    ///     4.根据矫正数据执行移动
    /// </summary>
    public static class MoveUtil
    {
        /// <summary>
        /// 地图跳转点
        /// </summary>
        static Dictionary<int, List<JumpDB>> jumpPointMaps;
        /// <summary>
        /// 获取总移动时间
        /// </summary>
        /// <param name="path">移动路径</param>
        /// <param name="speed">移动速度</param>
        public static float GetTimeConsumed(Vector2[] path, float speed)
        {
            // Sums segment length over speed; a path of 0 or 1 point gives 0. Points
            // (0,0),(3,4),(3,10) at speed 5 give 5/5 + 6/5 = 2.2.
            float time = 0;
            for (int i = 0, count = path.Length - 1; i < count; i++)
            {
                time += (path[i + 1] - path[i]).magnitude / speed;
            }
            return time;
        }
        /// <summary>
        /// 获取均速（起点到指定路径点的均速）
        /// </summary>
        /// <param name="start">起点</param>
        /// <param name="paths">路径</param>
        /// <param name="time">移动总时间</param>
        /// <param name="startIndex">起始路径点索引</param>
        public static float GetSpeed(Vector2 start, Vector2[] paths, float time, int startIndex)
        {
            // A negative index is clamped to 0. Start (0,0), paths [(3,4),(3,10)], index 0, time 2
            // gives (5 + 6) / 2 = 5.5.
            if (startIndex < 0) startIndex = 0;
            float distance = (paths[startIndex] - start).magnitude;
            for (int i = startIndex, count = paths.Length - 1; i < count; i++)
            {
                distance += (paths[i + 1] - paths[i]).magnitude;
            }
            return distance / time;
        }
        /// <summary>
        /// 获取矫正路线
        /// </summary>
        /// <param name="startTime">起点时间</param>
        /// <param name="paths">路径</param>
        /// <param name="speed">速度</param>
        public static Vector2[] GetCalibratedPath(long startTime, Vector2[] paths, float speed)
        {
            // Elapsed milliseconds since startTime by server time; a negative value triggers a
            // resync and counts as 0.
            long interval = Singleton<ServerTime>.Ins.Time - startTime;
            if (interval < 0)
            {
                Singleton<ServerTime>.Ins.SyncTime();
                interval = 0;
            }
            float total = interval / 1000f;
            float time;
            for (int i = 1, count = paths.Length; i < count; i++)
            {
                time = (paths[i] - paths[i - 1]).magnitude / speed;
                // Segments fully covered by the elapsed time are skipped. Paths (0,0),(2,0),(6,0)
                // at speed 2 after 1500 ms: the first segment takes 1 s, leaving 0.5 s; the second
                // takes 2 s, so the result is [(6,0)].
                if (time < total)
                {
                    total -= time;
                }
                else
                {
                    Vector2[] array = new Vector2[count - i];
                    for (int j = i; j < count; j++)
                    {
                        array[j - i] = paths[j];
                    }
                    return array;
                }
            }
            // Null when the elapsed time covers the whole path or the path has fewer than two
            // points.
            return null;
        }
        /// <summary>
        /// 初始化跳转点
        /// </summary>
        /// <param name="mapid">地图ID</param>
        public static void InitJumpPoint(int mapid)
        {
            // If the table is null, the method returns and jumpPointMaps keeps its previous
            // contents.
            Dictionary<int, JumpDB> result = DB.GetAll<JumpDB>();
            if (result == null) { return; }
            if (jumpPointMaps == null) { jumpPointMaps = new Dictionary<int, List<JumpDB>>(); }
            else { jumpPointMaps.Clear(); }
            foreach (KeyValuePair<int, JumpDB> item in result)
            {
                // Only jump records of the given map are grouped by their areaId.
                if (item.Value.sceneID == mapid)
                {
                    if (!jumpPointMaps.TryGetValue(item.Value.areaId, out List<JumpDB> it))
                    {
                        it = new List<JumpDB>();
                        jumpPointMaps.Add(item.Value.areaId, it);
                    }
                    it.Add(item.Value);
                }
            }
        }
        /// <summary>
        /// 获取最佳摇杆作用方向
        /// </summary>
        /// <param name="axis">摇杆坐标</param>
        public static Vector2 GetDirection(Vector2 axis)
        {
            // Maps the square stick range onto a disc: (1,1) becomes about (0.707,0.707),
            // magnitude 1, while (1,0) stays (1,0).
            axis = new Vector2(axis.x * Mathf.Sqrt(1f - axis.y * axis.y / 2f),
            axis.y * Mathf.Sqrt(1f - axis.x * axis.x / 2f));
            // Rotates the stick vector from camera space into world space; its x and z give the 2D
            // direction, normalized so only the heading is returned.
            Vector3 direction = Singleton<CameraManager>.Ins.CameraTrans.TransformDirection(axis.x, 0, axis.y);
            direction *= axis.magnitude;
            return new Vector2(direction.x, direction.z).normalized;
        }
        /// <summary>
        /// 位置是否可行走
        /// </summary>
        /// <param name="position">坐标</param>
        public static bool IsWalkable(Vector2 position)
        {
            Point point = ConvertToGridCoord(position);
            return !Singleton<SceneController>.Ins.MapData.IsBlock(point.x, point.y);
        }
        /// <summary>
        /// 位置是否可行走
        /// </summary>
        /// <param name="position">坐标</param>
        public static bool IsWalkable(Vector3 position)
        {
            Point point = ConvertToGridCoord(position);
            return !Singleton<SceneController>.Ins.MapData.IsBlock(point.x, point.y);
        }
        /// <summary>
        /// 转换服务器坐标到客户端寻路坐标系
        /// </summary>
        /// <param name="position">坐标</param>
        public static Point ConvertToGridCoord(Vector2 position)
        {
            // Flooring picks the cell: with origin (100,50), position (103.7,52.2) gives cell
            // (3,2).
            Vector2 serverOrigin = Singleton<SceneController>.Ins.OriginPosServer;
            return new Point(Mathf.FloorToInt(position.x - serverOrigin.x), Mathf.FloorToInt(position.y - serverOrigin.y));
        }
        /// <summary>
        /// 转换服务器坐标到客户端寻路坐标系
        /// </summary>
        /// <param name="position">坐标</param>
        public static Point ConvertToGridCoord(Vector3 position)
        {
            Vector2 serverOrigin = Singleton<SceneController>.Ins.OriginPosServer;
            // The 3D variant uses z as the second grid axis.
            return new Point(Mathf.FloorToInt(position.x - serverOrigin.x), Mathf.FloorToInt(position.z - serverOrigin.y));
        }
        /// <summary>
        /// ConvertToGridCoord + 向量小数部分
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public static Vector2 ConvertToGrid(Vector2 position)
        {
            // Same offset without flooring: (103.7,52.2) with origin (100,50) gives (3.7,2.2).
            Vector2 serverOrigin = Singleton<SceneController>.Ins.OriginPosServer;
            return new Vector2(position.x - serverOrigin.x, position.y - serverOrigin.y);
        }
        /// <summary>
        /// 寻找路径
        /// </summary>
        /// <returns>object[0] [Vector2[]]路径对应坐标
        /// object[1] [int[]]路径对应的朝向
        /// object[2] [List[JumpDB]]途经跳转点数据（null表示目的地在本场景内）
        /// </returns>
        public static object[] FindPath(object data)
        {
            // Expects an object array of start Vector2, end Vector2 and a float end offset, in
            // that order.
            object[] param = data as object[];
            Vector2 start = (Vector2)param[0];
            Vector2 end = (Vector2)param[1];
            Point startPoint = ConvertToGridCoord(start);
            Point endPoint = ConvertToGridCoord(end);
            float endOffset = (float)param[2];
            MapData mapData = Singleton<SceneController>.Ins.MapData;
            List<JumpDB> jumps = null;
            int area1 = mapData.GetSerial(startPoint.x, startPoint.y);
            int area2 = mapData.GetSerial(endPoint.x, endPoint.y);
            // Different area serials mean a jump chain is needed; with none found the result is
            // null. Otherwise the path ends exactly on the first jump point, with offset 0.
            if (area1 != area2)
            {
                jumps = FindJumpPoint1(area1, area2);
                if (jumps == null) { return null; }
                endPoint = ConvertToGridCoord(jumps[0].position);
                endOffset = 0;
            }
            object[] result = AStar.Find(startPoint, endPoint, endOffset);
            if (result != null)
            {
                // Slot 2 carries the jump chain, or null when start and end share an area.
                result[2] = jumps;
                Vector2[] points = result[0] as Vector2[];
                for (int i = 0; i < points.Length; i++)
                {
                    // Grid points go back to world space and are shifted by 0.5 to the cell
                    // centre: cell (3,2) with origin (100,50) becomes (103.5,52.5).
                    points[i] = ConvertToWorldPosition(points[i]);
                    points[i].x += 0.5f;
                    points[i].y += 0.5f;
                }
            }
            return result;
        }
        /// <summary>
        /// 查找指定直线的路径
        /// </summary>
        /// <param name="start">起点</param>
        /// <param name="forward">朝向</param>
        /// <param name="distance">目标距离</param>
        /// <param name="offset">是否偏移宽度</param>
        /// <param name="direction">偏移方向</param>
        /// <returns>
        /// object[0] [Vector2]路径终点坐标(Vector2.zero表示没有找到路径)
        /// object[1] [int[]]途经网格索引
        /// </returns>
        public static object[] FindStraightLinePath(Vector2 start, Vector2 forward, float distance, bool offset, int direction)
        {
            // The start is passed in grid space with its fraction kept; a zero result means no
            // path and is left unconverted.
            object[] result = AStar.FindStraightLinePath(ConvertToGrid(start), forward, distance, offset, direction);
            Vector2 position = (Vector2)result[0];
            if (position != Vector2.zero)
            {
                result[0] = ConvertToWorldPosition(position);
            }
            return result;
        }
        /// <summary>
        /// 寻找区域跳转路径
        /// </summary>
        /// <param name="sareaId">起始区域</param>
        /// <param name="tareaId">目标区域</param>
        static List<JumpDB> FindJumpPoint1(int sareaId, int tareaId)
        {
            // The start area must have been registered by InitJumpPoint. The depth-first search
            // leaves its best chain in the static jumppoints, which is taken and reset here.
            if (jumpPointMaps == null || jumpPointMaps.Count == 0 || !jumpPointMaps.ContainsKey(sareaId)) { return null; }
            FindJumpPoint1(sareaId, tareaId, new Stack<JumpDB>(), new Dictionary<int, byte>());
            if (jumppoints == null) { return null; }
            List<JumpDB> list = jumppoints;
            jumppoints = null;
            // Stack enumeration runs from the top, so AddRange stored the chain last jump first;
            // reversing restores start-to-target order.
            list.Reverse();
            return list;
        }
        static List<JumpDB> jumppoints;
        static void FindJumpPoint1(int sareaId, int tareaId, Stack<JumpDB> jumps, Dictionary<int, byte> flag)
        {
            // Prunes branches that can no longer beat the best chain found: any extension needs at
            // least jumps.Count + 1 jumps.
            if (jumppoints != null && jumppoints.Count <= jumps.Count + 1) { return; }
            // Areas stay marked after backtracking, so each area is expanded at most once per
            // search.
            if (flag.ContainsKey(sareaId)) { return; }
            if (!jumpPointMaps.TryGetValue(sareaId, out List<JumpDB> points)) { return; }
            flag.Add(sareaId, 0x01);
            for (int i = 0, count = points.Count; i < count; i++)
            {
                JumpDB jump = points[i];
                jumps.Push(jump);
                // On reaching the target area, a copy of the current chain replaces the best one,
                // and this area's remaining jumps are not tried.
                if (jump.toAreaId == tareaId)
                {
                    if (jumppoints == null) { jumppoints = new List<JumpDB>(); }
                    else jumppoints.Clear();
                    jumppoints.AddRange(jumps);
                    jumps.Pop();
                    return;
                }
                FindJumpPoint1(jump.toAreaId, tareaId, jumps, flag);
                jumps.Pop();
            }
        }
        /// <summary>
        /// 寻找区域跳转路径
        /// </summary>
        /// <param name="sareaId">起始区域</param>
        /// <param name="tareaId">目标区域</param>
        static List<JumpDB> FindJumpPoint(int sareaId, int tareaId)
        {
            // Returns the first chain found in depth-first order, already in start-to-target
            // order, without the pruning used above.
            if (jumpPointMaps == null || jumpPointMaps.Count == 0 || !jumpPointMaps.ContainsKey(sareaId)) { return null; }
            List<JumpDB> result = new List<JumpDB>();
            if (FindJumpPoint(sareaId, tareaId, result, new Dictionary<int, byte>())) return result;
            return null;
        }
        static bool FindJumpPoint(int sareaId, int tareaId, List<JumpDB> result, Dictionary<int, byte> flag)
        {
            if (flag.ContainsKey(sareaId)) { return false; }
            if (!jumpPointMaps.TryGetValue(sareaId, out List<JumpDB> points)) { return false; }
            flag.Add(sareaId, 0x01);
            for (int i = 0, count = points.Count; i < count; i++)
            {
                JumpDB jump = points[i];
                result.Add(jump);
                if (jump.toAreaId == tareaId) { return true; }
                if (FindJumpPoint(jump.toAreaId, tareaId, result, flag)) { return true; }
                // Backtracks: this jump led nowhere, so it is removed before the next candidate is
                // tried.
                result.RemoveAt(result.Count - 1);
            }
            return false;
        }
        /// <summary>
        /// 转换成世界坐标（逻辑坐标）
        /// </summary>
        /// <param name="position">坐标点（整数坐标）</param>
        static Vector2 ConvertToWorldPosition(Vector2 position)
        {
            // Inverse of ConvertToGrid: adds the server origin back without any rounding.
            Vector2 serverOrigin = Singleton<SceneController>.Ins.OriginPosServer;
            position.x += serverOrigin.x;
            position.y += serverOrigin.y;
            return position;
        }
    }

}
