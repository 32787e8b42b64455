/*
 * A generic pool that hands out instances from a stack and creates new ones with createFunc when
 * the stack is empty. Optional hooks run on take, on restore, and in place of destruction. Without
 * a destroy hook, surplus GameObjects and Transforms are destroyed through Unity and instances of
 * other types are dropped. maxRestore caps how many idle instances are kept, where 0 or less means
 * no cap. Clear empties the stack entirely or only the instances matching a condition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace HotUpdate
{
    /// <summary>
    /// 对象池
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ObjectPool<T> where T : class
    {
        /// <summary>
        /// 当前有用的对象
        /// </summary>
        private readonly Stack<T> avaliableObjects;
        private readonly Func<T> createFunc;
        /// <summary>
        /// 销毁对象的动作
        /// </summary>
        private readonly Action<T> destroyAction;
        /// <summary>
        /// 获取后的动作
        /// </summary>
        private readonly Action<T> takeAction;
        /// <summary>
        /// 回收后的动作
        /// </summary>
        private readonly Action<T> restoreAction;
        /// <summary>
        /// 最大回收数量
        /// </summary>
        private readonly int maxRestore;
        /// <summary>
        /// 获取对象池中的对象时调用的自定义操作
        /// </summary>
        /// <param name="createFunc"></param>
        /// <param name="initCount"></param>
        /// <param name="maxRestore"></param>
        /// <param name="onDestroy"></param>
        /// <param name="onTake"></param>
        /// <param name="onRestore"></param>
        public ObjectPool(Func<T> createFunc, int initCount = 0, int maxRestore = 0, Action<T> onDestroy = null, Action<T> onTake = null, Action<T> onRestore = null)
        {
            avaliableObjects = new Stack<T>();
            // A positive cap below initCount is raised to it so that the prewarmed instances fit.
            // Example: maxRestore 5 with initCount 10 becomes 10, while maxRestore 0 stays
            // unlimited.
            if (maxRestore > 0 && maxRestore < initCount)
            {
                maxRestore= initCount;
            }
            this.createFunc = createFunc;
            this.maxRestore = maxRestore;
            this.destroyAction = onDestroy;
            this.takeAction = onTake;
            this.restoreAction = onRestore;
            //创建对应数量的对象
            for (int i = 0; i < initCount; ++i)
            {
                // Prewarmed instances go straight onto the stack without takeAction or
                // restoreAction.
                T t = createFunc();
                avaliableObjects.Push(t);
            }
        }
        /// <summary>
        /// 获得一个对象 如果对象池中没有，则直接创建新的
        /// </summary>
        /// <returns></returns>
        public T Take()
        {
            // takeAction runs for both reused and newly created instances.
            T item = avaliableObjects.Count == 0 ? createFunc() : avaliableObjects.Pop();
            takeAction?.Invoke(item);
            return item;
        }
        /// <summary>
        /// 回收对象 回收时会调用回收时自定义操作
        /// </summary>
        /// <param name="t">回收对象</param>
        /// <returns></returns>
        public bool Restore(T t)
        {
            if (t == null)
            {
                return true;
            }
            if (t is GameObject)
            {
                // For GameObjects, Unity's bool check also treats destroyed objects as null, so
                // these are ignored too. Both cases return true without calling any hook.
                if (!(t as GameObject))
                {
                    return true;
                }
            }

            // restoreAction runs before the cap check, so it also runs on instances that are then
            // destroyed.
            restoreAction?.Invoke(t);
            //回收数量上限无限或者还没到回收上限
            if (maxRestore <= 0 || avaliableObjects.Count < maxRestore)
            {
                avaliableObjects.Push(t);
                // Kept GameObjects and Transforms are moved under Container.HideLayer; instances
                // of other types are only stored.
                if (t is GameObject)
                {
                    (t as GameObject).transform.SetParent(Container.HideLayer);
                }
                else if (t is Transform)
                {
                    (t as Transform).SetParent(Container.HideLayer);
                }
            }
            else
            {//销毁对象
                // A destroyAction replaces Unity destruction entirely. With no hook and no Unity
                // type, the surplus instance is simply not kept.
                if (destroyAction != null)
                {
                    destroyAction.Invoke(t);
                }
                else if (t is GameObject)
                {
                    Object.Destroy(t as GameObject);
                }
                else if (t is Transform)
                {
                    Object.Destroy((t as Transform).gameObject);
                }
            }
            return true;
        }
        /// <summary>
        /// 清空
        /// </summary>
        /// <param name="condition">符合要求则清空</param>
        public bool Clear(Func<T, bool> condition = null)
        {
            bool result = false;
            if (condition == null)
            {
                // result tells whether the stack held anything before clearing, even if no
                // instance matched the condition.
                result = avaliableObjects.Count > 0;
                while (avaliableObjects.Count > 0)
                {
                    var t = avaliableObjects.Pop();
                    if (destroyAction != null)
                    {
                        destroyAction.Invoke(t);
                    }
                    else if (t is GameObject)
                    {
                        Object.Destroy(t as GameObject);
                    }
                    else if (t is Transform)
                    {
                        Object.Destroy((t as Transform).gameObject);
                    }
                }
            }
            else
            {
                result = avaliableObjects.Count > 0;
                // Survivors pass through innerCache and back, and the two reversals restore their
                // order. Example: with A on top of B and C and only B matching, the stack ends
                // with A on top of C.
                var innerCache = new Stack<T>();
                while (avaliableObjects.Count > 0)
                {
                    var t = avaliableObjects.Pop();
                    //符合要求则销毁
                    if (condition(t))
                    {
                        if (destroyAction != null)
                        {
                            destroyAction.Invoke(t);
                        }
                        else if (t is GameObject)
                        {
                            Object.Destroy(t as GameObject);
                        }
                        else if (t is Transform)
                        {
                            Object.Destroy((t as Transform).gameObject);
                        }
                    }
                    //不符合要求放入临时队列
                    else
                    {
                        innerCache.Push(t);
                    }
                }
                //加入回对象池
                while(innerCache.Count > 0)
                {
                    var t = innerCache.Pop();
                    avaliableObjects.Push(t);
                }
            }
            // Shrinks the stack's storage to its remaining count.
            avaliableObjects.TrimExcess();
            return result;
        }
    }
}
