/*
 * Keeps one pool per Type in a dictionary and routes spawn and despawn calls to it by type. A
 * lookup that misses creates a plain ObjectPool with preload 0 and max size 0, so GameObject pools
 * must be created first with the generic CreatePool. OnDestroy releases every pool and drops the
 * dictionary.
 */
namespace asap.core.common
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class ObjectPoolService : IObjectPoolService
    {
        private Dictionary<Type,IObjectPool> objectPoolDict;

        public ObjectPoolService()
        {
            objectPoolDict = new Dictionary<Type, IObjectPool>();
        }

        public void Update()
        {
        }

        public void OnDestroy()
        {
            foreach (var item in objectPoolDict.Values)
            {
                item.Release();
            }
            objectPoolDict.Clear();
            // After this, any call that reads the dictionary throws.
            objectPoolDict = null;
        }

        #region 解决通过面板拖入的预制体对象 无法和代码脚本的类型对应
        /// <summary>
        /// 创建非GameObject对象池
        /// </summary>
        /// <param name="objType"></param>
        /// <param name="preloadNum">预初始化对象数</param>
        /// <param name="maxSize">对象池中最大对象数, 0为不限制</param>
        /// <returns></returns>
        public IObjectPool CreatePool(Type objType, int preloadNum = 0, int maxSize = 0)
        {
            // An existing pool is returned as is, and the preload and size arguments are then
            // ignored.
            if (objectPoolDict.TryGetValue(objType,out IObjectPool pool))
            {
                return pool;
            }
            pool = new ObjectPool(objType, preloadNum, maxSize);
            pool.Initialize();
            objectPoolDict.Add(objType, pool);
            return pool;
        }

        /// <summary>
        /// 销毁对象池
        /// </summary>
        /// <param name="type"></param>
        public void DestroyPool(Type type)
        {
            if (!objectPoolDict.TryGetValue(type,out IObjectPool pool))
            {
                return;
            }
            pool.Release();
            objectPoolDict.Remove(type);
        }

        /// <summary>
        /// 获取对象池
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public IObjectPool GetPool(Type type)
        {
            if (!objectPoolDict.TryGetValue(type, out IObjectPool pool))
            {
                // Example: the first SpawnObject(typeof(List<int>)) lands here and creates an
                // ObjectPool for that type.
                pool = CreatePool(type);
            }
            return pool;
        }

        /// <summary>
        /// 生成对象
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public object SpawnObject(Type type)
        {
            IObjectPool pool = GetPool(type);

            if (pool == null)
            {
                pool = CreatePool(type);
            }
            return pool.SpawnObject();
        }

        /// <summary>
        /// 放回对象
        /// </summary>
        /// <param name="obj"></param>
        public void DespawnObject(object obj)
        {
            // Looks up by the runtime type, so an object only goes back to the pool created under
            // that exact type; a subclass instance would go to a new plain pool instead.
            IObjectPool pool = GetPool(obj.GetType());
            if (pool == null)
            {
                return;
            }
            pool.DespawnObject(obj);
        }
        #endregion

        #region 游戏对象物体对象池
        public GameObjectPool<T> CreatePool<T>(T prefab, int preloadNum = 0, int maxSize = 0) where T : Component
        {
            Type objType = typeof(T);
            // Keyed by typeof(T), the same key DespawnObject derives from a T instance. If the key
            // already holds a pool of another kind, the cast returns null.
            if (!objectPoolDict.TryGetValue(objType, out IObjectPool pool))
            {
                pool = new GameObjectPool<T>(prefab, preloadNum, maxSize);
                pool.Initialize();
                objectPoolDict.Add(objType, pool);
            }
            return pool as GameObjectPool<T>;
        }
        #endregion
    }
}
