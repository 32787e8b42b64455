/*
 * Search node for AStar, reused through one static pool. Take pops a pooled node or builds a new
 * one, and Release pushes a node back only once.
 */
using System.Collections.Generic;

namespace HotUpdate {
    /// <summary>
    /// 点对象类
    /// </summary>
    public class PointNode {
        private static readonly Stack<PointNode> pools = new Stack<PointNode>();
        public bool opening = false;    // 开放列表
        public bool closed = false;     // 关闭列表
        public int cost = 0;            // 开销【行走1的开销是10】
        public PointNode parent = null; // 父节点
        public Point point;             // 点坐标
        /// <summary>
        /// Set by Release and cleared by Take, so a second Release does not push the same node
        /// twice.
        /// </summary>
        private bool released = false;

        private PointNode() {
        }

        public static PointNode Take() {
            if (pools.Count > 0) {
                var node = pools.Pop();
                node.released = false;
                return node;
            }

            return new PointNode();
        }

        public void Release() {
            if (released) return;
            released = true;
            // Only parent is reset here; AStar.OpenNode overwrites the other fields when the node
            // is reused.
            parent = null;
            pools.Push(this);
        }
    }

}
