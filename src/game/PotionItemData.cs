using System;
using System.Collections.Generic;

namespace game
{
    /// <summary>
    /// Per-area ball data; ColorTypeList, ShelfTypeList, GridStateList and FromDisplayAreaIndexList
    /// are read and written by the same slot index.
    /// </summary>
    public class PotionItemData
    {
        /// <summary>
        /// 数据名称
        /// </summary>
        public string name;
        /// <summary>
        /// 数据索引
        /// </summary>
        public int index;
        /// <summary>
        /// 数据类型
        /// </summary>
        public EventPotionDataType DataType;

        /// <summary>
        /// 游艇上对应区域的小球 类型值集合
        /// </summary>
        public List<int> ColorTypeList = new List<int>();
        /// <summary>
        /// 游艇上对应区域的小球 架子类型
        /// </summary>
        public List<EventPotionShelfType> ShelfTypeList = new List<EventPotionShelfType>();
        /// <summary>
        /// 游艇上对应区域的小球 格子状态
        /// </summary>
        public List<EventPotionGridState> GridStateList = new List<EventPotionGridState>();
        /// <summary>
        /// 游艇陈列区对应的索引集合(单个区域的)，每个区域的集合长度 == 小球集合数量
        /// </summary>
        public List<int> FromDisplayAreaIndexList = new List<int>();
        /// <summary>
        /// 游戏是否结束
        /// </summary>
        public bool isOver = true;

        /// <summary>
        /// get the Color Type by index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetColorType(int index)
        {
            // No bounds check; an index outside the list throws ArgumentOutOfRangeException.
            return ColorTypeList[index];
        }

        /// <summary>
        /// set value to index of colortypelist
        /// </summary>
        /// <param name="index"></param>
        /// <param name="type"></param>
        public void SetColorType(int index, int type)
        {
            // Replaces an existing slot only; the list never grows here, so it must already hold
            // index + 1 entries.
            ColorTypeList[index] = type;
        }
        /// <summary>
        /// 根据索引，得到格子状态
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public EventPotionGridState GetGridState(int index)
        {
            return GridStateList[index];
        }
        /// <summary>
        /// set state to index of girdstatelist
        /// </summary>
        /// <param name="index"></param>
        /// <param name="state"></param>
        public void SetGridState(int index, EventPotionGridState state)
        {
            GridStateList[index] = state;
        }
        /// <summary>
        /// 根据索引得到小球是从游艇陈列区哪个区域点击过来的index集合
        /// </summary>
        /// <param name="index"></param>
        public int GetFromDisplayAreaIndex(int index)
        {
            return FromDisplayAreaIndexList[index];
        }
        /// <summary>
        /// 给小球是从游艇陈列区哪个区域点击过来的index集合上设置值
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void SetFromDisplayAreaIndex(int index, int value)
        {
            FromDisplayAreaIndexList[index] = value;
        }
        /// <summary>
        /// 重置，小球是从游艇陈列区哪个区域点击过来的index集合
        /// </summary>
        /// <param name="value"></param>
        public void ResetFromDisplayAreaIndexList(int value)
        {
            // Overwrites every slot but keeps the count, so slot positions stay aligned with the
            // ball list.
            int amount = FromDisplayAreaIndexList.Count;
            for (int i = 0; i < amount; i++)
            {
                FromDisplayAreaIndexList[i] = value;
            }
        }

        /// <summary>
        /// 计算目标小球的有效颜色值数量,过滤掉 未选中
        /// </summary>
        /// <returns></returns>
        public int GetValidColorTypeNum()
        {
            int count = 0;
            int amount = ColorTypeList.Count;
            for (int i = 0; i < amount; i++)
            {
                // Only positive types count, so empty (0) and used (-1) slots are skipped; for [3,
                // 0, -1, 5] the result is 2.
                if (ColorTypeList[i] > 0) count++;
            }

            return count;
        }

        /// <summary>
        /// 打印数据日志
        /// </summary>
        public void Log(string pre)
        {
        }
        /// <summary>
        /// 清理数据
        /// </summary>
        public void Clear()
        {
            // isOver returns to true and index to -1, so a cleared item reads as finished and
            // unplaced until refilled.
            index = -1;
            isOver = true;
            ColorTypeList.Clear();
            ShelfTypeList.Clear();
            GridStateList.Clear();
            FromDisplayAreaIndexList.Clear();
        }
    }
}
