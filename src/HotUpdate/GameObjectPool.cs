/*
 * Keeps one entry per asset path, each holding a source prefab, the AssetModule handle that keeps
 * it loaded, and a stack of idle instances. Callers register a path with Initialize, then get
 * instances with Take and hand them back with Restore. Take returns null for a path that was never
 * registered, and Restore destroys objects whose path is not registered. Clear releases every
 * entry. The timed and memory-driven clean-up methods release only entries that currently hold
 * idle instances; each released entry returns its handle to AssetModule and is removed from the
 * dictionary.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 游戏对象池
    /// </summary>
    public static class GameObjectPool
    {
        /// <summary>
        /// Per-path record; restoreState is decided once, on the first instantiation, and from then
        /// on controls whether Restore keeps instances.
        /// </summary>
        private class GObject
        {
            /// <summary>
            /// One shared comparer instance, used by OnMemoryClearUnUsed to sort candidate entries
            /// by lastTakeTime.
            /// </summary>
            private static GObjectReleaseComparer releaseComparer = new GObjectReleaseComparer();
            public static GObjectReleaseComparer ReleaseComparer => releaseComparer;
            /// <summary>
            /// 最大回收数量
            /// </summary>
            private int restoreCount;
            /// <summary>
            /// 资产序列Id
            /// </summary>
            private int serId;
            /// <summary>
            /// 资源实例
            /// </summary>
            private GameObject asset;
            /// <summary>
            /// 待使用的对象栈
            /// </summary>
            private Stack<GameObject> objects;
            /// <summary>
            /// 回收状态:0初始化，1未完成销毁，-1销毁
            /// </summary>
            private int restoreState;
            /// <summary>
            /// 资源路径
            /// </summary>
            public string assetPath;
            /// <summary>
            /// 上次使用此资源的时间
            /// </summary>
            public float lastTakeTime;

            /// <summary>
            /// lastTakeTime starts at registration time, and restoreState stays 0 until the first
            /// Take instantiates the prefab.
            /// </summary>
            public void Initialize(string assetPath, int ser, GameObject source, int restore)
            {
                this.assetPath = assetPath;
                serId = ser;
                asset = source;
                objects = new Stack<GameObject>();
                restoreCount = restore;
                lastTakeTime = Time.time;
            }
            /// <summary>
            /// 从对象池中获取实体游戏对象
            /// </summary>
            /// <returns></returns>
            public GameObject Take()
            {
                //实例被销毁则返回空
                if (!asset)
                {
                    LogUtil.LogError($"从对象池中获取游戏对象无资源，资源引用id={serId}");
                    return null;
                }
                lastTakeTime = Time.time;

                //缓存中有闲置对象则获取
                if (objects.Count > 0)
                {
                    // A popped instance is returned as it was restored, still parented under
                    // Container.HideLayer; reparenting it is up to the caller.
                    return objects.Pop();
                }
                else
                {
                    var obj = Object.Instantiate(asset);
                    // Checked only on the first instantiation. If the prefab has no AutoDestroy
                    // component in its hierarchy, state 1 lets Restore keep instances; otherwise
                    // -1 makes every later Restore destroy them.
                    if (restoreState == 0)
                    {
                        restoreState = obj.GetComponentInChildren<AutoDestroy>() == null ? 1 : -1;
                    }
                    return obj;
                }
            }
            /// <summary>
            /// 回收到对象池
            /// </summary>
            /// <param name="obj"></param>
            public void Restore(GameObject obj)
            {
                //根据隐藏对象在hideroot中的层级；满足可以回收和未到达池子容量
                if (restoreState == 1 && objects.Count < restoreCount)
                {
                    objects.Push(obj);
                    // The instance keeps its active state; only its parent changes to
                    // Container.HideLayer.
                    obj.transform.SetParent(Container.HideLayer);
                }
                else
                {
                    // Also reached while restoreState is still 0, before any Take has
                    // instantiated. Example: with restoreCount 3 and 3 idle instances, a fourth
                    // restored object lands here and is destroyed.
                    Object.Destroy(obj);
                }
            }
            /// <summary>
            /// 释放
            /// </summary>
            public void Release()
            {
                // Only idle instances are destroyed; instances still held by callers are not
                // tracked and stay alive.
                while (objects.Count > 0)
                {
                    Object.Destroy(objects.Pop());
                }
                objects.TrimExcess();
                asset = null;
                // The handle is released at most once because serId becomes -1 afterwards, and
                // values of 0 or less are not passed to AssetModule.
                if (serId > 0)
                {
                    Singleton<AssetModule>.Ins.Release(serId);
                    serId = -1;
                }
                // After this, Restore and ClearEnable would hit a null stack, so every caller
                // removes the entry from the dictionary right after releasing it.
                objects = null;
            }

            /// <summary>
            /// True only when at least one idle instance exists and time - lastTakeTime &gt;=
            /// interval. Example: lastTakeTime 100, time 160 and interval 60 gives 60 &gt;= 60, so
            /// true; with no idle instances the result is false however old the entry is.
            /// </summary>
            public bool ClearEnable(float time, float interval = 0f)
            {
                //栈中有储存和距离上次使用之间的时间大于间隔则可以清理
                if (objects.Count > 0 && (time - lastTakeTime >= interval))
                {
                    return true;
                }
                return false;
            }

        }

        private class GObjectReleaseComparer : IComparer<GObject>
        {
            public int Compare(GObject x,GObject y)
            {
                // Ascending order puts the entry taken longest ago first.
                return x.lastTakeTime.CompareTo(y.lastTakeTime);
            }
        }

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        private static bool inited = false;
        /// <summary>
        /// 维护的缓存对象
        /// </summary>
        private static readonly Dictionary<string, GObject> objects = new Dictionary<string, GObject>();

        public static bool Initialize(string assetPath, int ser, GameObject asset, int restoreCount)
        {
            if (!inited)
            {
                inited = true;
            }
            // A second call for a path that is already registered leaves the existing entry as it
            // is and returns false; the passed serId and asset are not stored.
            if (!objects.ContainsKey(assetPath))
            {
                GObject obj = new GObject();
                obj.Initialize(assetPath, ser, asset, restoreCount);
                objects.Add(assetPath, obj);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 从对象池中获取游戏对象实例
        /// </summary>
        /// <param name="url">资源URL</param>
        /// <returns></returns>
        public static GameObject Take(string url)
        {
            if (objects.TryGetValue(url, out GObject obj))
            {
                return obj.Take();
            }
            return null;
        }
        /// <summary>
        /// 回收游戏对象
        /// </summary>
        /// <param name="url">资源URL</param>
        /// <param name="obj"></param>
        public static void Restore(string url, GameObject obj)
        {
            // Unity's overloaded bool check is false for null and for already destroyed objects,
            // so such objects are neither pooled nor destroyed again.
            if (!obj)
            {
                LogUtil.LogError("缓存的游戏对象己销毁:" + url);
                return;
            }
            if (!string.IsNullOrEmpty(url) && objects.TryGetValue(url, out GObject value))
            {
                value.Restore(obj);
            }
            else
            {
                // Objects whose path is empty or not registered are destroyed rather than kept.
                Object.Destroy(obj);
            }
        }
        /// <summary>
        /// 清空当前池
        /// </summary>
        public static void Clear()
        {
            if (objects.Count > 0)
            {
                var list = new List<string>();
                foreach (var item in objects)
                {
                    item.Value.Release();
                    list.Add(item.Key);
                }
                // Keys are removed in a second loop because a Dictionary cannot be changed while
                // it is being enumerated.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    objects.Remove(list[i]);
                }
                objects.TrimExcess();
            }
        }
        private static bool OnTimerClearUnUsed(float time, float interval)
        {
            // The result reports whether the pool had any entries before this pass, not whether
            // anything was released.
            bool result = objects.Count > 0;
            if (objects.Count > 0)
            {
                var list = new List<string>();
                foreach (var value in objects)
                {
                    if (value.Value.ClearEnable(time, interval))
                    {
                        value.Value.Release();
                        list.Add(value.Key);
                    }
                }
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    objects.Remove(list[i]);
                }
                objects.TrimExcess();
                list.Clear();
            }
            return result;
        }
        /// <summary>
        /// 清理未使用的
        /// </summary>
        private static int OnMemoryClearUnUsed(float time, int count)
        {
            //对象池中有对象，则清除
            if (objects.Count > 0)
            {
                var list = new List<GObject>();
                //储存闲置，且闲置时间到达清理时间的对象
                foreach (var item in objects)
                {
                    // With the default interval of 0, any entry that has idle instances qualifies,
                    // as long as time is not earlier than its lastTakeTime.
                    if (item.Value.ClearEnable(time))
                    {
                        list.Add(item.Value);
                    }
                }
                if (list.Count > 0)
                {
                    // Example: candidates with lastTakeTime 30, 10 and 20 and count 2 sort to 10,
                    // 20, 30, so the entries taken at 10 and 20 are released and 2 is returned. If
                    // count exceeds the number of candidates, all candidates are released.
                    list.Sort(GObject.ReleaseComparer);
                    count = list.Count > count ? count : list.Count;
                    for (int i = count - 1; i >= 0; i--)
                    {
                        list[i].Release();
                        objects.Remove(list[i].assetPath);
                    }
                    objects.TrimExcess();
                    list.Clear();

                    return count;
                }
            }
            return 0;
        }
    }
}
