/// 行为类型，包括动作行为类型，事件行为类型等
/// </summary>
namespace HotUpdate
{
    public enum ActionStatus
    {
        /// <summary>
        /// Ready is 0, so a new action starts out ready.
        /// </summary>
        Ready = 0,
        Running,    //正在执行
        Finish,     //完成
    }
}
