/*
 * Keeps a tree of red-dot nodes keyed by packed long ids and shows or hides the UI objects
 * registered on each node. HDManager owns the id-to-node dictionary and creates, links and removes
 * nodes, while HDNode holds the state, its parent and children, and its shown objects. A node
 * switched on passes that up to its parent. A node switched off clears itself only when none of
 * its children is on, and then asks its parent to do the same. AddHdBind records links ahead of
 * time; when the source node is created, HdBind attaches the targets already present, and these
 * then receive every state the source takes.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class HDManager : Singleton<HDManager>
    {
        /// <summary>
        /// 不属于某个系统的红点：主界面玩家头像的红点是角色信息（装扮）红点树的根
        /// </summary>
        public static class Others
        {
            public const int PlayerIconHd = HDLayer.GameCore;
        }

        /// <summary>
        /// Every live node by id. Nodes are added by AddNode or by GetHDNode with isCreate, and
        /// removed by RemoveNode or Clean.
        /// </summary>
        private Dictionary<long, HDNode> all = new Dictionary<long, HDNode>();
        /// <summary>
        /// Pending bind links from a source id to the ids that should follow it, kept until HdBind
        /// runs for that source.
        /// </summary>
        Dictionary<long, List<long>> bind_Map = new Dictionary<long, List<long>>();
        /// <summary>
        /// The id packs the key count at bit 60, then keys at bits 40, 30, 20 and 10 with key5 in
        /// the low bits. Keys must stay below 1024 (key1 below 2^20) or they overlap, e.g.
        /// GetHDID(1,2) = (2&lt;&lt;60)+(1&lt;&lt;40)+(2&lt;&lt;30).
        /// </summary>
        public static long GetHDID(long key1, long key2, long key3, long key4, long key5)
        {
            return (5L << 60) + (key1 << 40) + (key2 << 30) + (key3 << 20) + (key4 << 10) + key5;
        }
        public static long GetHDID(long key1, long key2, long key3, long key4)
        {
            return (4L << 60) + (key1 << 40) + (key2 << 30) + (key3 << 20) + (key4 << 10);
        }
        public static long GetHDID(long key1, long key2, long key3)
        {
            return (3L << 60) + (key1 << 40) + (key2 << 30) + (key3 << 20);
        }
        public static long GetHDID(long key1, long key2)
        {
            return (2L << 60) + (key1 << 40) + (key2 << 30);
        }
        public static long GetHDID(long key1)
        {
            return (1L << 60) + (key1 << 40);
        }
        /// <summary>
        /// Releases each node's events, objects and tweens before emptying the dictionary.
        /// </summary>
        public override void Clean()
        {
            foreach (var a in all.Values)
            {
                a.Release();
            }
            all.Clear();
            base.Clean();
        }

        /// <summary>
        /// An existing child id is logged and returned as it is, without moving it to the new
        /// parent or changing its func. A missing parent is created on demand as a root.
        /// </summary>
        public HDNode AddNode(long parent, long child, System.Func<bool> func = null)
        {
            HDNode node;
            if (all.TryGetValue(child, out node))
            {
                LogUtil.LogError($"已存在红点节点：{child}");
                return node;
            }
            HDNode pNode = GetHDNode(parent, true);
            return AddNode(pNode, child, func);
        }

        /// <summary>
        /// Dictionary.Add throws if child is already registered, so this overload expects a new id.
        /// A null parentNode leaves the node as a root, and pending binds for the id are applied
        /// right after.
        /// </summary>
        public HDNode AddNode(HDNode parentNode, long child, System.Func<bool> func = null)
        {
            HDNode node = new HDNode(child, func);
            all.Add(child, node);
            parentNode?.AddChild(node);
            HdBind(child);
            return node;
        }

        public void RemoveNode(long key)
        {
            HDNode node;
            if (all.TryGetValue(key, out node))
            {
                RemoveNode(node);
            }
        }

        /// <summary>
        /// Children are removed from the end because each removal takes the child out of this list
        /// through its Parent, which keeps the lower indices valid. Descendants go recursively
        /// before this node is released and dropped from the dictionary.
        /// </summary>
        public void RemoveNode(HDNode node)
        {
            if (node.Parent != null)
            {
                node.Parent.RemoveChild(node);
            }
            for (int i = node.Childs.Count - 1; i >= 0; i--)
            {
                RemoveNode(node.Childs[i].Key);
            }
            node.Release();
            all.Remove(node.Key);
        }

        public void RemoveNodeChild(long key)
        {
            var node = GetHDNode(key);
            RemoveNodeChild(node);
        }

        /// <summary>
        /// Removes all descendants but keeps the node itself; a null node, as from an unknown key
        /// in the overload above, does nothing.
        /// </summary>
        public void RemoveNodeChild(HDNode node)
        {
            if(node == null)
                return;
            for (int i = node.Childs.Count - 1; i >= 0; i--)
            {
                RemoveNode(node.Childs[i]);
            }
        }

        /// <summary>
        /// With no node for the key the object is hidden instead of being tracked.
        /// </summary>
        public void RegisterHD(long key, GameObject obj)
        {
            HDNode node;
            if (all.TryGetValue(key,out node))
            {
                node.RegisterHD(obj);
                return;
            }
            GameObjectUtil.SetActive(obj, false);
        }

        /// <summary>
        /// With check set, the single object of every descendant is released too. Released objects
        /// keep their current visibility; only their tween is stopped.
        /// </summary>
        public void ReleaseHD(long key, bool check = false)
        {
            HDNode node;
            if (all.TryGetValue(key, out node) && node != null)
            {
                node.ReleaseHD(check);
            }
        }

        public void RegisterMultHD(long key, GameObject obj)
        {
            HDNode node;
            if (all.TryGetValue(key, out node))
            {
                node.RegisterMultHD(obj);
                return;
            }
            GameObjectUtil.SetActive(obj, false);
        }

        public void ReleaseMultHD(long key, GameObject obj)
        {
            HDNode node;
            if (all.TryGetValue(key, out node))
            {
                node.ReleaseMultHD(obj);
            }
        }

        /// <summary>
        /// With isCreate a missing id gets a parentless node without func, and pending binds for it
        /// are applied; otherwise a missing id returns null.
        /// </summary>
        public HDNode GetHDNode(long key, bool isCreate = false)
        {
            HDNode node;
            if (all.TryGetValue(key, out node))
            {
                return node;
            }
            if (isCreate)
            {
                node = new HDNode(key);
                all.Add(key, node);
                HdBind(key);
                return node;
            }
            return null;
        }

        public void FreshNodeState(long key)
        {
            HDNode node;
            if (all.TryGetValue(key, out node))
            {
                node.FreshState();
            }
        }

        public void SetState(long key, bool state)
        {
            HDNode node;
            if (all.TryGetValue(key, out node))
            {
                node.SetState(state);
            }
        }

        /// <summary>
        /// Unknown ids read as off.
        /// </summary>
        public bool GetState(long key)
        {
            HDNode node;
            return all.TryGetValue(key, out node) && node.State;
        }

        /// <summary>
        /// 刷新绑定红点状态
        /// </summary>
        /// <param name="key"></param>
        public void HdBind(long key)
        {
            // Runs when the source node is created. Targets that do not exist yet are skipped, and
            // since the entry is then removed, they are not linked later.
            if (bind_Map.TryGetValue(key, out var map))
            {
                var node = GetHDNode(key);
                foreach (var k in map)
                {
                    var target = GetHDNode(k);
                    if (target != null)
                    {
                        node.Bind(target);
                    }
                }
                bind_Map.Remove(key);
            }
        }

        /// <summary>
        /// Links only take effect when HdBind runs for key, so only links recorded before the node
        /// for key is created are applied.
        /// </summary>
        public void AddHdBind(long key, long key1)
        {
            if (bind_Map.TryGetValue(key, out var map))
            {
                map.Add(key1);
            }
            else
            {
                var list = new List<long>();
                list.Add(key1);
                bind_Map.Add(key, list);
            }
            
        }



    }

    public class HDNode
    {
        public long Key { get; private set; }

        private HDNode parent;
        /// <summary>
        /// Assigning State first pushes the value to every bound node through their SetState, then
        /// stores it. The setter is private, so changes come through SetState.
        /// </summary>
        public bool State
        {
            get { return state; }
            private set
            {
                if (bindList != null)
                {
                    for (int i = 0; i < bindList.Count; i++)
                    {
                        bindList[i].SetState(value);
                    }
                }
                state = value;
            }
        }

        private GameObject hdObj;
        private List<GameObject> hdObjs;

        /// <summary>
        /// Optional check used by FreshState, and by SetState when a non-leaf node is asked to
        /// switch off.
        /// </summary>
        public System.Func<bool> func;

        /// <summary>
        /// One looping scale tween per shown object, created lazily by PlayHDBreathEffect.
        /// </summary>
        private Dictionary<GameObject, Sequence> sequenceDict;

        public HDNode Parent { get { return parent; } set { parent = value; } }
        private List<HDNode> childs = new List<HDNode>();
        public List<HDNode> Childs { get { return childs; } set { childs = value; } }
        private Dictionary<EventCode, System.Action> events = new Dictionary<EventCode, System.Action>();
        public bool IsRoot { get { return Parent == null; } }
        public bool IsLeaf { get { return childs.Count == 0; } }
        List<HDNode> bindList;

        private bool state;

        public HDNode(long key, System.Func<bool> func = null)
        {
            Key = key;
            this.func = func;
        }

        public void SetFunc(System.Func<bool> func = null)
        {
            this.func = func;
        }

        public void AddChild(HDNode node)
        {
            childs.Add(node);
            node.Parent = this;
        }

        /// <summary>
        /// The bound node takes this node's current state at once and follows later changes through
        /// the State setter.
        /// </summary>
        public void Bind(HDNode node)
        {
            if (bindList == null)
            {
                bindList = new List<HDNode>();
            }
            bindList.Add(node);
            node.SetState(State);
        }

        public void RemoveChild(HDNode node)
        {
            childs.Remove(node);
        }

        /// <summary>
        /// Each event code is watched once; the delegate is kept in events so Release can
        /// unregister it.
        /// </summary>
        public void RegisterEvent(EventCode code)
        {
            if (!events.ContainsKey(code))
            {
                events.Add(code, FreshState);
                Singleton<EventModule>.Ins.WatchEvent(code, FreshState);
            }
        }

        public void RegisterHD(GameObject obj)
        {
            hdObj = obj;
            SetHDObjActive(obj);
        }

        public void RegisterMultHD(GameObject obj)
        {
            if (hdObjs == null)
            {
                hdObjs = new List<GameObject>();
            }
            hdObjs.Add(obj);
            SetHDObjActive(obj);
        }

        public void ReleaseMultHD(GameObject obj)
        {
            if (hdObjs != null && hdObjs.Contains(obj))
            {
                StopHDBreathEffect(obj);
                hdObjs.Remove(obj);
            }
        }

        public void ReleaseHD(bool check)
        {
            StopHDBreathEffect(hdObj);
            hdObj = null;
            if (check)
            {
                for (int i = 0; i < childs.Count; i++)
                {
                    childs[i].ReleaseHD(check);
                }
            }
        }

        /// <summary>
        /// Does nothing without func; otherwise applies its result through SetState, so an off
        /// result still respects children that are on.
        /// </summary>
        public void FreshState()
        {
            if (func != null)
            {
                SetState(func());
            }
        }


        /// <summary>
        /// Turning off is refused while any child is on. A non-leaf with func then takes func's
        /// result and may stay on. The parent still receives the requested value, but its own child
        /// check sees this node on and stops there.
        /// </summary>
        public void SetState(bool state)
        {
            if (State == state)
            {
                return;
            }
            if (!state)
            {
                foreach (var item in childs)
                {
                    if (item.State)
                        return;
                }
                if (IsLeaf)
                {
                    State = false;
                }
                else if (func != null)
                    State = func();
                else
                    State = false;
            }
            else
            {
                State = true;
            }
            // Every registered object is shown or hidden to match the new State, which starts or
            // stops its tween.
            if (hdObj != null)
            {
                SetHDObjActive(hdObj);
            }
            if (hdObjs != null)
            {
                foreach (var item in hdObjs)
                {
                    SetHDObjActive(item);
                }
            }

            parent?.SetState(state);
        }

        /// <summary>
        /// Unwatches events, hides and forgets every object, kills tweens without completing them,
        /// and drops links to parent, children and bound nodes. The children themselves are not
        /// released here.
        /// </summary>
        public void Release()
        {
            foreach (var item in events)
            {
                Singleton<EventModule>.Ins.RemoveEvent(item.Key, item.Value);
            }
            if (hdObj!= null)
            {
                GameObjectUtil.SetActive(hdObj, false);
                hdObj = null;
            }
            if (hdObjs != null && hdObjs.Count > 0)
            {
                foreach (var item in hdObjs)
                {
                    GameObjectUtil.SetActive(item, false);
                }
                hdObjs.Clear();
            }
            events.Clear();
            childs.Clear();
            parent = null;

            if (sequenceDict != null)
            {
                foreach (var item in sequenceDict)
                {
                    item.Value.Kill(false);
                }
                sequenceDict.Clear();
            }
            bindList?.Clear();
        }

        private void SetHDObjActive(GameObject go)
        {
            GameObjectUtil.SetActive(go, State);
            if (State)
            {
                PlayHDBreathEffect(go);
            }
            else
            {
                StopHDBreathEffect(go);
            }
        }


        /// <summary>
        /// Any earlier tween on the object is killed and its scale is reset to one. A sequence then
        /// scales it to 1.3 and back, one second each way, looping forever. SetUpdate(true) makes
        /// it ignore Time.timeScale, and SetAutoKill(false) keeps it until it is killed here, in
        /// StopHDBreathEffect or in Release.
        /// </summary>
        private void PlayHDBreathEffect(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            if (sequenceDict == null)
            {
                sequenceDict = new Dictionary<GameObject, Sequence>();
            }
            if (sequenceDict.TryGetValue(go, out var se))
            {
                se.Kill(false);
            }

            go.transform.localScale = Vector3.one;

            se = DOTween.Sequence().SetAutoKill(false).SetUpdate(true); ;
            se.Append(go.transform.DOScale(1.3f, 1f).SetEase(Ease.InSine));
            se.Append(go.transform.DOScale(1f, 1f).SetEase(Ease.OutSine));

            se.SetLoops(-1, LoopType.Restart);

            sequenceDict[go] = se;
        }

        /// <summary>
        /// Kill(false) stops without completing, so the object keeps whatever scale it had until
        /// the next PlayHDBreathEffect resets it.
        /// </summary>
        private void StopHDBreathEffect(GameObject go)
        {
            if (go == null || sequenceDict == null)
            {
                return;
            }
            if (sequenceDict.ContainsKey(go))
            {
                sequenceDict[go].Kill(false);
                sequenceDict.Remove(go);
            }
        }
    }
}
