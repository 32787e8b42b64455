/*
 * Pools behavior data objects by type name. TakeData pops a pooled instance or constructs a new
 * one, then calls Awake. Each data class's Release sets its Released flag and calls RestoreData to
 * push itself back.
 */
using System;
using System.Collections.Generic;
using AOT;


namespace HotUpdate.Play
{
    public class BehaviorFactory : Singleton<BehaviorFactory>
    {
        private readonly Dictionary<string, Stack<IBehaviorData>> dataCache = new Dictionary<string, Stack<IBehaviorData>>();
        private readonly Dictionary<Type, string> nameCache = new Dictionary<Type, string>();
        
        /// <summary>
        /// 获取对应数据
        /// <remarks>
        /// 此操作调用后需要自行释放数据
        /// </remarks>
        /// </summary>
        public T TakeData<T>() where T:IBehaviorData,new () 
        {
            T data;
            // This key is used both to look up a type's stack and to create it. The first TakeData
            // for a type creates the empty stack below.
            var key = TypeUtil.GetTypeName(typeof(T));
            if (dataCache.TryGetValue(key,out var queue))
            {
                if (queue.Count>0)
                    data = (T)queue.Pop();
                else
                    data = new T();
            }
            else
            {
                // RestoreData never creates stacks. A type's objects can only be pooled once a
                // TakeData call has created its stack here.
                dataCache.Add(key,new Stack<IBehaviorData>());
                data = new T();
            }
            data.Awake();
            return data;
        }

        public void RestoreData(IBehaviorData data)
        {
            // Only data already marked released is pooled. Anything else logs an error and is
            // dropped without being pushed.
            if (!data.Released)
            {
                LogUtil.LogError("直接调用对象的Release方法");
                return;
            }
            // The stack is looked up by the runtime type's Name. If no stack exists under that
            // name, the object is not pooled.
            var name =data.GetType().Name;
            if (dataCache.TryGetValue(name, out var queue))
            {
                queue.Push(data);
            }
        }
    }
}
