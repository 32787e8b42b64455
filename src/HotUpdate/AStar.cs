/*
 * Finds walkable grid paths over the MapData passed to Initialize, which must run before any
 * search. Find first tries a sampled straight line from start to end, and only runs a grid search
 * when a cell on that line is blocked. The grid search pops the cheapest node from a per-thread
 * BinaryHeap, indexes every opened node in a per-thread dictionary, and expands eight neighbours
 * at 10 per step. Nodes come from the PointNode pool, and ClearNodes returns them before each
 * grid-search exit. Path results are an object[] of Vector2[] points, a truncated flag, null and a
 * length. FindStraightLinePath separately casts a ray in whole steps and can try sideways turns
 * when the first step is blocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 寻路
    /// </summary>
    public static class AStar
    {
        /// <summary>
        /// Counts heap pops in one grid search. Past this count, Find clears its nodes and returns
        /// null.
        /// </summary>
        private const int MAX_TRY = 300000;      // 最大尝试次数
        /// <summary>
        /// Caps a returned path. Straight results stop 60 units from start, and grid results keep
        /// only the first 60 steps; either way the truncated flag is set.
        /// </summary>
        private const int MAX_DIST = 60;          // 最大距离

        /// <summary>
        /// Shared by every thread, unlike the two [ThreadStatic] search structures below.
        /// </summary>
        private static MapData mapData;                  // 地图数据

        /// <summary>
        /// A [ThreadStatic] field gets no initializer on each thread, so CheckNodeList creates
        /// these lazily on every thread before a search.
        /// </summary>
        [ThreadStatic] private static BinaryHeap nodeHeap;                  // 二叉堆
        /// <summary>
        /// Keys are y * mapData.Cell + x. This holds every node opened in the current search, so
        /// ClearNodes can release them all.
        /// </summary>
        [ThreadStatic] private static Dictionary<int, PointNode> nodeMaps;              // 点字典

   
        /// <summary>
        /// 初始化可寻路区域数据
        /// </summary>
        public static void Initialize(MapData data) {
            mapData = data;
        }

        /// <summary>
        /// 寻路
        /// </summary>
        public static object[] Find(Point start, Point end, float spacing = 0f) {
            // A blocked target fails before any pooled node is taken, so no cleanup is needed
            // here. The start cell is not checked.
            if (mapData.IsBlock(end.x, end.y)) {
                return null;
            }
            CheckNodeList();    // 检查链表
            // A negative spacing is raised to 0, so spacing can only shorten a path.
            spacing = Mathf.Max(0, spacing);
            // A clear straight line returns before any node is opened.
            object[] straight = GetStraightLinePath(start, end, spacing);
            if (straight != null) {
                return straight;
            }
            int count = 0;  // 防止死循环
            PointNode node;
            Point point = new Point();
            // The start gets cost 0 and no parent. GetPath stops walking parent links when it
            // reaches this point.
            OpenNode(start, 0, null);
            while (nodeHeap.Length > 0) {
                count++;
                if (count > MAX_TRY) {
                    ClearNodes();   // 清理数据
                    return null;
                }
                // The heap orders by cost alone (steps taken times 10), with no distance-to-target
                // term, so nodes leave in order of steps from start.
                node = nodeHeap.Shift();
                CloseNode(node);    // 关闭这项
                // The target is tested when popped, not when opened, so its cost is final by then.
                if (end == node.point) {
                    object[] r = GetPath(start, node, spacing);
                    // GetPath must run before ClearNodes, because it walks the parent links that
                    // Release clears when it puts nodes back in the pool.
                    ClearNodes();   // 清理数据
                    return r;
                }
                
                // 进行子项检查
                point.x = node.point.x + 1;
                point.y = node.point.y;
                CheckChildNode(node, point);

                point.x = node.point.x;
                point.y = node.point.y + 1;
                CheckChildNode(node, point);

                point.x = node.point.x - 1;
                point.y = node.point.y;
                CheckChildNode(node, point);

                point.x = node.point.x;
                point.y = node.point.y - 1;
                CheckChildNode(node, point);

                point.x = node.point.x + 1;
                point.y = node.point.y + 1;
                CheckChildNode(node, point);

                point.x = node.point.x - 1;
                point.y = node.point.y + 1;
                CheckChildNode(node, point);

                point.x = node.point.x - 1;
                point.y = node.point.y - 1;
                CheckChildNode(node, point);

                point.x = node.point.x + 1;
                point.y = node.point.y - 1;
                CheckChildNode(node, point);
            }
            // The heap is exhausted, so the target cannot be reached from start.
            ClearNodes();   // 清理数据
            return null;
        }

        #region 直线计算最短路径
        /// <summary>
        /// 寻路
        /// </summary>
        /// <param name="start">起点</param>
        /// <param name="end">终点</param>
        /// <param name="spacing">间隔</param>
        /// <returns></returns>
        private static object[] GetStraightLinePath(Point start, Point end, float spacing) {
            int x = end.x - start.x;
            int y = end.y - start.y;
            // 计算方向长度
            float maxLength = Mathf.Sqrt(x * x + y * y);    // 运动方向最大长度
            // Unit direction from start toward end. Example: start (0,0) and end (3,4) give
            // maxLength 5 and direction (0.6, 0.8). When start equals end this divides 0 by 0, but
            // the loop below then runs zero times and the spacing check returns start.
            float xRadio = x / maxLength;   // x轴上的方向影响力
            float yRadio = y / maxLength;   // y轴上的方向影响力
            // 判断直线上的点是否可以移动
            int i;
            // Samples one point per unit, walking back from end and flooring to cells. For
            // (0,0)→(3,4) it checks (2,3), (1,2), (1,1) and (0,0). Point i = 0 is end itself,
            // which Find has already checked.
            for (i = 1; i < maxLength; i++) {    // 第0个点不用检查
                x = Mathf.FloorToInt(end.x - xRadio * i);    // 朝终点方向
                y = Mathf.FloorToInt(end.y - yRadio * i);
                if (mapData.IsBlock(x, y)) {
                    return null;    // 不可移动
                }
            }
            // 计算实际长度
            maxLength -= spacing;
            // When spacing is at least as long as the line, only the start cell is returned, with
            // flag false and length 0.
            if (maxLength <= 0) {   // 如果长度为0
                return new object[] { new Vector2[]{ Convert(start) }, false, null, 0 };   // 返回初始点
            }
            // 限制在最大距离内
            float realLength = maxLength < MAX_DIST ? maxLength : MAX_DIST;
            // 直线计算后的结果
            Vector2[] rtnPath = new Vector2[] {
                new Vector2(Mathf.FloorToInt(start.x + xRadio * realLength), Mathf.FloorToInt(start.y + yRadio * realLength))
            };
            // Returns one target point at realLength along the line, floored. With spacing 2, the
            // (0,0)→(3,4) line stops at (1.8, 2.4), which floors to (1,2). The flag is true only
            // when MAX_DIST capped the length. The last slot is boxed as a float here, but as an
            // int from GetPath and the zero-length branches.
            return new object[] { rtnPath, realLength != maxLength, null, realLength };
        }
        #endregion
        #region 子项操作
        /// <summary>
        /// 开启子项
        /// </summary>
        /// <param name="point">坐标</param>
        /// <param name="cost">G值</param>
        /// <param name="parent">父节点</param>
        private static void OpenNode(Point point, int cost, PointNode parent) {
            // 创建子项
            PointNode node = PointNode.Take();
            // Every field is reset because PointNode.Take may hand back a recycled node.
            node.opening = true;
            node.closed = false;
            node.point = point;
            node.cost = cost;
            node.parent = parent;
            // 加入开放列表
            nodeHeap.Push(node);
            // Registering the node in nodeMaps is what makes ClearNodes release it later.
            SetNodeToMap(node); // 设置点
        }

        /// <summary>
        /// 关闭子项
        /// </summary>
        private static void CloseNode(PointNode node) {
            // CheckChildNode never reopens or re-costs a closed node.
            node.opening = false;
            node.closed = true;
        }

        /// <summary>
        /// 获取节点
        /// </summary>
        /// <param name="point">坐标</param>
        /// <returns></returns>
        private static PointNode GetNodeFromMap(Point point) {
            // Uses the same key formula as SetNodeToMap, with mapData.Cell as the row stride.
            int key = point.y * mapData.Cell + point.x;
            PointNode node;
            if (nodeMaps.TryGetValue(key, out node)) {
                return node;
            }
            return null;
        }

        /// <summary>
        /// 设置点
        /// </summary>
        private static void SetNodeToMap(PointNode node) {
            int key = node.point.y * mapData.Cell + node.point.x;
            // OpenNode only runs for points with no entry, so this guard keeps only the first node
            // for each key.
            if (!nodeMaps.ContainsKey(key)) {
                nodeMaps.Add(key, node);
            }
        }

        /// <summary>
        /// 检查子节点
        /// </summary>
        /// <param name="parent">父节点</param>
        /// <param name="child">子节点</param>
        private static void CheckChildNode(PointNode parent, Point child) {
            // Blocked cells are never opened.
            if (!mapData.IsBlock(child.x, child.y)) {
                PointNode childNode = GetNodeFromMap(child);
                if (childNode == null || !childNode.closed) {
                    int cost = parent.cost + 10;
                    if (childNode != null) {
                        // 判断法移除的点
                        if (cost < childNode.cost) {
                            childNode.cost = cost;
                            childNode.parent = parent;
                            nodeHeap.Modify(childNode);
                        }
                    } else {
                        // 开启新的点
                        OpenNode(child, cost, parent);
                    }
                }
            }
        }
        #endregion
        #region 链表操作
        /// <summary>
        /// 二叉堆
        /// </summary>
        private static void CheckNodeList() {
            if (nodeHeap == null)
                nodeHeap = new BinaryHeap();
            if (nodeMaps == null)
                nodeMaps = new Dictionary<int, PointNode>();
        }

        /// <summary>
        /// 清除节点
        /// </summary>
        private static void ClearNodes() {
            nodeHeap.Clear();

            // Each opened node is in nodeMaps exactly once, so every pooled node goes back.
            // Release also ignores a second call.
            foreach (var value in nodeMaps)
            {
                value.Value.Release();
            }

            nodeMaps.Clear();
        }
        #endregion
        #region 工具方法
        /// <summary>
        /// 计算路径
        /// </summary>
        private static object[] GetPath(Point start, PointNode node, float spacing) {
            List<Point> rtnPath = new List<Point>();
            // Walks parent links from the target back to start; start itself is never added. While
            // spacing is positive, nodes nearest the target are dropped, one per node: a spacing
            // of 2.5 drops three.
            while (node.point != start) {
                if (spacing <= 0) {
                    rtnPath.Add(node.point);
                } else {
                    spacing--;
                }
                node = node.parent;
            }
            // Spacing used up the whole path, so only the start point is returned.
            if (rtnPath.Count == 0) {   // 如果没有路径点
                return new object[] { new Vector2[] { Convert(start) }, false, null, 0 };   // 返回初始点
            }
            if (rtnPath.Count == 1) {   // 如果只有一个路径点
                return new object[] { new Vector2[] { Convert(rtnPath[0]) }, false, null, 0 };   // 返回初始点
            }
            // The list is now ordered from the first step after start to the last kept cell.
            rtnPath.Reverse();
            bool limited = false;
            if (rtnPath.Count > MAX_DIST) { // 如果超过距离
                limited = true;
                // Keeps only the first 60 steps from start.
                rtnPath.RemoveRange(MAX_DIST, rtnPath.Count - MAX_DIST);    // 中断路径
            }
            List<Vector2> path = new List<Vector2>();    // 返回值
            // Simplifies the path by keeping the last cell, then walking back toward start and
            // adding each cell where the step direction changes. rtnPath[0] is never added.
            // Example: steps (1,0), (2,0), (3,1), (4,2) give [(2,0), (4,2)] after the reverse.
            path.Add(Convert(rtnPath[rtnPath.Count - 1]));
            Point from = rtnPath[rtnPath.Count - 2];
            int offsetX = from.x - rtnPath[rtnPath.Count - 1].x;  // 记录偏移
            int offsetY = from.y - rtnPath[rtnPath.Count - 1].y;
            for (int i = rtnPath.Count - 3; i >= 0; i--) {  // 处理简化路径
                Point p = rtnPath[i];
                // 计算偏移
                int difX = p.x - from.x;
                int difY = p.y - from.y;
                if (offsetX != difX || offsetY != difY) {
                    offsetX = difX;
                    offsetY = difY;
                    path.Add(Convert(from));
                }
                from = p;
            }
            path.Reverse();
            // The length is the count of grid steps kept, not the number of corners returned.
            return new object[] { path.ToArray(), limited, null, rtnPath.Count };
        }

        /// <summary>
        /// 转换为二维向量
        /// </summary>
        private static Vector2 Convert(Point point) {
            return new Vector2(point.x, point.y);
        }
        #endregion

        #region 计算射线路径
        /// <summary>
        /// 寻找坐标指定方向上，可以移动的距离
        /// </summary>
        /// <param name="start">起点</param>
        /// <param name="forward">方向</param>
        /// <param name="distance">最大距离</param>
        /// <returns></returns>
        public static object[] FindStraightLinePath(Vector2 start, Vector2 forward, float distance, bool offset, int direction)
        {
            // 计算最长距离
            Vector2 end = CalculationStraightLinePath(start, forward, distance);
            // 需要偏移
            if (end == Vector2.zero & offset)
            {
                // 方向
                int 目标 = direction;
                // Only reached when the forward cast could not take a single step and offset is
                // set. A direction of 0 picks a side: 1 (counterclockwise) when forward.y > 0,
                // else -1. The chosen side is returned in slot 1, so a caller can pass it back to
                // keep turning the same way.
                if (目标 == 0)
                {
                    目标 = Vector2.Dot(forward, Vector2.up) > 0 ? 1 : -1;
                }
                // Tries 45° and then 90° toward that side, each cast only 3 steps long. The other
                // side is tried only when the caller passed direction 0.
                Vector2 forward2 = Rotate(forward, 目标 * Mathf.PI / 4);
                end = CalculationStraightLinePath(start, forward2, 3);
                if (end == Vector2.zero)
                {
                    forward2 = Rotate(forward, 目标 * Mathf.PI / 2);
                    end = CalculationStraightLinePath(start, forward2, 3);
                    if (end == Vector2.zero & direction == 0)
                    {
                        目标 = -目标;
                        forward2 = Rotate(forward, 目标 * Mathf.PI / 4);
                        end = CalculationStraightLinePath(start, forward2, 3);
                        if (end == Vector2.zero)
                        {
                            forward2 = Rotate(forward, 目标 * Mathf.PI / 2);
                            end = CalculationStraightLinePath(start, forward2, 3);
                        }
                    }
                }
                // Slot 1 holds 0 whenever no sideways attempt was made. Slot 0 is Vector2.zero
                // when every attempt failed.
                direction = 目标;
            }
            else
                direction = 0;
            object[] rtn = new object[2];
            rtn[0] = end;
            rtn[1] = direction;
            return rtn;
        }

        /// <summary>
        /// 计算射线路径
        /// </summary>
        /// <param name="start"></param>
        /// <param name="forward"></param>
        /// <param name="distance"></param>
        /// <returns></returns>
        private static Vector2 CalculationStraightLinePath(Vector2 start, Vector2 forward, float distance)
        {
            // 往前移动
            Vector2 end = Vector2.zero;
            // 当前距离
            float nowDis = 1;
            // 计算最终落点坐标
            for (; nowDis <= distance; ++nowDis)
            {
                // 计算最终坐标
                end = start + forward * nowDis;
                // Moves in whole multiples of forward, which is not normalised, so each step is as
                // long as forward. The int cast truncates coordinates to cells.
                if (mapData.IsBlock((int)end.x, (int)end.y))
                {
                    // Backs off to the last free step. If step 1 is blocked, nowDis becomes 0.
                    --nowDis;   // 回退
                    end = start + forward * nowDis; // 重算
                    break;
                }
            }
            // Vector2.zero doubles as the "no movement" result: either the first step was blocked,
            // or distance was below 1 so the loop never ran. Example: with distance 10, free steps
            // 1–4 and a block at step 5, the result is start + 4 × forward.
            if (nowDis <= 0)
                return Vector2.zero;
            return end;
        }

        /// <summary>
        /// 往一个方向旋转
        /// </summary>
        /// <param name="vec"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        private static Vector2 Rotate(Vector2 vec, float angle)
        {
            // Standard 2D rotation by angle in radians, counterclockwise for positive angles.
            return new Vector2(
                vec.x * Mathf.Cos(angle) - vec.y * Mathf.Sin(angle),
                vec.x * Mathf.Sin(angle) + vec.y * Mathf.Cos(angle)
            );
        }
        #endregion
    }
}
