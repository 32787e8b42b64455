/*
 * Singleton factory that pools presentation units per concrete UnitBase type and hands out local
 * ids. Both Take overloads get a pooled or new unit through TakeUnit and then initialise it,
 * either from a UnitData or with a fresh local id and a type. Recover always calls the unit's
 * Release before pooling it, so pooled units sit in the released state. InitFactory and Clear
 * adjust or empty one type's pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AOT;

namespace HotUpdate
{
    /// <summary>
    /// 战斗单位工厂，
    /// 没按常规对象池工厂那样设计，这样设计更加具有灵活性
    /// </summary>
    public class UnitFactory : Singleton<UnitFactory>
    {
        /// <summary>
        /// 本地生成的单位唯一Id，不与服务模拟单位的Id冲突，Id属性为long性质
        /// </summary>
        private int guid = 1000001;
        /// <summary>
        /// Each read advances the shared counter, so two reads give two different ids; from the
        /// starting value, the first id handed out is 1000002.
        /// </summary>
        public int LocalUnitGuid => ++guid;

        /// <summary>
        /// 基于泛型的对象池工厂对象容器
        /// </summary>
        private readonly Dictionary<Type, Pool> unitPool = new Dictionary<Type, Pool>();

        /// <summary>
        /// 设置池子限制容量
        /// </summary>
        /// <param name="max">传入池容量限制，小于等于0为不限制</param>
        public void InitFactory<T>(int max) where T : UnitBase, new()
        {
            // Creates the pool early so its capacity applies before the first unit of that type is
            // taken.
            Type type = typeof(T);

            //如果池中没有这种对象容器，则创建一个基于泛型的对象池
            if (!unitPool.TryGetValue(type, out Pool pool))
            {
                pool = new Pool();
                unitPool.Add(type, pool);
            }

            pool.SetMax(max);
        }

        /// <summary>
        /// 从对象池中取出一个对象
        /// </summary>
        public T Take<T>(UnitData data) where T : UnitBase, new()
        {
            // Init(UnitData) reads Guid and Type from data, so data must be non-null.
            UnitBase unit = TakeUnit<T>();
            //注意地图单位对象申请时并未创建数据，服务发送地图对象指令后会下发Data
            unit.Init(data);
            // The cast cannot fail, because TakeUnit<T> returns a T.
            return unit as T;
        }

        /// <summary>
        /// 从对象池中取出一个对象
        /// </summary>
        public T Take<T>(int type) where T : UnitBase, new()
        {
            // Uses pre-increment, like LocalUnitGuid, so each id handed out from the shared
            // counter is distinct.
            UnitBase unit = TakeUnit<T>();
            //本地的单位赋本地唯一Id
            long guid = ++this.guid;
            //注意地图单位对象申请时并未创建数据，服务发送地图对象指令后会下发Data
            unit.Init(guid, type);
            return unit as T;
        }

        /// <summary>
        /// UnitBase的类型方法
        /// </summary>
        private T TakeUnit<T>() where T : UnitBase, new()
        {
            // Pools are created on demand, so a type never configured through InitFactory gets an
            // unlimited pool.
            Type type = typeof(T);

            //如果池中没有这种对象容器，则创建一个基于泛型的对象池
            if (!unitPool.TryGetValue(type, out Pool pool))
            {
                pool = new Pool();
                unitPool.Add(type, pool);
            }

            //取出对象
            T unit = pool.Take() as T;
            // as T yields null for an empty pool, so a new instance is built. Both paths leave
            // initialisation to the Take overloads.
            if (null == unit)
            {
                //池没有缓冲，新启用对象
                unit = new T();
            }

            return unit;
        }

        /// <summary>
        /// 回收到池中
        /// </summary>
        public void Recover(UnitBase unit)
        {
            // Release is guarded, so recovering an already released unit does not repeat
            // OnRelease. The pool's Contains check then keeps the unit from being stacked twice.
            unit.Release();
            // The lookup by runtime type matches TakeUnit's typeof(T) key when T is the concrete
            // class. If no pool exists, the released unit is just dropped.
            if (unitPool.TryGetValue(unit.GetType(), out Pool pool))
            {
                pool.Recover(unit);
            }
        }

        /// <summary>
        /// 清空对象池
        /// </summary>
        public void Clear<T>() where T : UnitBase, new()
        {
            if (unitPool.TryGetValue(typeof(T), out Pool pool))
            {
                pool.Clear();
            }
        }

        /// <summary>
        /// 显示单位对象池，通过单位类型的Type索引，每一个对象池仅存同一个类型的对象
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
            private readonly Stack<UnitBase> stack = new Stack<UnitBase>();

            /// <summary>
            /// 设置池的容量
            /// </summary>
            public void SetMax(int count)
            {
                // Lowering the limit pops the newest surplus units right away; 0 or less lifts the
                // limit.
                if (count > 0 && stack.Count > count)
                {
                    while (stack.Count > count)
                    {
                        stack.Pop();
                    }
                }

                this.maxCount = count;
            }

            /// <summary>
            /// 取出一个对象
            /// </summary>
            public UnitBase Take()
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
            public void Recover(UnitBase unit)
            {
                // When the pool is full the unit is not kept, although Recover has already
                // released it.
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
