/*
 * Base for pools that keep idle objects in a FIFO queue. Initialize checks the type and preloads
 * objects; SpawnObject takes a queued object or makes a new one through the subclass's newObject,
 * then runs the spawn hook; DespawnObject queues the object and then resets it. Subclasses decide
 * how objects are made and destroyed, and the virtual hooks decide how objects are told about
 * creation, spawn, despawn and destruction.
 */
namespace asap.core.common
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    public abstract class AObjectPool : IObjectPool
    {
        protected Queue<object> objectQuene = new Queue<object>();
        protected Type objType;
        protected int maxSize;
        protected int preloadNum;
        protected string poolId;

        public Type ObjectType => objType;
        public int PoolObjectNum
        {
            get
            {
                // Release sets the queue to null, after which the count reads 0.
                if (objectQuene != null)
                {
                    return objectQuene.Count;
                }
                return 0;
            }
        }

        public string PoolId => poolId;

        public AObjectPool(Type objType,int preloadNum,int maxSize)
        {
            this.objType = objType;
            this.maxSize = maxSize;
            this.preloadNum = preloadNum;
        }

        public virtual void Initialize()
        {
            if (objType == null)
            {
                throw new ArgumentNullException("objType");
            }
            if (preloadNum > 0) //预生成对象
            {
                generateObjects(preloadNum);
            }
        }

        public virtual void Release()
        {
            // Only idle objects in the queue are destroyed; spawned objects still held by callers
            // are not touched.
            foreach (var item in objectQuene)
            {
                destroyObject(item);
            }
            objectQuene.Clear();
            // After this, spawning or despawning through this pool throws, because both use the
            // queue.
            objectQuene = null;
        }

        protected void generateObjects(int num)
        {
            for (int i = 0; i < num; i++)
            {
                var newObj = newObject();
                // Preloaded objects go through addObject, so they are queued without the spawn or
                // despawn hooks.
                addObject(newObj);
            }
        }

        /// <summary>
        /// 返回对象
        /// </summary>
        /// <returns></returns>
        public virtual object SpawnObject()
        {
            var obj = getObject();
            onSpawnObject(obj);
            return obj;
        }

        /// <summary>
        /// 归还对象
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="delay">延迟几秒释放</param>
        /// <returns></returns>
        public virtual bool DespawnObject(object obj, float delay = 0)
        {
            // Always returns true, even when addObject dropped the object for having the wrong
            // type; the reset hook still runs.
            addObject(obj);
            onDespawnObject(obj);
            return true;
        }

        protected virtual void onCreateObject(object obj)
        {
            if (obj is IPoolableObject)
            {
                (obj as IPoolableObject).OnPoolCreate(this);
            }
        }

        protected virtual void onSpawnObject(object obj)
        {
            if(obj is IPoolableObject)
            {
                (obj as IPoolableObject).OnSpawn();
            }
        }

        /// <summary>
        /// 强制重置相关数据
        /// </summary>
        /// <param name="obj"></param>
        protected virtual void onDespawnObject(object obj)
        {
            // Lists and dictionaries are cleared and the method returns early. Other collections
            // get a public Clear method found by reflection and called with no arguments. Only
            // non-collection objects get IPoolableObject.OnDespawn.
            IList list = obj as IList;
            if (list != null)
            {
                list.Clear();
                return;
            }
            IDictionary dic = obj as IDictionary;
            if(dic != null)
            {
                dic.Clear();
                return;
            }
            if(obj is ICollection)
            {
                MethodInfo clearMethod = obj.GetType().GetMethod("Clear");
                if (clearMethod != null)
                {
                    clearMethod.Invoke(obj, null);
                    return;
                }
            }
            else
            {
                IPoolableObject poolableObject = obj as IPoolableObject;
                poolableObject?.OnDespawn();
            }
        }

        protected virtual void onDestroyObject(object obj)
        {
            if (obj is IPoolableObject)
            {
                (obj as IPoolableObject).OnPoolDestroy();
            }
            if (obj is IDisposable)
            {
                (obj as IDisposable).Dispose();
            }
        }

        protected virtual object getObject()
        {
            object obj;
            if (objectQuene.Count > 0)
            {
                // Example: with two idle objects, the one queued first comes out; with none, a
                // fresh object is made and is not counted until it is despawned.
                obj = objectQuene.Dequeue();
            }
            else
            {
                obj = newObject();
            }
            return obj;
        }

        protected virtual void addObject(object obj)
        {
            // An object that is not assignable to objType is silently not queued.
            if (objType.IsAssignableFrom(obj.GetType()))
            {
                objectQuene.Enqueue(obj);
            }
        }

        protected abstract object newObject();

        protected abstract void destroyObject(object obj);
    }
}
