/*
 * Keeps static per-type pools of UnitData objects, keyed by the concrete type. Take pops a pooled
 * object or constructs one, without calling Init. Recover accepts only data already marked
 * Released and pushes it onto the pool for its runtime type, subject to the capacity set by
 * InitFactory. Clear empties the pool for one type.
 */
using System;
using System.Collections.Generic;
using AOT;

namespace HotUpdate
{
    /// <summary>
    /// 单元数据工厂
    /// </summary>
    public static class UnitDataFactory
    {
        /// <summary>
        /// 基于泛型的对象池工厂对象容器
        /// </summary>
        private static readonly Dictionary<Type, Pool> pools = new Dictionary<Type, Pool>();
        
        /// <summary>
        /// 设置限制池容量
        /// </summary>
        /// <param name="max">设置池容量</param>
        public static void InitFactory<T>(int max) where T: UnitData, new()
        {
            // Creates the pool ahead of use so a capacity can be applied; repeated calls only
            // change it.
            Type type = typeof(T);

            //如果池中没有这种对象容器，则创建基于泛型的对象池工厂
            if (!pools.TryGetValue(type, out Pool pool))
            {
                pool = new Pool();
                pools.Add(type, pool);
            }

            pool.SetMax(max);
        }
        
        /// <summary>
        /// 取出单元数据
        /// </summary>
        public static T Take<T>() where T : UnitData, new()
        {
            Type type = typeof(T);

            //如果池中没有这种对象容器，则创建基于泛型的对象池工厂
            if (!pools.TryGetValue(type, out Pool pool))
            {
                pool = new Pool();
                pools.Add(type, pool);
            }

            //取出对象
            T unit = pool.Take() as T;
            // as T gives null for an empty pool, so a new instance is built. Nothing is
            // initialised here, so calling Init is left to the caller.
            if (null == unit)
            {
                //池没有缓冲，新启用对象
                 unit = new T();
            }

            return unit;
        }

        /// <summary>
        /// 回收单元数据
        /// </summary>
        public static void Recover(UnitData data)
        {
            // Data that is not yet released is left alone, so only UnitData.Release, which sets
            // Released first, leads into the pool.
            if (false == data.Released)
            {
                //不重置不回收
                return;
            }
            
            // For a type never passed to Take or InitFactory there is no pool, and the object is
            // simply dropped.
            if (pools.TryGetValue(data.GetType(), out Pool pool))
            {
                pool.Recover(data);
            }
        }

        /// <summary>
        /// 清空对象池
        /// </summary>
        public static void Clear<T>() where T: UnitData, new()
        {
            Type type = typeof(T);
            if (pools.TryGetValue(type, out Pool pool))
            {
                pool.Clear();
            }
        }
        
        /// <summary>
        /// 单位对象池，通过单位类型的Type索引，每一个对象池仅存同一个类型的对象
        /// </summary>
        private class Pool
        {
            /// <summary>
            /// 最大容量，若为0则无限制
            /// </summary>
            private int maxCount = 0;

            /// <summary>
            /// 栈容器，一个对象池包含一个栈容器
            /// </summary>
            private readonly Stack<UnitData> stack = new Stack<UnitData>();

            /// <summary>
            /// 设置池的容量
            /// </summary>
            public void SetMax(int count)
            {
                // Trims to the new limit at once, popping the most recently returned objects
                // first. A count of 0 or less lifts the limit without trimming.
                if (count > 0 && stack.Count > count)
                {
                    while (stack.Count > count)
                    {
                        stack.Pop();
                    }
                }

                maxCount = count;
            }

            /// <summary>
            /// 从池中取数据
            /// </summary>
            public UnitData Take()
            {
                if (stack.Count > 0)
                {
                    return stack.Pop();
                }

                return null;
            }

            /// <summary>
            /// 回收单元数据
            /// </summary>
            public void Recover(UnitData unit)
            {
                // Returns beyond capacity are discarded. Contains scans the stack so the same
                // object is never stored twice, for example when Release runs twice on one data
                // object.
                if (maxCount <= 0 || stack.Count < maxCount)
                {
                    if (false == stack.Contains(unit))
                    {
                        stack.Push(unit);
                    }
                }
            }

            /// <summary>
            /// 清空池
            /// </summary>
            public void Clear()
            {
                stack.Clear();
            }
        }
    }
}
