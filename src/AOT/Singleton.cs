namespace AOT
{
    /// <summary>
    /// 单例托管接口
    /// </summary>
    public interface ISingleton
    {
        /// <summary>
        /// 清理接口
        /// </summary>
        void Clean();

        /// <summary>
        /// 释放接口
        /// </summary>
        void Dispose();
    }

    /// <summary>
    /// 单例基类：Ins 在第一次读取时创建唯一实例，Dispose 之后下次读取重新创建
    /// </summary>
    public abstract class Singleton<T> : ISingleton where T : class, new()
    {
        private static T ins;

        /// <summary>
        /// 单例实例
        /// </summary>
        public static T Ins
        {
            get
            {
                if (ins == null)
                {
                    ins = new T();
                }
                return ins;
            }
        }

        /// <summary>
        /// 单例是否已初始化
        /// </summary>
        protected bool inited;

        /// <summary>
        /// 单例是否已初始化
        /// </summary>
        public bool Inited
        {
            get
            {
                return inited;
            }
        }

        /// <summary>
        /// 初始化接口
        /// </summary>
        public virtual void Initialize()
        {
            inited = true;
        }

        /// <summary>
        /// 清理接口
        /// </summary>
        public virtual void Clean()
        {
            inited = false;
        }

        /// <summary>
        /// 释放接口
        /// </summary>
        public virtual void Dispose()
        {
            Clean();
            ins = null;
        }
    }
}
