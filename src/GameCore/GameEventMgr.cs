/*
 * Dispatches events keyed either by an integer id or by a string name to delegates taking zero to
 * three arguments. Listeners tied to a GameObject and plain listeners are kept in separate tables.
 * The public AddListener, RemoveListener and Raise overloads only forward to the private Do*
 * methods, which share these tables through one lazily created instance. While a key is being
 * raised it sits in a raising list, and adds and removes for that key are parked in pending tables
 * that DoRaise merges once its invocation loops end. Lists that become empty are cleared and
 * queued for reuse by the Spawn methods rather than discarded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameCore
{
    /// <summary>
    /// The constructor is private, so the only instance comes from Instance or Init, and every
    /// caller shares the same tables.
    /// </summary>
    public class GameEventMgr
    {
        /// <summary>
        /// Pairs a listener with the GameObject that bounds its life. Being a struct without its
        /// own Equals, List.Contains and List.Remove match an entry only when both the GameObject
        /// and the delegate compare equal, so removal must name the same object used at add time.
        /// </summary>
        private struct DelegateGameObjectBonding
        {
            public DelegateGameObjectBonding(GameObject game_object, Delegate del)
            {
                gameObject = game_object;
                listener = del;
            }
            public GameObject gameObject;
            public Delegate listener;
        }

        /// <summary>
        /// Created on first use of Instance or Init and never reset; Clear empties the tables but
        /// keeps this object.
        /// </summary>
        private static GameEventMgr _instance;
        /// <summary>
        /// When true, DoAddListener refuses a listener already present in the target list and logs
        /// it; when false, the same listener can be added twice and then runs twice per raise.
        /// </summary>
        public static bool _isDebugMode = false;
        public static GameEventMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameEventMgr();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Safe to call after Instance has already created the object: only the debug flag changes
        /// then, e.g. Instance used first, then Init(true), gives the same instance with duplicate
        /// checks turned on.
        /// </summary>
        public static void Init(bool is_debug_mode = false)
        {
            if (_instance == null)
            {
                _instance = new GameEventMgr();
            }
            _isDebugMode = is_debug_mode;
            if (_isDebugMode)
            {
                Debug.Log("[GameEventMgr]Init: Running in debug mode");
            }
        }

        /// <summary>
        /// Pools of emptied lists refilled by the Despawn methods and drained by the Spawn methods,
        /// so keys that come and go reuse list objects.
        /// </summary>
        private readonly Queue<List<Delegate>> _listenerListQueue = new Queue<List<Delegate>>();
        private readonly Queue<List<DelegateGameObjectBonding>> _listenerBondingListQueue = new Queue<List<DelegateGameObjectBonding>>();

        /// <summary>
        /// Active listener lists per key. In each list every entry has the same delegate type as
        /// its first entry, because the non-pending add path rejects any other type.
        /// </summary>
        private readonly Dictionary<int, List<Delegate>> _eventTable = new Dictionary<int, List<Delegate>>();
        private readonly Dictionary<int, List<DelegateGameObjectBonding>> _eventObjTable = new Dictionary<int, List<DelegateGameObjectBonding>>();
        private readonly Dictionary<string, List<Delegate>> _strEventTable = new Dictionary<string, List<Delegate>>();
        private readonly Dictionary<string, List<DelegateGameObjectBonding>> _strEventObjTable = new Dictionary<string, List<DelegateGameObjectBonding>>();

        /// <summary>
        /// Adds and removes made while their key is in a raising list land here and are applied by
        /// DoRaise after its loops; the Name tables do the same for string keys.
        /// </summary>
        private readonly Dictionary<int, List<Delegate>> _pendingAddTable = new Dictionary<int, List<Delegate>>();
        private readonly Dictionary<int, List<DelegateGameObjectBonding>> _pendingObjAddTable = new Dictionary<int, List<DelegateGameObjectBonding>>();
        private readonly Dictionary<int, List<Delegate>> _pendingRemoveTable = new Dictionary<int, List<Delegate>>();
        private readonly Dictionary<int, List<DelegateGameObjectBonding>> _pendingObjRemoveTable = new Dictionary<int, List<DelegateGameObjectBonding>>();
        private readonly Dictionary<string, List<Delegate>> _pendingAddNameTable = new Dictionary<string, List<Delegate>>();
        private readonly Dictionary<string, List<DelegateGameObjectBonding>> _pendingObjAddNameTable = new Dictionary<string, List<DelegateGameObjectBonding>>();
        private readonly Dictionary<string, List<Delegate>> _pendingRemoveNameTable = new Dictionary<string, List<Delegate>>();
        private readonly Dictionary<string, List<DelegateGameObjectBonding>> _pendingObjRemoveNameTable = new Dictionary<string, List<DelegateGameObjectBonding>>();

        /// <summary>
        /// Keys whose Raise is in progress; used as a set through Contains, so a lookup scans the
        /// whole list.
        /// </summary>
        private readonly List<int> _raisingEventIds = new List<int>();
        private readonly List<string> _raisingEventNames = new List<string>();


        private GameEventMgr() { }

        #region Add & Remove event listener
        /// <summary>
        /// The delegate type stored depends on the overload's type arguments, e.g.
        /// AddListener&lt;int&gt; stores an Action&lt;int&gt;, and a later AddListener&lt;float&gt;
        /// on the same id is refused with a logged error unless the id is mid-raise.
        /// </summary>
        public void AddListener(int event_id, Action new_listener, GameObject life_cycle_obj = null)
        {
            DoAddListener(event_id, new_listener, life_cycle_obj);
        }
        public void AddListener<T>(int event_id, Action<T> new_listener, GameObject life_cycle_obj = null)
        {
            DoAddListener(event_id, new_listener, life_cycle_obj);
        }
        public void AddListener<T1, T2>(int event_id, Action<T1, T2> new_listener, GameObject life_cycle_obj = null)
        {
            DoAddListener(event_id, new_listener, life_cycle_obj);
        }
        public void AddListener<T1, T2, T3>(int event_id, Action<T1, T2, T3> new_listener, GameObject life_cycle_obj = null)
        {
            DoAddListener(event_id, new_listener, life_cycle_obj);
        }

        /// <summary>
        /// String names form a key space separate from integer ids, so the name of an event and an
        /// id never share listeners.
        /// </summary>
        public void AddListener(string event_name, Action new_listener, GameObject life_cycle_obj = null)
        {
            DoAddListener(event_name, new_listener, life_cycle_obj);
        }
        public void AddListener<T>(string event_name, Action<T> new_listener, GameObject life_cycle_obj = null)
        {
            DoAddListener(event_name, new_listener, life_cycle_obj);
        }
        public void AddListener<T1, T2>(string event_name, Action<T1, T2> new_listener, GameObject life_cycle_obj = null)
        {
            DoAddListener(event_name, new_listener, life_cycle_obj);
        }
        public void AddListener<T1, T2, T3>(string event_name, Action<T1, T2, T3> new_listener, GameObject life_cycle_obj = null)
        {
            DoAddListener(event_name, new_listener, life_cycle_obj);
        }



        /// <summary>
        /// Pass the same life_cycle_obj given to AddListener: with a GameObject only the bonding
        /// table is searched, without one only the plain table.
        /// </summary>
        public void RemoveListener(int event_id, Action listener, GameObject life_cycle_obj = null)
        {
            DoRemoveListener(event_id, listener, life_cycle_obj);
        }
        public void RemoveListener<T>(int event_id, Action<T> listener, GameObject life_cycle_obj = null)
        {
            DoRemoveListener(event_id, listener, life_cycle_obj);
        }
        public void RemoveListener<T1, T2>(int event_id, Action<T1, T2> listener, GameObject life_cycle_obj = null)
        {
            DoRemoveListener(event_id, listener, life_cycle_obj);
        }
        public void RemoveListener<T1, T2, T3>(int event_id, Action<T1, T2, T3> listener, GameObject life_cycle_obj = null)
        {
            DoRemoveListener(event_id, listener, life_cycle_obj);
        }

        public void RemoveListener(string event_name, Action listener, GameObject life_cycle_obj = null)
        {
            DoRemoveListener(event_name, listener, life_cycle_obj);
        }
        public void RemoveListener<T>(string event_name, Action<T> listener, GameObject life_cycle_obj = null)
        {
            DoRemoveListener(event_name, listener, life_cycle_obj);
        }
        public void RemoveListener<T1, T2>(string event_name, Action<T1, T2> listener, GameObject life_cycle_obj = null)
        {
            DoRemoveListener(event_name, listener, life_cycle_obj);
        }
        public void RemoveListener<T1, T2, T3>(string event_name, Action<T1, T2, T3> listener, GameObject life_cycle_obj = null)
        {
            DoRemoveListener(event_name, listener, life_cycle_obj);
        }
        #endregion

        #region Raise event
        /// <summary>
        /// Arguments are packed into an object array and the listener is called by reflection, so a
        /// listener whose parameters don't fit them throws inside Invoke and is dropped by DoRaise.
        /// The bool result of DoRaise is discarded here.
        /// </summary>
        public void Raise(int event_id)
        {
            DoRaise(event_id);
        }
        public void Raise<T>(int event_id, T arg1)
        {
            DoRaise(event_id, arg1);
        }
        public void Raise<T1, T2>(int event_id, T1 arg1, T2 arg2)
        {
            DoRaise(event_id, arg1, arg2);
        }
        public void Raise<T1, T2, T3>(int event_id, T1 arg1, T2 arg2, T3 arg3)
        {
            DoRaise(event_id, arg1, arg2, arg3);
        }

        public void Raise(string event_name)
        {
            DoRaise(event_name);
        }
        public void Raise<T>(string event_name, T arg1)
        {
            DoRaise(event_name, arg1);
        }
        public void Raise<T1, T2>(string event_name, T1 arg1, T2 arg2)
        {
            DoRaise(event_name, arg1, arg2);
        }
        public void Raise<T1, T2, T3>(string event_name, T1 arg1, T2 arg2, T3 arg3)
        {
            DoRaise(event_name, arg1, arg2, arg3);
        }
        #endregion

        /// <summary>
        /// Unity's == null is true for destroyed objects, so this prunes entries whose GameObject
        /// was destroyed. Only the two bonding tables are scanned, and lists left empty stay in
        /// their tables.
        /// </summary>
        public void ClearNullGameObjectListeners()
        {
            using (var enumerator = _eventObjTable.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var list = enumerator.Current.Value;
                    for (int i = 0; i < list.Count; ++i)
                    {
                        if (list[i].gameObject == null)
                        {
                            // Stepping i back keeps the scan aligned after removal, e.g. with
                            // [dead, live] index 0 is removed, i goes to -1 and then 0, so the
                            // live entry is still checked.
                            list.RemoveAt(i--);
                        }
                    }
                }
            }
            using (var enumerator = _strEventObjTable.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var list = enumerator.Current.Value;
                    for (int i = 0; i < list.Count; ++i)
                    {
                        if (list[i].gameObject == null)
                        {
                            list.RemoveAt(i--);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hands out a pooled list when one is queued, otherwise a new one; either way it is empty,
        /// since Despawn clears before queuing.
        /// </summary>
        private List<Delegate> SpawnDelegateList()
        {
            if (_listenerListQueue.Count > 0)
            {
                return _listenerListQueue.Dequeue();
            }
            return new List<Delegate>();
        }
        /// <summary>
        /// The caller gives up the list here: it is cleared and may be handed out again for another
        /// key, so it must not stay in a table.
        /// </summary>
        private void DespawnDelegateList(List<Delegate> list)
        {
            if (list == null)
            {
                return;
            }
            list.Clear();
            _listenerListQueue.Enqueue(list);
        }
        private List<DelegateGameObjectBonding> SpawnDelegateBondingList()
        {
            if (_listenerBondingListQueue.Count > 0)
            {
                return _listenerBondingListQueue.Dequeue();
            }
            return new List<DelegateGameObjectBonding>();
        }
        private void DespawnDelegateBondingList(List<DelegateGameObjectBonding> list)
        {
            if (list == null)
            {
                return;
            }
            list.Clear();
            _listenerBondingListQueue.Enqueue(list);
        }

        /// <summary>
        /// Returns false only for a null listener or a delegate type that differs from the list's
        /// first entry; the public wrappers ignore the result.
        /// </summary>
        private bool DoAddListener(int event_id, Delegate new_listener, GameObject life_cycle_obj = null)
        {
            if (new_listener == null)
            {
                Debug.LogError(string.Format("[GameEventMgr]DoAddListener: Can't add empty listener for event {0}!", event_id));
                return false;
            }
            bool add_suc = true;
            // While this id is raising, DoRaise is walking its lists, so the listener is parked in
            // a pending table instead of being inserted mid-loop. This path skips the type and
            // duplicate checks.
            if (_raisingEventIds.Contains(event_id))
            {
                if (life_cycle_obj != null)
                {
                    if (!_pendingObjAddTable.TryGetValue(event_id, out List<DelegateGameObjectBonding> list))
                    {
                        list = SpawnDelegateBondingList();
                        _pendingObjAddTable[event_id] = list;
                    }
                    list.Add(new DelegateGameObjectBonding(life_cycle_obj, new_listener));
                }
                else
                {
                    if (!_pendingAddTable.TryGetValue(event_id, out List<Delegate> list))
                    {
                        list = SpawnDelegateList();
                        _pendingAddTable[event_id] = list;
                    }
                    list.Add(new_listener);
                }
            }
            else
            {
                if (life_cycle_obj != null)
                {
                    // A missing list is created and stored before any check, so a refused add can
                    // leave an empty list registered for the id.
                    if (!_eventObjTable.TryGetValue(event_id, out List<DelegateGameObjectBonding> list))
                    {
                        list = SpawnDelegateBondingList();
                        _eventObjTable[event_id] = list;
                    }
                    // Comparing with the first entry is enough because each entry already there
                    // passed the same check, e.g. a list of Action<int> refuses an Action<int,
                    // string>.
                    if (list.Count == 0 || list[0].listener.GetType() == new_listener.GetType())
                    {
                        var obj_del = new DelegateGameObjectBonding(life_cycle_obj, new_listener);
                        // Matches only an entry with both the same GameObject and an equal
                        // delegate; the same method bound to a different GameObject counts as new.
                        if (_isDebugMode && list.Contains(obj_del))
                        {
                            Debug.LogError(string.Format("[GameEventMgr]DoAddListener: Already in the list, will not add it again [{0}.{1}]", new_listener.Target, new_listener.Method?.Name));
                        }
                        else
                        {
                            list.Add(obj_del);
                        }
                    }
                    else if (list[0].listener.GetType() != new_listener.GetType())
                    {
                        Debug.LogError(string.Format("[GameEventMgr]DoAddListener: Attempting to add listener with inconsistent signature for event {0}. Current listeners type({1}) != added type({2})", event_id, list[0].listener.GetType().Name, new_listener.GetType().Name));
                        add_suc = false;
                    }
                }
                else
                {
                    // Same rules as the bonding branch, applied to listeners with no GameObject.
                    if (!_eventTable.TryGetValue(event_id, out List<Delegate> list))
                    {
                        list = SpawnDelegateList();
                        _eventTable[event_id] = list;
                    }
                    if (list.Count == 0 || list[0].GetType() == new_listener.GetType())
                    {
                        if (_isDebugMode && list.Contains(new_listener))
                        {
                            Debug.LogError(string.Format("[GameEventMgr]DoAddListener: Already in the list, will not add it again [{0}.{1}]", new_listener.Target, new_listener.Method?.Name));
                        }
                        else
                        {
                            list.Add(new_listener);
                        }
                    }
                    else if (list[0].GetType() != new_listener.GetType())
                    {
                        Debug.LogError(string.Format("[GameEventMgr]DoAddListener: Attempting to add listener with inconsistent signature for event {0}. Current listeners type({1}) != added type({2})", event_id, list[0].GetType().Name, new_listener.GetType().Name));
                        add_suc = false;
                    }
                }
            }
            return add_suc;
        }
        /// <summary>
        /// Mirrors the integer overload step by step, with the name tables and _raisingEventNames
        /// in place of the id ones.
        /// </summary>
        private bool DoAddListener(string event_name, Delegate new_listener, GameObject life_cycle_obj = null)
        {
            if (new_listener == null)
            {
                Debug.LogError("[GameEventMgr]DoAddListener: Can't add empty listener for event " + event_name + "!");
                return false;
            }
            bool add_suc = true;
            // Deferring while the name is raising keeps DoRaise's loops over the name's lists from
            // seeing inserted entries.
            if (_raisingEventNames.Contains(event_name))
            {
                if (life_cycle_obj != null)
                {
                    if (!_pendingObjAddNameTable.TryGetValue(event_name, out List<DelegateGameObjectBonding> list))
                    {
                        list = SpawnDelegateBondingList();
                        _pendingObjAddNameTable[event_name] = list;
                    }
                    list.Add(new DelegateGameObjectBonding(life_cycle_obj, new_listener));
                }
                else
                {
                    if (!_pendingAddNameTable.TryGetValue(event_name, out List<Delegate> list))
                    {
                        list = SpawnDelegateList();
                        _pendingAddNameTable[event_name] = list;
                    }
                    list.Add(new_listener);
                }
            }
            else
            {
                if (life_cycle_obj != null)
                {
                    // As in the id path, the list is registered before the type check, so a
                    // refused first add leaves an empty list in the table.
                    if (!_strEventObjTable.TryGetValue(event_name, out List<DelegateGameObjectBonding> list))
                    {
                        list = SpawnDelegateBondingList();
                        _strEventObjTable[event_name] = list;
                    }
                    if (list.Count == 0 || list[0].listener.GetType() == new_listener.GetType())
                    {
                        var obj_del = new DelegateGameObjectBonding(life_cycle_obj, new_listener);
                        if (_isDebugMode && list.Contains(obj_del))
                        {
                            Debug.LogError(string.Format("[GameEventMgr]DoAddListener: Already in the list, will not add it again [{0}.{1}]", new_listener.Target, new_listener.Method?.Name));
                        }
                        else
                        {
                            list.Add(obj_del);
                        }
                    }
                    else if (list[0].listener.GetType() != new_listener.GetType())
                    {
                        Debug.LogError("[GameEventMgr]DoAddListener: Attempting to add listener with inconsistent signature for event " + event_name + ". Current listeners type(" + list[0].listener.GetType().Name + ") != added type(" + new_listener.GetType().Name + ")");
                        add_suc = false;
                    }
                }
                else
                {
                    if (!_strEventTable.TryGetValue(event_name, out List<Delegate> list))
                    {
                        list = SpawnDelegateList();
                        _strEventTable[event_name] = list;
                    }
                    if (list.Count == 0 || list[0].GetType() == new_listener.GetType())
                    {
                        if (_isDebugMode && list.Contains(new_listener))
                        {
                            Debug.LogError(string.Format("[GameEventMgr]DoAddListener: Already in the list, will not add it again [{0}.{1}]", new_listener.Target, new_listener.Method?.Name));
                        }
                        else
                        {
                            list.Add(new_listener);
                        }
                    }
                    else if (list[0].GetType() != new_listener.GetType())
                    {
                        Debug.LogError("[GameEventMgr]DoAddListener: Attempting to add listener with inconsistent signature for event " + event_name + ". Current listeners type(" + list[0].GetType().Name + ") != added type(" + new_listener.GetType().Name + ")");
                        add_suc = false;
                    }
                }
            }
            return add_suc;
        }

        /// <summary>
        /// Returns true when a removal was queued or when the list had entries; List.Remove's own
        /// result is not checked, so true does not prove a matching entry was found.
        /// </summary>
        private bool DoRemoveListener(int event_id, Delegate listener, GameObject life_cycle_obj = null)
        {
            if (listener == null)
            {
                Debug.LogError(string.Format("[GameEventMgr]DoRemoveListener: Can't remove empty listener for event {0}!", event_id));
                return false;
            }
            bool remove_suc = false;
            // A removal requested mid-raise waits in a pending table; the listener still runs for
            // the rest of the current raise if it has not been reached yet.
            if (_raisingEventIds.Contains(event_id))
            {
                if (life_cycle_obj != null)
                {
                    if (!_pendingObjRemoveTable.TryGetValue(event_id, out List<DelegateGameObjectBonding> list))
                    {
                        list = SpawnDelegateBondingList();
                        _pendingObjRemoveTable[event_id] = list;
                    }
                    list.Add(new DelegateGameObjectBonding(life_cycle_obj, listener));
                }
                else
                {
                    if (!_pendingRemoveTable.TryGetValue(event_id, out List<Delegate> list))
                    {
                        list = SpawnDelegateList();
                        _pendingRemoveTable[event_id] = list;
                    }
                    list.Add(listener);
                }
                remove_suc = true;
            }
            else
            {
                if (life_cycle_obj != null)
                {
                    if (_eventObjTable.TryGetValue(event_id, out List<DelegateGameObjectBonding> list))
                    {
                        if (list.Count > 0)
                        {
                            // Removes only the first matching entry, so a listener added twice
                            // outside debug mode needs two removals.
                            list.Remove(new DelegateGameObjectBonding(life_cycle_obj, listener));
                            remove_suc = true;
                        }
                        // An emptied list goes back to the pool and its key is dropped, so the
                        // next add spawns a fresh list and the type check starts over.
                        if (list.Count == 0)
                        {
                            DespawnDelegateBondingList(list);
                            _eventObjTable.Remove(event_id);
                        }
                    }
                }
                else
                {
                    if (_eventTable.TryGetValue(event_id, out List<Delegate> list))
                    {
                        if (list.Count > 0)
                        {
                            list.Remove(listener);
                            remove_suc = true;
                        }
                        if (list.Count == 0)
                        {
                            DespawnDelegateList(list);
                            _eventTable.Remove(event_id);
                        }
                    }
                }
            }
            return remove_suc;
        }
        /// <summary>
        /// Mirrors the integer overload with the name tables and _raisingEventNames.
        /// </summary>
        private bool DoRemoveListener(string event_name, Delegate listener, GameObject life_cycle_obj = null)
        {
            if (listener == null)
            {
                Debug.LogError("[GameEventMgr]DoRemoveListener: Can't remove empty listener for event " + event_name + "!");
                return false;
            }
            bool remove_suc = false;
            if (_raisingEventNames.Contains(event_name))
            {
                if (life_cycle_obj != null)
                {
                    if (!_pendingObjRemoveNameTable.TryGetValue(event_name, out List<DelegateGameObjectBonding> list))
                    {
                        list = SpawnDelegateBondingList();
                        _pendingObjRemoveNameTable[event_name] = list;
                    }
                    list.Add(new DelegateGameObjectBonding(life_cycle_obj, listener));
                }
                else
                {
                    if (!_pendingRemoveNameTable.TryGetValue(event_name, out List<Delegate> list))
                    {
                        list = SpawnDelegateList();
                        _pendingRemoveNameTable[event_name] = list;
                    }
                    list.Add(listener);
                }
                remove_suc = true;
            }
            else
            {
                if (life_cycle_obj != null)
                {
                    // A key with no list means nothing to remove, and false is returned.
                    if (_strEventObjTable.TryGetValue(event_name, out List<DelegateGameObjectBonding> list))
                    {
                        if (list.Count > 0)
                        {
                            list.Remove(new DelegateGameObjectBonding(life_cycle_obj, listener));
                            remove_suc = true;
                        }
                        if (list.Count == 0)
                        {
                            DespawnDelegateBondingList(list);
                            _strEventObjTable.Remove(event_name);
                        }
                    }
                }
                else
                {
                    if (_strEventTable.TryGetValue(event_name, out List<Delegate> list))
                    {
                        if (list.Count > 0)
                        {
                            list.Remove(listener);
                            remove_suc = true;
                        }
                        if (list.Count == 0)
                        {
                            DespawnDelegateList(list);
                            _strEventTable.Remove(event_name);
                        }
                    }
                }
            }
            return remove_suc;
        }

        /// <summary>
        /// MethodInfo.Invoke wraps an exception thrown by the target in a
        /// TargetInvocationException, so the inner exception, when present, holds the listener's
        /// own message and stack trace.
        /// </summary>
        private void LogException(Exception ex, string event_tag, string method_name)
        {
            var log = ex.Message;
            var stack_trace = ex.StackTrace;
            if (ex.InnerException != null)
            {
                log = ex.InnerException.Message;
                stack_trace = ex.InnerException.StackTrace;
            }
            Debug.LogError("[GameEventMgr]" + method_name + ": Event(" + event_tag + ") " + log + "\nStack Trace: " + stack_trace);
        }
        /// <summary>
        /// A raise of the same id from inside one of its own listeners is refused and returns
        /// false, while other ids may be raised and nest. Returns true when at least one listener
        /// ran without throwing.
        /// </summary>
        private bool DoRaise(int event_id, params object[] args)
        {
            if (_raisingEventIds.Contains(event_id))
            {
                Debug.LogError(string.Format("[GameEventMgr]DoRaise: Can't raise event({0}) again inside the same event raising process!", event_id));
                return false;
            }
            var raise = false;
            // Marked before any invocation so listener calls to add or remove for this id are
            // diverted into the pending tables.
            _raisingEventIds.Add(event_id);
            // 带GameObjectBonding的监听表需要先执行
            if (_eventObjTable.TryGetValue(event_id, out List<DelegateGameObjectBonding> list_obj))
            {
                for (int i = 0; i < list_obj.Count; ++i)
                {
                    var obj = list_obj[i];
                    // Entries whose GameObject was destroyed are dropped here without being
                    // invoked.
                    if (obj.gameObject != null)
                    {
                        try
                        {
                            // Calls the delegate's method on its target with the packed arguments;
                            // a mismatch in count or type fails here and goes to the catch.
                            obj.listener.Method.Invoke(obj.listener.Target, args);
                            raise = true;
                        }
                        catch (Exception ex)
                        {
                            // A listener that throws once is removed for good; stepping i back
                            // keeps the next entry from being skipped, e.g. removing index 1 of
                            // [A, B, C] lets C, now at 1, run next.
                            list_obj.RemoveAt(i--);
                            LogException(ex, string.Format("{0}_Obj[{1}]", event_id, obj.gameObject.name), "DoRaise");
                        }
                    }
                    else
                    {
                        list_obj.RemoveAt(i--);
                        Debug.Log(string.Format("[GameEventMgr]DoRaise: Remove null GameObject listener ({0})!", event_id));
                    }
                }
            }
            // 不带GameObjectBonding的监听表在后执行
            if (_eventTable.TryGetValue(event_id, out List<Delegate> list))
            {
                // Plain listeners run only after every bonding listener for the id has had its
                // turn.
                for (int i = 0; i < list.Count; ++i)
                {
                    var del = list[i];
                    if (del != null)
                    {
                        try
                        {
                            del.Method.Invoke(del.Target, args);
                            raise = true;
                        }
                        catch (Exception ex)
                        {
                            // Same rule as the bonding loop: the throwing delegate is dropped and
                            // i stepped back to stay on the shifted entry.
                            list.RemoveAt(i--);
                            LogException(ex, event_id.ToString(), "DoRaise");
                        }
                    }
                }
            }
            // Cleared before merging, so from here on adds and removes for this id go straight to
            // the main tables.
            _raisingEventIds.Remove(event_id);
            // GameObjectBonding监听接口增加
            if (_pendingObjAddTable.TryGetValue(event_id, out List<DelegateGameObjectBonding> pending_list_add))
            {
                if (pending_list_add != null && pending_list_add.Count > 0)
                {
                    // list_obj is null when the id had no bonding list at the start, since
                    // TryGetValue leaves its out value at default.
                    if (list_obj == null)
                    {
                        list_obj = SpawnDelegateBondingList();
                        _eventObjTable[event_id] = list_obj;
                    }
                    // Pending adds are appended behind existing entries and first run on the next
                    // raise. Adds merge before removes, so a listener added and then removed
                    // during one raise ends up absent.
                    list_obj.AddRange(pending_list_add);
                    // The pending list's entries were copied by AddRange, so the list itself can
                    // be cleared and pooled.
                    DespawnDelegateBondingList(pending_list_add);
                }
                _pendingObjAddTable.Remove(event_id);
            }
            // GameObjectBonding监听接口移除
            if (_pendingObjRemoveTable.TryGetValue(event_id, out List<DelegateGameObjectBonding> pending_list_remove))
            {
                if (pending_list_remove != null && pending_list_remove.Count > 0)
                {
                    for (int i = 0; i < pending_list_remove.Count; ++i)
                    {
                        // With no bonding list there is nothing to remove from, so the queued
                        // removals are simply discarded.
                        list_obj?.Remove(pending_list_remove[i]);
                    }
                    DespawnDelegateBondingList(pending_list_remove);
                }
                _pendingObjRemoveTable.Remove(event_id);
            }
            // GameObjectBonding监听表为空时移除
            if (list_obj?.Count == 0)
            {
                DespawnDelegateBondingList(list_obj);
                _eventObjTable.Remove(event_id);
            }
            // 监听接口增加
            if (_pendingAddTable.TryGetValue(event_id, out List<Delegate> pending_list_add_no_goboj))
            {
                if (pending_list_add_no_goboj != null && pending_list_add_no_goboj.Count > 0)
                {
                    // As with list_obj, list is null when no plain list existed when the raise
                    // began.
                    if (list == null)
                    {
                        list = SpawnDelegateList();
                        _eventTable[event_id] = list;
                    }
                    // Appended after the existing plain listeners, and not checked against their
                    // delegate type, unlike the direct add path.
                    list.AddRange(pending_list_add_no_goboj);
                    DespawnDelegateList(pending_list_add_no_goboj);
                }
                _pendingAddTable.Remove(event_id);
            }
            // 监听接口移除
            if (_pendingRemoveTable.TryGetValue(event_id, out List<Delegate> pending_list_remove_no_goboj))
            {
                if (pending_list_remove_no_goboj != null && pending_list_remove_no_goboj.Count > 0)
                {
                    for (int i = 0; i < pending_list_remove_no_goboj.Count; ++i)
                    {
                        // Each queued entry removes at most one matching delegate.
                        list?.Remove(pending_list_remove_no_goboj[i]);
                    }
                    DespawnDelegateList(pending_list_remove_no_goboj);
                }
                _pendingRemoveTable.Remove(event_id);
            }
            // 监听表为空时移除
            if (list?.Count == 0)
            {
                DespawnDelegateList(list);
                _eventTable.Remove(event_id);
            }
            return raise;
        }
        /// <summary>
        /// Mirrors the integer overload for string names, using the name tables and
        /// _raisingEventNames; the same ordering and re-entry rules hold.
        /// </summary>
        private bool DoRaise(string event_name, params object[] args)
        {
            if (_raisingEventNames.Contains(event_name))
            {
                Debug.LogError("[GameEventMgr]DoRaise: Can't raise event(" + event_name + ") again inside the same event raising process!");
                return false;
            }
            var raise = false;
            // Marked first so adds and removes made by listeners for this name are queued rather
            // than changing the lists being walked.
            _raisingEventNames.Add(event_name);
            // 带GameObjectBonding的监听表需要先执行
            if (_strEventObjTable.TryGetValue(event_name, out List<DelegateGameObjectBonding> list_obj))
            {
                for (int i = 0; i < list_obj.Count; ++i)
                {
                    var obj = list_obj[i];
                    if (obj.gameObject != null)
                    {
                        try
                        {
                            obj.listener.Method.Invoke(obj.listener.Target, args);
                            raise = true;
                        }
                        catch (Exception ex)
                        {
                            // The throwing listener is removed for good and i stepped back so the
                            // entry that moves into its slot still runs.
                            list_obj.RemoveAt(i--);
                            LogException(ex, event_name + "_Obj[" + obj.gameObject.name + "]", "DoRaise");
                        }
                    }
                    else
                    {
                        list_obj.RemoveAt(i--);
                        Debug.Log("[GameEventMgr]DoRaise: Remove null GameObject listener (" + event_name + ")!");
                    }
                }
            }
            // 不带GameObjectBonding的监听表在后执行
            if (_strEventTable.TryGetValue(event_name, out List<Delegate> list))
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    var del = list[i];
                    if (del != null)
                    {
                        try
                        {
                            del.Method.Invoke(del.Target, args);
                            raise = true;
                        }
                        catch (Exception ex)
                        {
                            list.RemoveAt(i--);
                            LogException(ex, event_name, "DoRaise");
                        }
                    }
                }
            }
            // From here on, calls for this name reach the main tables directly.
            _raisingEventNames.Remove(event_name);
            // GameObjectBonding监听接口增加
            if (_pendingObjAddNameTable.TryGetValue(event_name, out List<DelegateGameObjectBonding> pending_list_add))
            {
                if (pending_list_add != null && pending_list_add.Count > 0)
                {
                    if (list_obj == null)
                    {
                        list_obj = SpawnDelegateBondingList();
                        _strEventObjTable[event_name] = list_obj;
                    }
                    // Pending bonding adds join the end of the list and take effect from the next
                    // raise of this name.
                    list_obj.AddRange(pending_list_add);
                    DespawnDelegateBondingList(pending_list_add);
                }
                _pendingObjAddNameTable.Remove(event_name);
            }
            // GameObjectBonding监听接口移除
            if (_pendingObjRemoveNameTable.TryGetValue(event_name, out List<DelegateGameObjectBonding> pending_list_remove))
            {
                if (pending_list_remove != null && pending_list_remove.Count > 0)
                {
                    for (int i = 0; i < pending_list_remove.Count; ++i)
                    {
                        // Queued removals run after the adds, so a listener both added and removed
                        // during the raise is left out.
                        list_obj?.Remove(pending_list_remove[i]);
                    }
                    DespawnDelegateBondingList(pending_list_remove);
                }
                _pendingObjRemoveNameTable.Remove(event_name);
            }
            // GameObjectBonding监听表为空时移除
            if (list_obj?.Count == 0)
            {
                DespawnDelegateBondingList(list_obj);
                _strEventObjTable.Remove(event_name);
            }
            // 监听接口增加
            if (_pendingAddNameTable.TryGetValue(event_name, out List<Delegate> pending_list_add_no_goboj))
            {
                if (pending_list_add_no_goboj != null && pending_list_add_no_goboj.Count > 0)
                {
                    if (list == null)
                    {
                        list = SpawnDelegateList();
                        _strEventTable[event_name] = list;
                    }
                    // Pending plain adds are appended without the delegate type check used by
                    // direct adds.
                    list.AddRange(pending_list_add_no_goboj);
                    DespawnDelegateList(pending_list_add_no_goboj);
                }
                _pendingAddNameTable.Remove(event_name);
            }
            // 监听接口移除
            if (_pendingRemoveNameTable.TryGetValue(event_name, out List<Delegate> pending_list_remove_no_goboj))
            {
                if (pending_list_remove_no_goboj != null && pending_list_remove_no_goboj.Count > 0)
                {
                    for (int i = 0; i < pending_list_remove_no_goboj.Count; ++i)
                    {
                        list?.Remove(pending_list_remove_no_goboj[i]);
                    }
                    DespawnDelegateList(pending_list_remove_no_goboj);
                }
                _pendingRemoveNameTable.Remove(event_name);
            }
            // 监听表为空时移除
            if (list?.Count == 0)
            {
                DespawnDelegateList(list);
                _strEventTable.Remove(event_name);
            }
            return raise;
        }

        /// <summary>
        /// Drops every listener and pending change without returning the lists to the pools; the
        /// pools, the instance and the debug flag are kept. Clearing the raising lists also stops
        /// deferral for any raise still on the call stack.
        /// </summary>
        public void Clear()
        {
            _eventTable.Clear();
            _eventObjTable.Clear();
            _strEventTable.Clear();
            _strEventObjTable.Clear();

            _pendingAddTable.Clear();
            _pendingObjAddTable.Clear();
            _pendingRemoveTable.Clear();
            _pendingObjRemoveTable.Clear();
            _pendingAddNameTable.Clear();
            _pendingObjAddNameTable.Clear();
            _pendingRemoveNameTable.Clear();
            _pendingObjRemoveNameTable.Clear();

            _raisingEventIds.Clear();
            _raisingEventNames.Clear();
        }
    }
}
