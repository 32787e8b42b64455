/*
 * Min-heap of PointNode ordered by cost, stored 1-based in a list, so the node at index i has
 * children 2i and 2i+1 and parent i/2. Push appends a node and sifts it up. Shift removes the root
 * and sifts the moved last item down. Modify sifts a node upward again after its cost drops.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate {
    /// <summary>
    /// 二叉堆
    /// </summary>
    public class BinaryHeap {

        private List<PointNode> data = new List<PointNode> { null };   // 第一个无效，堆顶是1

        /// <summary>
        /// 获取长度（去掉一个空对象）
        /// </summary>
        public int Length {
            get { return data.Count - 1; }  // 注意无效的-1
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        public void Push(PointNode node) {
            data.Add(node);
            ModifyIndex(Length);    // 判断修改
        }

        /// <summary>
        /// 获取最小值
        /// </summary>
        public PointNode Shift() {
            // A Count of 1 means only the placeholder remains, so the heap is empty. A Count of 2
            // means one real item.
            int maxIndex = data.Count;  // 真正存在的长度是data.Count - 1，但还要在减去1个
            if (maxIndex == 1) {
                return null;
            }
            PointNode rtnValue = data[1];   // 获取栈顶
            if (maxIndex == 2) {            // 如果只有一个元素
                data.RemoveAt(1);
                return rtnValue;
            }
            int peek = 1;
            // 栈顶放到第一位
            data[1] = data[Length]; // 实际上的最后一位是Length（去掉无效对象），所以拿到的一定不是无效对象
            data.RemoveAt(Length);  // 实际上的最后一位是Length，所以移除它正常
            // 将栈顶对象换下去
            while (true) {
                // Each pass moves toward the cheaper child, preferring child 1 on ties because the
                // comparison is strict. Example: [_,30,20] swaps 30 down, giving [_,20,30].
                int nowPeek = peek;
                // 获取孩子一
                int child1Index = peek * 2;
                if (child1Index < data.Count) {
                    if (DoSort(data[child1Index], data[peek])) {
                        peek = child1Index;
                    }
                    // 获取孩子二
                    int child2Index = child1Index + 1;
                    if (child2Index < data.Count && DoSort(data[child2Index], data[peek])) {    // 注意child2Index，要比data.Count小
                        peek = child2Index;
                    }
                }
                // 检查节点是否要交换
                if (peek != nowPeek) {
                    // 进行交换
                    PointNode temp = data[peek];
                    data[peek] = data[nowPeek];
                    data[nowPeek] = temp;
                }
                else {
                    // 不能在进行交换
                    break;
                }
            }
            return rtnValue;
        }

        /// <summary>
        /// 清空栈
        /// </summary>
        public void Clear() {
            if (data == null) {
                data = new List<PointNode> { null };
                return;
            }
            // Keeps the placeholder at index 0.
            data.RemoveRange(1, data.Count - 1);
        }

        /// <summary>
        /// 修改节点
        /// </summary>
        public void Modify(PointNode node) {
            // IndexOf is a linear scan. A node not in the heap gives -1, and nothing moves. Only
            // upward movement happens, which suits a lowered cost.
            ModifyIndex(data.IndexOf(node));
        }

        /// <summary>
        /// 修改节点位置
        /// </summary>
        private void ModifyIndex(int index) {
            while (index > 1) {
                // Equals index / 2 for these positive indices.
                int pIndex = Mathf.FloorToInt(index / 2f);
                if (!DoSort(data[index], data[pIndex])) {
                    break;
                }
                // 交换
                (data[pIndex], data[index]) = (data[index], data[pIndex]);
                // 修改循环的索引
                index = pIndex;
            }
        }

        /// <summary>
        /// 检查排序
        /// </summary>
        private bool DoSort(PointNode node1, PointNode node2) {
            // Strict less-than, so equal costs never swap.
            return node1.cost < node2.cost;
        }
    }

}
