/*
 * Pools instances of a prefab component. Instances are kept across scene loads and stay inactive
 * while idle. Each hook calls the matching IPoolableObject method on every such component of the
 * instance's GameObject, in place of the base class's checks on the pooled object itself.
 */
namespace asap.core.common
{
    using System;
    using UnityEngine;
    using Object = UnityEngine.Object;

    public class GameObjectPool<T> : AObjectPool where T : Component
    {
        private T prefab;

        public GameObjectPool(T prefab,int preloadNum, int maxSize) : base(typeof(T), preloadNum, maxSize)
        {
            this.prefab = prefab;
        }

        protected override object newObject()
        {
            T obj = Object.Instantiate(prefab);
            Object.DontDestroyOnLoad(obj);
            onCreateObject(obj);
            return obj;
        }

        protected override void destroyObject(object obj)
        {
            // UnityEngine.Object reports a destroyed object as equal to null, so instances already
            // destroyed elsewhere are skipped.
            if (obj.Equals(null))
            {
                return;
            }
            onDestroyObject(obj);
            Object.Destroy((obj as T).gameObject);
        }

        protected override void onCreateObject(object obj)
        {
            GameObject go = (obj as T).gameObject;
            // New instances start inactive, so preloaded and queued copies stay hidden until they
            // are spawned.
            go.SetActive(false);
            //处理IPoll
            var poolObjs = go.GetComponents<IPoolableObject>();
            foreach (var item in poolObjs)
            {
                item.OnPoolCreate(this);
            }
        }

        protected override void onDestroyObject(object obj)
        {
            GameObject go = (obj as T).gameObject;
            if (go.Equals(null))
            {
                return;
            }
            var poolObjs = go.GetComponents<IPoolableObject>();
            foreach (var item in poolObjs)
            {
                item.OnPoolDestroy();
            }
        }

        protected override void onSpawnObject(object obj)
        {
            GameObject go = (obj as T).gameObject;
            if (!go.activeSelf)
            {
                go.SetActive(true);
            }
            var poolObjs = go.GetComponents<IPoolableObject>();
            foreach (var item in poolObjs)
            {
                item.OnSpawn();
            }
        }

        protected override void onDespawnObject(object obj)
        {
            GameObject go = (obj as T).gameObject;
            var poolObjs = go.GetComponents<IPoolableObject>();
            foreach (var iPoolObj in poolObjs)
            {
                iPoolObj.OnDespawn();
            }

            // The object is detached to the scene root first, since DontDestroyOnLoad only applies
            // to root GameObjects. Passing false keeps the local position, rotation and scale
            // values.
            go.transform.SetParent(null, false);
            Object.DontDestroyOnLoad(go);
            
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }

        public override void Release()
        {
            // Idle instances are destroyed before the prefab reference is dropped.
            base.Release();
            prefab = null;
        }
    }
}
