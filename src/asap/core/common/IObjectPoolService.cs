namespace asap.core.common
{
    using System;
    /// <summary>
    /// Registry of pools keyed by exact runtime type; one pool per type.
    /// </summary>
    public interface IObjectPoolService
    {
        /// <summary>
        /// 创建对象池
        /// </summary>
        /// <param name="objType"></param>
        /// <param name="preloadNum">预初始化对象数</param>
        /// <param name="maxSize">对象池中最大对象数, 0为不限制</param>
        /// <returns></returns>
        IObjectPool CreatePool(Type objType, int preloadNum = 0, int maxSize = 0);

        /// <summary>
        /// 创建游戏对象对象池
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="prefab"></param>
        /// <param name="preloadNum">预初始化对象数</param>
        /// <param name="maxSize">对象池中最大对象数, 0为不限制</param>
        /// <returns></returns>
        GameObjectPool<T> CreatePool<T>(T prefab, int preloadNum = 0, int maxSize = 0) where T : UnityEngine.Component;

        /// <summary>
        /// 销毁池子
        /// </summary>
        void DestroyPool(Type type);

        /// <summary>
        /// 获取池子
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        IObjectPool GetPool(Type type);

        /// <summary>
        /// 生成对象
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        object SpawnObject(Type type);

        /// <summary>
        /// 放回对象
        /// </summary>
        /// <param name="obj"></param>
        void DespawnObject(object obj);
    }
}
