using HotUpdate.Event;

namespace HotUpdate
{
    /// <summary>
    /// 加载事件
    /// </summary>
    public static class LoadEvent
    {
        /// <summary>
        /// 加载事件-加载开始
        /// </summary>
        public static readonly EventCode Load_Start = new EventCode("Load", "Start");
        /// <summary>
        /// 加载事件-加载完成
        /// </summary>
        public static readonly EventCode Load_Complete = new EventCode("Load", "Complete");
        /// <summary>
        /// 加载事件-异步加载DB表
        /// </summary>
        public static readonly EventCode Load_AsyncDB = new EventCode("Load", "AsyncDB");
    }
}
