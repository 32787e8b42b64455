/*
 * Keeps a list of sync nodes, each holding weak references to a source and a destination object
 * plus an action, and runs every node once per LateUpdate. The registration helpers wrap common
 * cases (copying transform values, a public field, or a screen position into UI space) in actions
 * that return false when either object is gone or unusable. OnUpdate drops a node once either weak
 * reference is dead or its action returns false, so a node never resumes; a stopped sync must be
 * registered again.
 */
using HotUpdate.Event;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace HotUpdate.Play
{
    public static class SyncUtils
    {
        /// <summary>
        /// 刷新函数
        /// [return] 返回：true:下帧继续监听刷新，false:下帧不继续监听
        /// </summary>

        // 基本逻辑：注册刷新节点，只能持弱引用。
        // 方便各种UI序列化，不需要通过程序将目标和节点绑在一起。

        private static readonly LinkedList<SyncNode> syncNodes = new LinkedList<SyncNode>();
        /// <summary>
        /// The static constructor subscribes OnUpdate to LateUpdate the first time any member of
        /// this class is used.
        /// </summary>
        static SyncUtils()
        {
            EventModule.Ins.WatchEvent(EventUnityType.LateUpdate, OnUpdate);
        }

        public static void SyncTransform(Transform src, Transform t, SyncType type)
        {
            var ss = new WeakReference(src);
            var tt = new WeakReference(t);

            syncNodes.AddLast(new SyncNode(ss, tt, (s, d) =>
            {
                // The implicit bool test also treats destroyed Unity objects as gone.
                if (!s)
                    return false;
                if (!d)
                    return false;

                var src = s as Transform;
                var dest = d as Transform;

                if (src == null)
                    return false;
                if (dest == null)
                    return false;
                // An inactive source ends the sync for good rather than pausing it.
                if (!src.gameObject.activeInHierarchy)
                    return false;

                if ((type & SyncType.WorldPosition) != 0)
                {
                    dest.position = src.position;
                }

                if ((type & SyncType.WorldRotation) != 0)
                {
                    dest.rotation = src.rotation;
                }

                // The scale flag copies localScale, not a world-space scale.
                if ((type & SyncType.WorldScale) != 0)
                {
                    dest.localScale = src.localScale;
                }

                return true;
            }));
        }

        public static void SyncProperty(UnityEngine.Object src, UnityEngine.Object t, string name)
        {
            var srcType = src.GetType();
            var tType = t.GetType();
            // Only public instance fields are looked up, once at registration; a property or
            // missing name leaves the lookup null and the node is removed on its first update.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField;
            var sp = srcType.GetField(name, flags);
            var tp = tType.GetField(name, flags);

            var ss = new WeakReference(src);
            var tt = new WeakReference(t);

            syncNodes.AddLast(new SyncNode(ss, tt, (s, d) =>
            {
                if (!s)
                    return false;
                if (!d)
                    return false;

                if (sp == null)
                    return false;
                if (tp == null)
                    return false;

                // The source field's value is read from s and written to d every frame.
                tp.SetValue(d, sp.GetValue(s));
                return true;
            }));
        }

        public static void SyncFunction(UnityEngine.Object src, UnityEngine.Object t, Func<UnityEngine.Object, UnityEngine.Object, bool> action)
        {
            var ss = new WeakReference(src);
            var tt = new WeakReference(t);

            // The action is called with null for any object whose weak reference has died, so it
            // must handle null arguments.
            syncNodes.AddLast(new SyncNode(ss, tt, action));
        }

        //同步对象的屏幕坐标到 2D UI Canvas 坐标下
        public static void SyncScreenPosition(Transform src, Transform t, Camera camera)
        {
            var ss = new WeakReference(src);
            var tt = new WeakReference(t);

            syncNodes.AddLast(new SyncNode(ss, tt, (s, d) =>
            {
                if (!s)
                    return false;
                if (!d)
                    return false;

                var src = s as Transform;
                var dest = d as RectTransform;

                if (src == null)
                    return false;
                if (dest == null)
                    return false;
                if (!src.gameObject.activeInHierarchy)
                    return false;

                // The camera is captured directly, not through a weak reference; a destroyed
                // camera ends the sync.
                if (!camera)
                    return false;

                var screenPoint = camera.WorldToScreenPoint(src.position);
                // Moves the origin to the screen center, then rescales from pixels to
                // Container.UISize. With a 1920×1080 screen, UISize 1280×720 and a source at pixel
                // (1440, 810), the offset is (480, 270) and the local position becomes (320, 180).
                screenPoint -= new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
                var size = Container.UISize;
                screenPoint.x *= size.x / Screen.width;
                screenPoint.y *= size.y / Screen.height;
                screenPoint.z = 0f;
                dest.localPosition = screenPoint;
                return true;
            }));
        }

        private static void OnUpdate()
        {
            var current = syncNodes.First;
            while (current != null)
            {
                // The next node is read before a possible removal so the walk can continue.
                var next = current.Next;
                var node = current.Value;
                
                UnityEngine.Object src = null;
                UnityEngine.Object dest = null;
                bool removeFlag = false;
                if (!node.src.IsAlive)
                {
                    removeFlag = true;
                }
                else
                {
                    src = node.src.Target as UnityEngine.Object;
                }
                if (!node.dest.IsAlive)
                {
                    removeFlag = true;
                }
                else
                {
                    dest = node.dest.Target as UnityEngine.Object;
                }
                // The action runs even when a reference has died, receiving null for that object.
                if (!node.action(src, dest))
                {
                    removeFlag = true;
                }
                if (removeFlag)
                {
                    syncNodes.Remove(current);
                }
                
                current = next;
            }
        }
    }

    /// <summary>
    /// Registration record: weak source and destination plus the action called each LateUpdate.
    /// </summary>
    class SyncNode
    {
        public WeakReference src;
        public WeakReference dest;
        public Func<UnityEngine.Object, UnityEngine.Object, bool> action;

        public SyncNode(WeakReference src, WeakReference dest, Func<UnityEngine.Object, UnityEngine.Object, bool> action)
        {
            this.src = src;
            this.dest = dest;
            this.action = action;
        }
    }
}
