/// 行为类型，包括动作行为类型，事件行为类型等
/// </summary>
namespace HotUpdate
{
    public enum BehaviorState
    {
        /// <summary>
        /// Invalid is 0, so a default value means not set.
        /// </summary>
        Invalid = 0,
        Running,    //正在执行
        Finish,     //完成
    }
}
