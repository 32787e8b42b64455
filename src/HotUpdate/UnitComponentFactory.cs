/*
 * Pools unit components per concrete type in a static map shared by all units. GetComponent takes
 * a pooled instance or creates one, then runs its Init with the owning unit. RecoverComponent runs
 * the component's Release and, when that succeeds, pushes it into the pool for its runtime type.
 * InitFactory sets or trims a pool's capacity, and Clear empties one pool.
 */
using System;
using System.Collections.Generic;
using AOT;

namespace HotUpdate
{
    /// <summary>
    /// 单位组件工厂
    /// </summary>
    public static class UnitComponentFactory
    {
        /// <summary>
        /// 基于泛型的对象池工厂对象容器
        /// </summary>
        private static readonly Dictionary<Type, Pool> pools = new Dictionary<Type, Pool>();
        
        /// <summary>
        /// 设置限制池容量
        /// 对于常用固定的对象池，建议设置池容量，避免浪费性能重构对象池
        /// </summary>
        /// <param name="max">设置池容量，方便系统 池</param>
        public static void InitFactory<T>(int max) where T: IUnitComponent, new()
        {
            // Creates the pool on first use, so a capacity can be set before any component of that
            // type exists; later calls only change the limit.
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
        /// 取得单位控制组件
        /// </summary>
        public static T GetComponent<T>(UnitBase unit) where T : IUnitComponent, new()
        {
            Type type = typeof(T);
            
            //如果池中没有这种对象容器，则创建基于泛型的对象池工厂
            if (!pools.TryGetValue(type, out Pool pool))
            {
                // GetComponent also creates pools on demand, so a type never passed to InitFactory
                // gets an unlimited pool.
                pool = new Pool();
                pools.Add(type, pool);
            }

            //取出对象
            T com = (T)pool.Take();
            // An empty pool yields null, and a fresh instance is constructed instead.
            if (null == com)
            {
                //池没有缓冲，新启用对象
                com = new T();
            }
            
            //初始化控制组件，传入所属单位
            com.Init(unit);
            //返回获取的对象
            return com;
        }

        /// <summary>
        /// 回收单位控制组件
        /// </summary>
        public static void RecoverComponent(IUnitComponent com)
        {
            // Release reports whether this was a valid release. A false result is logged and the
            // component is not pooled.
            if (com.Release())
            {
                Type type = com.GetType();
                // The pool is looked up by runtime type, which matches the typeof(T) key used when
                // taking as long as T is the concrete class. If no pool exists for that type, the
                // component is simply dropped.
                if (pools.TryGetValue(type, out Pool pool))
                {
                    pool.Recover(com);
                }
            }
            else
            {
                LogUtil.LogError("错误，多次回收同个UnitComponent："+com);
            }
        }

        /// <summary>
        /// 清空对象池
        /// </summary>
        public static void Clear<T>() where T: IUnitComponent, new()
        {
            Type type = typeof(T);
            if (pools.TryGetValue(type, out Pool pool))
            {
                pool.Clear();
            }
        }
        
        /// <summary>
        /// 单位组件对象池，通过单位组件类型的Type索引，每一个对象池仅存同一个类型的对象
        /// </summary>
        private class Pool
        {
            /// <summary>
            /// 最大容量，若为0则无限制
            /// </summary>
            private int maxCount = 0;

            /// <summary>
            /// 栈容器
            /// </summary>
            private readonly Stack<IUnitComponent> stack = new Stack<IUnitComponent>();

            /// <summary>
            /// 设置池的容量
            /// </summary>
            public void SetMax(int count)
            {
                // Lowering the limit pops surplus instances at once; a stack of 5 with SetMax(3)
                // keeps the 3 earliest pushed and drops the 2 most recent. A count of 0 or less
                // keeps everything and lifts the limit.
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
            /// 取出一个对象
            /// </summary>
            public IUnitComponent Take()
            {
                if (stack.Count > 0)
                {
                    return stack.Pop();
                }
                
                return null;
            }

            /// <summary>
            /// 回收一个对象
            /// </summary>
            public void Recover(IUnitComponent com)
            {
                // A full pool discards the returned object. Contains is a linear scan that keeps
                // the same instance from being stacked twice.
                if (maxCount <= 0 || stack.Count < maxCount)
                {
                    if (false == stack.Contains(com))
                    {
                        stack.Push(com);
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
