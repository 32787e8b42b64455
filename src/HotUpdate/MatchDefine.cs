using UnityEngine;

namespace HotUpdate
{
    // 处理寻路
    public enum MoveState
    {
        /// <summary>
        /// NONE is 0 and is the default state.
        /// </summary>
        NONE,
        ROCK, //摇杆方式移动
        AUTO, //点击方式移动 [适配摇杆判断]
        /// <summary>
        /// AUTO_MOVE and SKILL_MOVE differ only in whether an end of movement must be sent.
        /// </summary>
        AUTO_MOVE, //寻路中 [不需发送结束]
        SKILL_MOVE //寻路中 [需发送结束]
    }

    /// <summary>
    /// 旋转 方向或着位置 
    /// </summary>
    enum RotState
    {
        /// <summary>
        /// These enums have no access modifier, so they are internal to the assembly.
        /// </summary>
        DIR,
        POSITION
    }

    /// <summary>
    /// 旋转 选中物件
    /// </summary>
    enum RotType
    {
        SELECTED,
        POSITION_UPDATE,
    }
}
