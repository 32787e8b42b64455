using UnityEngine;
using Object = UnityEngine.Object;

namespace asap.core.common
{
    /// <summary>
    /// Generic wrappers that key pools by typeof(T).
    /// </summary>
    public static class ObjectPoolServiceExtensions
    {
        /// <summary>
        /// 创建对象池
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="service"></param>
        /// <param name="preloadNum">预初始化对象数</param>
        /// <param name="maxSize">对象池中最大对象数, 0为不限制</param>
        /// <returns></returns>
        public static IObjectPool CreatePool<T>(this IObjectPoolService service, int preloadNum = 0, int maxSize = 0)
        {
            return service.CreatePool(typeof(T), preloadNum, maxSize);
        }

        /// <summary>
        /// 销毁池子
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="service"></param>
        public static void DestroyPool<T>(this IObjectPoolService service)
        {
            service.DestroyPool(typeof(T));
        }

        /// <summary>
        /// 获取池子
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="service"></param>
        /// <returns></returns>
        public static IObjectPool GetPool<T>(this IObjectPoolService service)
        {
            var type = typeof(T);
            return service.GetPool(type);
        }

        /// <summary>
        /// 生成对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="service"></param>
        /// <returns></returns>
        public static T SpawnObject<T>(this IObjectPoolService service)
        {
            return (T)service.SpawnObject(typeof(T));
        }
    }
}
