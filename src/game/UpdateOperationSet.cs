namespace game
{
    using System;
    using UnityEngine.Events;

    /// <summary>
    /// Delegates for one per-frame operation: a step with delta time, a completion test, and a
    /// callback given an int.
    /// </summary>
    public class UpdateOperationSet
    {
        /// <summary>
        /// 执行操作
        /// </summary>
        public UnityAction<float> Update;
        
        /// <summary>
        /// 检查是否更新完毕
        /// </summary>
        public Func<bool> IsUpdateOver;
        
        /// <summary>
        /// 更新完毕后调用
        /// </summary>
        public Func<int, bool> Callback;
    }
}
