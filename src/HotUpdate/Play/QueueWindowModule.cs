/*
 * Shows queued pop-up windows one at a time, in priority order. Callers queue a callback for a
 * window type, and each type needs a priority registered in the constructor's table; a lower enum
 * value opens first. An entry is marked opening when its callback runs and is removed when a
 * View_Close event names that window, which starts the choice of the next one. While another
 * window is shown or the player is in an instance zone, only entries flagged ignore may open, and
 * they are moved to the front first. Pause stops new openings until Resume, while entries keep
 * queueing.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class QueueWindowModule:Singleton<QueueWindowModule>
    {
        private bool isPause = false;
        /// <summary>
        /// Maps window type names to priorities. It is filled only in the constructor.
        /// </summary>
        private Dictionary<string, EQueuePriority> windowEnumDic;
        /// <summary>
        /// Holds both waiting and open entries in insertion order. An open entry stays here until
        /// its window closes.
        /// </summary>
        private List<WindowQueueData> windowQueueList;

        public override void Initialize()
        {
            base.Initialize();
            
            // A close moves the queue forward, and scene initialisation restarts it after a map
            // loads.
            Singleton<EventModule>.Ins.WatchEvent(CoreEventCode.View_Close,OnWindowClose);
            Singleton<EventModule>.Ins.WatchEvent(CoreEventCode.Scene_Inited,OnInitedMap);
        }

        public void Pause()
        {
            isPause = true;
        }

        public void Resume()
        {
            // Resume acts only when paused.
            if (!isPause)
            {
                return;
            }

            isPause = false;

            if (windowQueueList.Count <= 0)
            {
                return;
            }

            if (!Singleton<UIController>.Ins.ExistShowedWindow && !Singleton<SceneModule>.Ins.IsInstanceZones)
            {
                // With the screen free, only a single waiting entry is opened here. When more are
                // waiting, nothing opens until a close or a map load.
                if (windowQueueList.Count == 1)
                {
                    CheckOpen();
                }
            }
            else
            {
                var data=FindIgnoreNode();
                if (data != null)
                {
                    CheckOpen(data);
                }
            }
        }
        

        /// <summary>
        /// True when any entry, waiting or open, has this window name.
        /// </summary>
        public bool Container(string windowName)
        {
            return windowQueueList.Exists(x => x.windowName == windowName);
        }

        #region Public method

        /// <summary>
        /// tag 即 id：按 tag 排入，isAllowRepeat 为 false 时同一 tag 不重复排入
        /// </summary>
        public void OpenWindowByQueue<T>(Action callback, int tag, bool isAllowRepeat) =>
            OpenWindowByQueue<T>(callback, false, tag, isAllowRepeat);

        /// <summary>
        /// isAllowRepeat 为 false 时，同一窗口同一 id 已在队列中就不再排入
        /// </summary>
        public void OpenWindowByQueue<T>(Action callback, bool ignore = false, int id = 0, bool isAllowRepeat = true)
        {
            var windowName = TypeUtil.GetTypeName(typeof(T));
            // The duplicate check matches both name and id, and counts waiting and open entries
            // alike.
            if (!isAllowRepeat && windowQueueList.Exists(x => x.windowName == windowName && x.id == id))
            {
                return;
            }

            // A window with no registered priority is logged and dropped, not queued.
            if (!windowEnumDic.TryGetValue(windowName,out var windowEnum))
            {
                LogUtil.LogError($"没有配置{windowName}的窗口优先级");
                return;
            }

            // && binds tighter than ||, so this branch runs when nothing is open, or when this
            // entry is ignore and no ignore entry is open. Otherwise, or while paused, the entry
            // is only appended.
            if (!HasOpenNode() || (!HasOpenIgnoreNode()) && ignore)
            {
                if (!isPause)
                {
                    windowQueueList.Add(new WindowQueueData(windowEnum,windowName,ignore,id,callback));
                    
                    // With the screen free, an entry opens only if it is the sole one. When
                    // blocked, the first waiting ignore entry, which may be an older one, goes to
                    // the front and opens.
                    if (!Singleton<UIController>.Ins.ExistShowedWindow && !Singleton<SceneModule>.Ins.IsInstanceZones)
                    {
                        if (windowQueueList.Count == 1)
                        {
                            CheckOpen();
                        }
                    }
                    else
                    {
                        var data = FindIgnoreNode();
                        if (data != null)
                        {
                            CheckOpen(data);
                        }
                    }
                    return;
                }
            }
            
            
            // Blocked or paused: the entry waits until a close, a map load or Resume picks it.
            windowQueueList.Add(new WindowQueueData(windowEnum,windowName,ignore,id,callback));
        }

        public void RemoveQueueWindow<T>()
        {
            // Only the first waiting entry with this name is removed. An entry that is opening
            // stays until its window closes.
            for (int i = 0,count=windowQueueList.Count; i < count; i++)
            {
                if (!windowQueueList[i].opening && windowQueueList[i].windowName == TypeUtil.GetTypeName(typeof(T)))
                {
                    windowQueueList.RemoveAt(i);
                    return;
                }
            }
        }

        public void RemoveQueueWindow(EQueuePriority priority,int id = 0)
        {
            // Several windows share SHOP_LIMITTIME_ACTIVE, so this removes whichever waiting entry
            // with that priority and id comes first.
            for (int i = 0,count=windowQueueList.Count; i < count; i++)
            {
                if (!windowQueueList[i].opening &&
                    windowQueueList[i].priority == priority &&
                    windowQueueList[i].id == id)
                {
                    windowQueueList.RemoveAt(i);
                    return;
                }
            }
        }

        public void Clear()
        {
            // While paused, Clear does nothing. Otherwise it drops open entries too, so their
            // later close finds nothing to remove.
            if (isPause)
            {
                return;
            }
            windowQueueList.Clear();
        }

        #endregion
        
        

        #region Private method

        /// <summary>
        /// Moves the first ignore entry that is not already opening to index 0 and returns it;
        /// returns null when there is no such entry.
        /// </summary>
        private WindowQueueData FindIgnoreNode()
        {
            for (int i = 0; i < windowQueueList.Count; i++)
            {
                var data = windowQueueList[i];
                if (data.ignore && !data.opening)
                {
                    windowQueueList.RemoveAt(i);
                    windowQueueList.Insert(0,data);
                    return data;
                }
            }
            return null;
        }

        private void CheckOpen(WindowQueueData data = null)
        {
            // With no argument, the entry with the smallest priority value is chosen. Only a
            // strictly smaller value replaces the current pick, so ties go to the earliest entry:
            // for values 5, 2, 2 the first 2 wins.
            WindowQueueData next = null;
            if (data == null)
            {
                int minValue = int.MaxValue;
                for (int i = 0,count=windowQueueList.Count; i < count; i++)
                {
                    var d = windowQueueList[i];
                    int priority = (int)d.priority;
                    if (priority < minValue)
                    {
                        minValue = priority;
                        next = d;
                    }
                }
            }
            else
            {
                next = data;
            }

            if (next != null)
            {
                // The entry is marked opening before the callback runs. A callback that queues
                // another window therefore sees HasOpenNode as true, and that window only waits.
                next.opening = true;
                next.callback?.Invoke();
            }
        }
        
        private void OnWindowClose(object data)
        {
            if (data == null)
            {
                return;
            }

            if (windowQueueList.Count <= 0)
            {
                return;
            }
            
            // The event data is treated as the closed BaseView, and its Name is matched against
            // open entries.
            var view = data as BaseView;
            string windowName = view.Name;
            bool remove = false;
            foreach (var d in windowQueueList)
            {
                if (d.opening && d.windowName == windowName)
                {
                    windowQueueList.Remove(d);
                    remove = true;
                    // Only the first matching open entry is removed. The break also stops the
                    // foreach after the list has changed.
                    break;
                }
            }

            // While paused, the entry is still removed, but no next window opens.
            if (isPause)
            {
                return;
            }

            if (remove)
            {
                if (Singleton<UIController>.Ins.ExistShowedWindow || Singleton<SceneModule>.Ins.IsInstanceZones)
                {
                    var next = FindIgnoreNode();
                    if (next != null)
                    {
                        CheckOpen(next);
                    }
                       
                }
                else
                {
                    CheckOpen();
                }
                return;
            }

            // A close that removed nothing, such as a window outside the queue, opens the next
            // entry only if no queued window is open and the screen is free.
            if (!HasOpenNode())
            {
                if (Singleton<SceneModule>.Ins.IsInstanceZones || Singleton<UIController>.Ins.ExistShowedWindow)
                {
                    return;
                }
                
                //没有打开的节点，才弹下一个窗口
                CheckOpen();
            }
        }

        /// <summary>
        /// After a map finishes loading, the queue restarts unless a queued window is already open.
        /// </summary>
        private void OnInitedMap()
        {
            if (windowQueueList.Count <= 0)
            {
                return;
            }

            if (HasOpenNode())
            {
                return;
            }

            if (Singleton<UIController>.Ins.ExistShowedWindow || Singleton<SceneModule>.Ins.IsInstanceZones)
            {
                var next = FindIgnoreNode();
                if (next != null)
                {
                    CheckOpen(next);
                }
            }
            else
            {
                CheckOpen();
            }
        }

        public bool HasOpenNode()
        {
            foreach (var d in windowQueueList)
            {
                if (d.opening)
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasOpenIgnoreNode()
        {
            foreach (var d in windowQueueList)
            {
                if (d.opening && d.ignore)
                {
                    return true;
                }
            }
            return false;
        }
        
        #endregion

        public QueueWindowModule()
        {
            // Keys must equal the name OpenWindowByQueue derives from T. Dictionary.Add throws on
            // a duplicate key, so each window is listed once, though several share a priority.
            var dict = new Dictionary<string, EQueuePriority>();
            dict.Add("DailyCheckInWindow", EQueuePriority.DAILY_CHECKIN);
            dict.Add("ShopActorPopWindow", EQueuePriority.SHOP_LIMITTIME_ACTIVE);
            dict.Add("ShopAwakenPopWindow", EQueuePriority.SHOP_LIMITTIME_ACTIVE);
            dict.Add("ShopVipPopWindow", EQueuePriority.SHOP_LIMITTIME_ACTIVE);
            dict.Add("ShopGoldBoundPopWindow", EQueuePriority.SHOP_LIMITTIME_ACTIVE);
            dict.Add("ShopNewbiePopWindow", EQueuePriority.SHOP_LIMITTIME_ACTIVE);
            dict.Add("ShopLevelPopWindow", EQueuePriority.SHOP_LIMITTIME_ACTIVE);
            dict.Add("ShopSilverPopWindow", EQueuePriority.SHOP_LIMITTIME_ACTIVE);
            dict.Add("ShopCommonPopWindow", EQueuePriority.SHOP_LIMITTIME_ACTIVE);
            dict.Add("CommonPrizeWindow", EQueuePriority.COMMON_PRIZE);
            dict.Add("FastKillPrizeWindow", EQueuePriority.FASTKILL_PRIZE);
            dict.Add("MagicWeaponTransformPrizePopWindow", EQueuePriority.MAGIC_WEAPON_FRAGMENT_TRANSFORM);
            dict.Add("ChargeFirstWindow", EQueuePriority.CHARGE_FIRST);
            dict.Add("CallActorShowWindow", EQueuePriority.CALL_ACTOR_SHOW);
            dict.Add("CallActorResultShowWindow", EQueuePriority.CALL_ACTOR_SHOW);
            dict.Add("SelectChestWindow", EQueuePriority.SELECT_CHEST);
            dict.Add("DungeonDefeatWindow", EQueuePriority.DUNGEON_DEFEAT);
            dict.Add("MainDungeonDefeatWindow", EQueuePriority.DUNGEON_DEFEAT);
            dict.Add("FestiveSignMainWindow", EQueuePriority.FESTIVESIGN);
            dict.Add("DailyRechargeWindow", EQueuePriority.DailyRecharge);
            
            windowEnumDic = dict;
            windowQueueList = new List<WindowQueueData>();
        }
        
        /// <summary>
        /// One queue entry. opening starts false and is set only by CheckOpen.
        /// </summary>
        class WindowQueueData
        {
            public EQueuePriority priority;
            public string windowName;
            public Action callback;
            public bool ignore;
            public bool opening;
            public int id;

            public WindowQueueData(EQueuePriority priority,string windowName,bool ignore,int id, Action callback)
            {
                this.priority = priority;
                this.windowName = windowName;
                this.ignore = ignore;
                this.id = id;
                this.callback = callback;
            }
        }
    }
}
