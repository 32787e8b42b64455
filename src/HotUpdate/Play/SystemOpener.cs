/*
 * Tracks which game systems are unlocked and shows their entrance icons. InitSystem reads every
 * SystemDB row plus a saved bitset of earlier unlocks, opens some rows at once and files the rest
 * under their opening types. Check and item-change events later test the filed rows and open them
 * through OpenSystem, which schedules a save and raises open events. Icons are built lazily once
 * both InitMainView and InitBotView have supplied their panels, and are kept per icon region in
 * priority order. openedList is the shared state that IsOpened, Check and the icon code all read,
 * and CloseSystem and FinishCloseSystem take ids out of it again.
 */
using System;
using System.Collections.Generic;
using AOT;
using Cysharp.Threading.Tasks;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UI;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using UnityWebSocket;
using Sirenix.OdinInspector;

namespace HotUpdate.Play
{
    /// <summary>
    /// E_SystemOpeningType (功能开启系统)
    /// </summary>
    public class SystemOpener : Singleton<SystemOpener>
    {
        /// <summary>
        /// 按名字引用的系统编号（同 SystemId）
        /// </summary>
        public enum SystemIndex
        {
            /// <summary>
            /// Each member takes its number from SystemId, so a cast between the two keeps the
            /// value.
            /// </summary>
            Assist = SystemId.ASSISTACTOR,
            God_Protect = SystemId.GOD_PROTECT,
            Fastkill = SystemId.FastKillPrivilege,
        }

        /// <summary>
        /// 功能开启详细数据
        /// </summary>
        private Dictionary<int, SystemEnter> allSystemEnter = new Dictionary<int, SystemEnter>();

        /// <summary>
        /// 系统入口列表，regionId 
        /// </summary>
        private Dictionary<int, List<BaseSystemItem>> allSystemItem = new Dictionary<int, List<BaseSystemItem>>();

        /// <summary>
        /// Set by OnInitSystem once both InitMainView and InitBotView have run. It turns both of
        /// them into no-ops afterwards and gates OnLimitTimeActive; Clean resets it.
        /// </summary>
        private bool systemInited;
        /// <summary>
        /// 系统开启条件（左边为开启类型，右边为功能开启）
        /// </summary>
        private Dictionary<SystemOpeningType, List<int>> locks;


        /// <summary>
        /// 已解锁系统
        /// </summary>
        private List<int> initOpenList = new List<int>();
        /// <summary>
        /// Every unlocked id. It is seeded from initOpenList at the end of InitSystem, grown by
        /// OpenSystem and shrunk by CloseSystem, and SaveOpened writes it out as a bitset.
        /// </summary>
        private List<int> openedList = new List<int>();
        /// <summary>
        /// Ids closed for good by FinishCloseSystem. Check and OpenSystemEnter skip them, and the
        /// tip reports them as ended until RemoveFinshClose takes them out. Entries are added
        /// without a duplicate check.
        /// </summary>
        private List<int> finishCloseList = new List<int>();

        /// <summary>
        /// 搜集到物品后开启
        /// </summary>
        private Dictionary<int, SystemDB> beforeOpen;


        /// <summary>
        /// 对应方法前置检测
        /// </summary>
        private Dictionary<int, List<int>> beforeOpenData;
        /// <summary>
        /// Handed to entrance and shop icons when they are built; only InitMainView sets it.
        /// </summary>
        private BaseView view;
        /// <summary>
        /// Icon panels for the regions mapped in GetParentRoot. They stay null until InitMainView
        /// or InitBotView supplies them, and while a panel is null GetSystemItem logs its region as
        /// missing and builds no icon.
        /// </summary>
        private Transform leftTopPanel1;
        private Transform leftTopPanel2;
        private Transform leftBottomPanel;
        private Transform rightPanel;
        private Transform botPanel;
        private Transform flyPanel;
        /// <summary>
        /// Templates taken by index from the children of InitMainView's parent, indices 0 to 7 in
        /// the order declared here. CreateSystemItem and the shop and activity loaders clone them.
        /// </summary>
        private GameObject systemItemObj;
        private GameObject entranceSystemItemObj;
        private GameObject godblessSystemItemObj;
        private GameObject shopSystemItemObj;
        private GameObject flySystemItemObj;
        private GameObject climbSystemObj;
        private GameObject activitySystemObj;
        private GameObject topRankSystemObj;
        /// <summary>
        /// Builds the unlock tables at once, then registers the server responder and the
        /// limited-time shop and daily reset listeners.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            InitSystem();
            Singleton<SocketModule>.Ins.AddResponser<SystemOpenResponser>();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_LimitTime_Active, OnLimitTimeActive);
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, DailyCheck);
        }

        /// <summary>
        /// Resets the tables InitSystem fills and the view references InitMainView sets, so the
        /// next InitSystem and view setup start empty. locks must already exist, which holds once
        /// InitSystem has run; the before-open tables are created lazily and may still be null.
        /// </summary>
        public override void Clean()
        {
            systemInited = false;
            locks.Clear();
            beforeOpen?.Clear();
            beforeOpenData?.Clear();
            openedList.Clear();
            allSystemEnter.Clear();;
            initOpenList.Clear();
            openedList.Clear();
            finishCloseList.Clear();
            finishCloseList.Clear();
            leftTopPanel1 = null;
            leftTopPanel2 = null;
            leftBottomPanel = null;
            rightPanel = null;
            botPanel = null ;
            flyPanel = null;
            systemItemObj = null;
            entranceSystemItemObj = null;
            godblessSystemItemObj = null;
            shopSystemItemObj = null;
            flySystemItemObj = null;
            climbSystemObj = null;
            activitySystemObj = null;
            // Each icon is closed before its object is destroyed, and the region table is emptied
            // afterwards.
            foreach (var items in allSystemItem.Values)
            {
                foreach (var item in items)
                {
                    item.Close();
                    // The items are dropped below; their icons go with them, so the next init
                    // builds them anew instead of leaving the old ones in the panels.
                    UnityEngine.Object.Destroy(item.root.gameObject);
                }
            }
            allSystemItem.Clear();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_Hero, DailyCheck);
            base.Clean();
        }

        /// <summary>
        /// Every row gets a SystemEnter, even one filtered out afterwards, so lookups by id still
        /// work for it. Each row then ends up skipped (SDK mismatch, a hotfix row already open, or
        /// already unlocked), opened at once (a non-hotfix level row needing level 1 or less), or
        /// locked under its opening type and optional second type. Check relies on the locks built
        /// here.
        /// </summary>
        public void InitSystem()
        {
            locks = new Dictionary<SystemOpeningType, List<int>>();
            var dbs = DB.GetAll<SystemDB>();
            // ReadOpened fills initOpenList from the saved bitset first, so the loop can skip rows
            // that were unlocked in an earlier session.
            ReadOpened(dbs);
            foreach (var item in dbs)
            {
                SystemEnter systemEnter = new SystemEnter(item.Value);
                allSystemEnter.Add(item.Key, systemEnter);
                SystemDB db = item.Value;
                // A row with an sdkType is dropped when the running SDK does not match or
                // SDKHandler reports the system as off. It never reaches locks or beforeOpen, so
                // neither Check nor item collection can open it.
                if (!string.IsNullOrEmpty(db.sdkType) && (!db.IsAdaptiveSDK((int)Singleton<SDK>.Ins.Type) || !SDKHandler.IsOpenSystem(db.systemId)))
                {
                    continue;
                }

                // A hotfix row already in openedList is removed from it and gets no lock entry. A
                // hotfix row found only in initOpenList passes this test and stays open through
                // the AddRange below.
                if (db.isHotfix && openedList.Contains(db.systemId))
                {
                    openedList.Remove(db.systemId);
                    continue;
                }
                // Rows already unlocked, whether from the save or already in openedList, need no
                // lock entry.
                if (openedList.Contains(db.systemId) || initOpenList.Contains(db.systemId))
                {
                    continue;
                }
                SystemOpeningType openingType = db.openingType.ToEnum<SystemOpeningType>();
                // Level rows with a requirement of 1 or less open at once, unless the row is
                // closed for now or hidden during an iOS audit. In either of those cases the row
                // falls through and is locked like any other row.
                if (!db.isHotfix && openingType == SystemOpeningType.Level && db.openingParam <= 1 && !db.temporaryClose)
                {
                    if (!db.iosAudit || !AppData.iosAudit)
                    {
                        initOpenList.Add(db.systemId);
                        continue;
                    }    
                }
                // The row is filed under its main opening type and, if openingType2 is set, under
                // that type too, so Check for either type tests it. IsMeetOpenConditions still
                // requires both conditions.
                if (!locks.TryGetValue(openingType, out var cacheList))
                {
                    cacheList = new List<int>();
                    locks.Add(openingType, cacheList);
                }
                cacheList.Add(item.Key);
                if (db.openingType2 != 0)
                {
                    SystemOpeningType openType2 = (SystemOpeningType)db.openingType2;
                    if (!locks.TryGetValue(openType2, out var cacheList2))
                    {
                        cacheList2 = new List<int>();
                        locks.Add(openType2, cacheList2);
                    }
                    cacheList2.Add(item.Key);
                }
                //小心前置几个系统前后冲突
                if (!string.IsNullOrEmpty(db.openItem))
                {
                    // Rows with openItem can also unlock when one of their items is held.
                    // beforeOpen is created with the first such row, and Dictionary.Add throws if
                    // two rows share a systemId.
                    beforeOpen ??= new Dictionary<int, SystemDB>();
                    beforeOpen.Add(db.systemId, db);
                }
               
            }
            // Level-1 rows and saved unlocks join openedList only after the loop, so the
            // openedList checks inside the loop saw only its earlier contents.
            openedList.AddRange(initOpenList);
            foreach (var item in locks.Values)
            {
                // Sorted descending because Check walks each list from the end, which makes it
                // visit the lowest id first. For example [3,7,5] becomes [7,5,3] and is checked as
                // 3, 5, 7.
                item.Sort((a, b) =>
                {
                    return b.CompareTo(a);
                });
            }

            // Item-based unlocks are wired only after the locks are final. The inited event then
            // tells listeners that the unlock tables are ready.
            InitWatchGetItem();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.System_Function_Open_Inited, null, null, false);
        }

        /// <summary>
        /// Stores templates and panels from the main view. The system views are built by whichever
        /// of this method and InitBotView runs second, which each detects by the other's field
        /// being non-null.
        /// </summary>
        public void InitMainView(BaseView view, Transform parent, Transform leftBottom, Transform leftTop1, Transform leftTop2, Transform right, Transform fly)
        {
            if (systemInited)
                return;
            this.view = view;
            // The parent's first eight children are used as templates by index, so their order in
            // the hierarchy must match these assignments.
            systemItemObj = parent.GetChild(0).gameObject;
            entranceSystemItemObj = parent.GetChild(1).gameObject;
            godblessSystemItemObj = parent.GetChild(2).gameObject;
            shopSystemItemObj = parent.GetChild(3).gameObject;
            flySystemItemObj = parent.GetChild(4).gameObject;
            climbSystemObj = parent.GetChild(5).gameObject;
            activitySystemObj = parent.GetChild(6).gameObject;
            topRankSystemObj = parent.GetChild(7).gameObject;
            leftTopPanel1 = leftTop1;
            leftTopPanel2 = leftTop2;
            leftBottomPanel = leftBottom;
            rightPanel = right;
            flyPanel = fly;
            if (botPanel != null)
            {
                OnInitSystem();
            }
        }

        /// <summary>
        /// Second half of the two-step view setup; a non-null systemItemObj means InitMainView has
        /// already run.
        /// </summary>
        public void InitBotView(Transform bot)
        {
            if(systemInited) return;
            botPanel = bot;
            
            if (systemItemObj != null)
            {
                OnInitSystem();
            }
        }

        /// <summary>
        /// Runs once both views are known: GameIniter's module setup, then the activity icon, then
        /// the flag, then the view-inited event.
        /// </summary>
        private void OnInitSystem()
        {
            Singleton<GameIniter>.Ins.InitModule();
            LoadActivitySystemItem();
            systemInited = true;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.System_Function_View_Inited, null, null, false);
        } 

        /// <summary>
        /// Ids with no SystemDB row are ignored; otherwise the SystemEnter keeps the object and the
        /// callback.
        /// </summary>
        public void RegisterSystemEnter(int systemId, GameObject go, Action<bool> ac = null)
        {
            if (allSystemEnter.TryGetValue(systemId, out var systemEnter))
            {
                systemEnter.RegisterGo(go, ac);
            }
        }

        public void ReleaseSystemEnter(int systemId)
        {
            if (allSystemEnter.TryGetValue(systemId, out var systemEnter))
            {
                systemEnter.ReleaseGo();
            }
        }

        /// <summary>
        /// 是否是初始化时解锁的
        /// </summary>
        /// <param name="systemId"></param>
        /// <returns></returns>
        public bool IsInitOpen(int systemId)
        {
            // True for systems unlocked at startup, either from a saved unlock or from a level
            // requirement of 1 or less, and for those force-opened by DebugOpenSystem.
            return initOpenList.Contains(systemId);
        }

        /// <summary>
        /// 是否解锁
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="isShowIcon"></param>
        /// <returns></returns>
        public bool IsOpened(int systemId, ref bool isShowIcon)
        {
            // isShowIcon stays true for -1 and for opened ids. For a locked id it follows the
            // row's isShowUnOpenIcon, and an unknown id gives false for both.
            isShowIcon = true;
            if (systemId == -1) return true;
            var isOpended = openedList.Contains(systemId);
            if (!isOpended)
            {
                var db = GetSystemBySystemId(systemId);
                if (db == null)
                {
                    isShowIcon = false;
                    return false;
                }
                isShowIcon = db.isShowUnOpenIcon;
            }
            return isOpended;
        }

        /// <summary>
        /// 是否解锁
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="includeWaitOpen"></param>
        /// <returns></returns>
        public bool IsOpened(int systemId, bool includeWaitOpen=false)
        {
            // Id 154 and any negative id count as open without a lookup; for every other id only
            // openedList decides.
            if (systemId == 154)
            {
                return true;
            }
            if (systemId < 0) 
            {
                return true;
            }
            if (openedList.Contains(systemId))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 是否解锁
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="tip"></param>
        /// <returns></returns>
        public bool IsOpened(int systemId, ref string tip)
        {
            // tip is written only for a locked id. It is left unchanged when the system is open or
            // the id is -1.
            if (systemId == -1) return true;
            if (!openedList.Contains(systemId))
            {
                tip = GetUnSystemOpenTip(systemId);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 达成解锁条件
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool IsMeetOpenConditions(int systemId, int param, int extraParam)
        {
            // Fails with an error log until the singleton is inited. A known row must not be
            // closed or audit-hidden and its second condition must pass. A param above 0 is then
            // used as the progress value, with extraParam as its sub-value; otherwise the current
            // value is read for the row's opening type. Opening types with no branch below leave
            // value at 0.
            if (!inited)
            {
                LogUtil.LogError("功能开启尚未初始化");
                return false;
            }
            if (allSystemEnter.TryGetValue(systemId, out var systemEnter))
            {
                if (systemEnter.SystemDB.temporaryClose || (systemEnter.SystemDB.iosAudit && AppData.iosAudit))
                {
                    return false;
                }
                if (CheckOpenType2Conditions(systemEnter.SystemDB))
                {
                    SystemOpeningType openType = (SystemOpeningType)systemEnter.SystemDB.openingType;

                    int value = 0, extraValue = 0;
                    // Check passes param through unchanged, so a positive param is compared
                    // against this row's own opening type even when Check was called for the row's
                    // second type.
                    if (param > 0)
                    {
                        value = param;
                        extraValue = extraParam;
                    }
                    else
                    {
                        if (systemEnter.SystemDB.openingType == 2)
                        {
                            // Example: with main task id 101 the value is 100, so a row that
                            // compares with <= and has openingParam 100 passes.
                            value = ManagedSingleton<TaskData>.Ins.MainTask.Id - 1;
                        }
                        if (systemEnter.SystemDB.openingType == 3)
                        {
                            value = ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer;
                            extraValue = ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave;
                        }
                        if (systemEnter.SystemDB.openingType == 1)
                        {
                            value = GlobalModule.SelfData.level;
                        }
                        if (systemEnter.SystemDB.openingType == 7)
                        {
                            value = ManagedSingleton<AwakenData>.Ins.Stage;
                        }
                        if (systemEnter.SystemDB.openingType == 4)
                        {
                            value = GlobalModule.serverDays;
                        }
                        if (systemEnter.SystemDB.openingType == 5)
                        {
                            value = GlobalModule.loginDays;
                        }
                    }
                    if (CheckOpenForId(openType, systemEnter.SystemDB, value, extraValue))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only second types 5 and 4 are tested, requiring login days or server days to reach
        /// openingParam2. A row with no second type, or any other second type, passes.
        /// </summary>
        private bool CheckOpenType2Conditions(SystemDB db)
        {
            if (db.openingType2 != 0)
            {
                var type2 = db.openingType2;
                if (type2 == 5)
                {
                    return GlobalModule.loginDays >= db.openingParam2;
                }
                if (type2 == 4)
                {
                    return GlobalModule.serverDays >= db.openingParam2;
                }
            }
            return true;
        }

        public SystemEnter GetSystemEnterBySystemId(int systemId)
        {
            if (allSystemEnter.TryGetValue(systemId, out var systemEnter))
            {
                return systemEnter;
            }
            return null;
        }

        /// <summary>
        /// Returns null for ids without a row, which IsOpened and GetUnSystemOpenTip treat as not
        /// configured.
        /// </summary>
        public SystemDB GetSystemBySystemId(int systemId)
        {
            if (allSystemEnter.TryGetValue(systemId, out var systemEnter))
            {
                return systemEnter.SystemDB;
            }
            return null;
        }

        /// <summary>
        /// Searches only the region list named by the row's iconRegion, matching on each item's
        /// db.systemId.
        /// </summary>
        public BaseSystemItem GetSystemItemBySystemId(int systemId)
        {
            if (allSystemEnter.TryGetValue(systemId, out var systemEnter))
            {
                if (allSystemItem.TryGetValue(systemEnter.SystemDB.iconRegion, out var items))
                {
                    foreach (var item in items)
                    {
                        if (item.db != null && item.db.systemId == systemId)
                        {
                            return item;
                        }
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Tests every row filed under type, stepping backward so that ids without a SystemEnter
        /// can be removed in place. A row counts when it is not finished, not yet open and meets
        /// its conditions. It is opened here unless triggerInNormalMap is set, but both cases make
        /// the result true. Opened rows stay in the list, and the openedList test skips them later.
        /// </summary>
        public bool Check(SystemOpeningType type, int param = -1, int extraParam = -1)
        {
            if (!inited)
            {
                LogUtil.LogError("功能开启尚未初始化");
                return false;
            }
            // A type that no row uses has no list, and a list emptied of stale ids stays in place;
            // both give false.
            if (!locks.TryGetValue(type, out var lockIds)) return false;
            int count = lockIds.Count;
            if (count == 0) return false;
            bool hadOpenSystemFunction = false;
            for (int a = count - 1; a >= 0; a--)
            {
                int systemId = lockIds[a];
                if (!allSystemEnter.TryGetValue(systemId, out var systemEnter))
                {
                    lockIds.RemoveAt(a);
                    continue;
                }
                if (systemEnter.SystemDB.temporaryClose || (systemEnter.SystemDB.iosAudit && AppData.iosAudit))
                {
                    continue;
                }
                if (!finishCloseList.Contains(systemEnter.SystemDB.systemId) 
                    && !openedList.Contains(systemEnter.SystemDB.systemId)
                    && IsMeetOpenConditions(systemEnter.SystemDB.systemId, param, extraParam))
                {
                    if (!systemEnter.SystemDB.triggerInNormalMap)
                    {
                        OpenSystem(systemEnter.SystemDB);
                    }
                    hadOpenSystemFunction = true;
                }
            }
            return hadOpenSystemFunction;
        }

        /// <summary>
        /// Compares a row's requirement with a progress value. MainDungeon needs a higher layer, or
        /// the same layer with extraArg strictly below the wave: with openingParam 3 and extraArg
        /// 5, layer 3 wave 6 or layer 4 passes, but layer 3 wave 5 fails. FuBen needs an exact
        /// match, and every other type passes when openingParam &lt;= data.
        /// </summary>
        private bool CheckOpenForId(SystemOpeningType type, SystemDB db, int data, int extraArg)
        {
  
            if (type == SystemOpeningType.Task)
            {
                if (db.openingParam <= data)
                {
                    return true;
                }
            }
            else if (type == SystemOpeningType.MainDungeon)
            {
                if (db.openingParam < data)
                {
                    return true;
                }
                if (db.openingParam == data && db.extraArg < extraArg)
                {
                    return true;
                }
            }
            else if (type == SystemOpeningType.FuBen)
            {
                if (db.openingParam == data)
                {
                    return true;
                }
            }
            else if (type == SystemOpeningType.Awaken)
            {
                return db.openingParam <= data;
            }
            else
            {
                if (db.openingParam <= data)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the locked-reason text. Ids of 0 or below give an empty string and unknown ids a
        /// config message, and closed or finished systems get fixed texts. Any other row gets an
        /// optional second-type prefix followed by the main-type clause.
        /// </summary>
        public string GetUnSystemOpenTip(int systemId)
        {
            if (systemId <= 0) return string.Empty;
            var db = GetSystemBySystemId(systemId);
            if (db == null)
            {
                return $"没有配置功能" + systemId + "的开启条件";
            }
            if (db.temporaryClose || (db.iosAudit && AppData.iosAudit))
            {
                return Singleton<Lang>.Ins.Get("暂未开放，敬请期待");
            }
            if (finishCloseList.Contains(db.systemId))
            {
                return Singleton<Lang>.Ins.Get("活动已结束");
            }
            string header = string.Empty;
            if (db.openingType2 != 0)
            {
                var type2 = db.openingType2;
                if (type2 == 5)
                {
                    // When a main type also applies, the prefix uses the joining template and the
                    // main clause is appended below; with no main type the prefix is the whole
                    // text.
                    header = string.Format(db.openingType > 0 ?  Singleton<Lang>.Ins.Get("累计登陆第{0}天且") : Singleton<Lang>.Ins.Get("累计登陆第{0}天开启"), db.openingParam2);
                }
                if (type2 == 4)
                {
                    header = string.Format(db.openingType > 0 ? Singleton<Lang>.Ins.Get("开服第{0}天且") : Singleton<Lang>.Ins.Get("开服第{0}天开启"), db.openingParam2);
                }
            }
            // Main types outside 1 to 7 add nothing, so the result can be just the prefix or
            // empty.
            switch (db.openingType)
            {
                case 1:
                    {
                        header += string.Format(Singleton<Lang>.Ins.Get("角色{0}级开启"), db.openingParam);
                    }
                    break;
                case 2:
                    {
                        // The TaskDB row for openingParam supplies its index as the number shown,
                        // not the task id.
                        header += string.Format(Singleton<Lang>.Ins.Get("第{0}个引导任务开启"), DB.Get<TaskDB>(db.openingParam).index);
                    }
                    break;
                case 3:
                    {
                        header += string.Format(Singleton<Lang>.Ins.Get("通关主线关卡{0}-{1}后开启"), db.openingParam, db.extraArg);
                    }
                    break;
                case 4:
                    {
                        header += string.Format(Singleton<Lang>.Ins.Get("开服第{0}天开启"), db.openingParam);
                    }
                    break;
                case 5:
                    {
                        header += string.Format(Singleton<Lang>.Ins.Get("累计登陆第{0}天开启"), db.openingParam);
                    }
                    break;
                case 6:
                    {
                        // Type 6 names the dungeon by the name of the system registered for it,
                        // adding the floor when extraArg is above 0. An unregistered dungeon
                        // returns a config message instead.
                        string lang = db.extraArg > 0 ? "通关{0}第{1}层开启" : "通关{0}开启";
                        int dungeonSystemId = ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(db.openingParam);
                        if (dungeonSystemId == -1)
                        {
                            return $"副本" + db.openingParam + "没有系统ID，或者没有注册";
                        }
                        SystemDB sys = this.GetSystemBySystemId(dungeonSystemId);
                        header += string.Format(Singleton<Lang>.Ins.Get(lang), Singleton<Lang>.Ins.DBGet(sys.name), db.extraArg);
                    }
                    break;

                case 7:
                    {
                        header += string.Format(Singleton<Lang>.Ins.Get("达到{0}阶觉醒开启"), db.openingParam);
                    }
                    break;

            }
            return header;
        }

        /// <summary>
        /// Lets a finished system be opened and shown again; List.Remove drops only the first copy
        /// if the id was added more than once.
        /// </summary>
        public void RemoveFinshClose(int systemid)
        {
            if (finishCloseList.Contains(systemid))
            {
                finishCloseList.Remove(systemid);
            }
        }
        /// <summary>
        /// Adding the id first turns a second call into a no-op. After the SystemEnter state
        /// update, the id is dropped from the item-collection tables and the save is scheduled
        /// through Timer.CallLater. Two events then fire: the general open event with the id as
        /// data, and the per-system dynamic event.
        /// </summary>
        public void OpenSystem(SystemDB db)
        {
            if (openedList.Contains(db.systemId))
            {
                return;
            }
            openedList.Add(db.systemId);

            if (allSystemEnter.TryGetValue(db.systemId, out var systemEnter))
            {
                systemEnter.SetSystemState();
            }
            ClearOpenSystemFromBefore(db.systemId);
            Timer.CallLater(SaveOpened);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.System_Function_Open, null, db.systemId, true);
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, db.systemId), null, null, true);
        }

        /// <summary>
        /// Splits each row's openItem on '=' into item ids and stores them in beforeOpenData under
        /// the row's id. It then watches a change event for each distinct item id, plus the
        /// bag-inited event, all routed to BeforeOpenSystem. For example "1001=1002" lists both
        /// ids, and each id gets one watcher however many rows share it.
        /// </summary>
        public void InitWatchGetItem()
        {
            if (beforeOpen == null || beforeOpen.Count == 0)
            {
                return;
            }
            List<int> cacheList = new List<int>();
            beforeOpenData ??= new Dictionary<int, List<int>>();
            foreach (var item in beforeOpen)
            {
                string[] ss = item.Value.openItem.Split('=');
                List<int> cacheData = new List<int>();
                foreach (var str in ss)
                {
                    int id = str.ToInt();
                    cacheData.Add(id);
                    if (!cacheList.Contains(id))
                    {
                        cacheList.Add(id);
                    }
                }
                // Keyed by the row's id, while beforeOpen is keyed by systemId;
                // ClearOpenSystemFromBefore removes by systemId from both.
                beforeOpenData.Add (item.Value.id, cacheData);
            }
            foreach (var item in cacheList)
            {
                Singleton<EventModule>.Ins.WatchEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey, item), BeforeOpenSystem, 1);
            }
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagInited, BeforeOpenSystem, 1);
        }

        /// <summary>
        /// With an item id as data, every row listing that item is picked; with null, as from the
        /// bag-inited event, a row is picked if the bag holds any of its items. The ids are
        /// collected first because OpenSystem removes entries from beforeOpenData, which must not
        /// change while it is being enumerated.
        /// </summary>
        public void BeforeOpenSystem(object data)
        {
            List<int> cacheList = new List<int>();
            if (data != null)
            {
                foreach (var item in beforeOpenData)
                {
                    // The cast unboxes, so the event data must be a boxed int.
                    if (item.Value.Contains((int)data))
                    {
                        cacheList.Add(item.Key);
                    }
                }
            }
            else 
            {
                foreach (var item in beforeOpenData)
                {
                    foreach (var itemId in item.Value)
                    {
                        var count = ManagedSingleton<BagData>.Ins.GetBagItemCount(itemId);
                        if (count > 0)
                        {
                            cacheList.Add(item.Key);
                            break;
                        }
                    }
                }
            }
            for (int i = 0; i < cacheList.Count; i++)
            {
                // Rows that are closed, audit-hidden, already open or marked triggerInNormalMap
                // stay locked.
                SystemDB db = DB.Get<SystemDB>(cacheList[i]);
                if (db.temporaryClose || (db.iosAudit && AppData.iosAudit))
                {
                    continue;
                }
                if (!openedList.Contains(db.systemId) && !db.triggerInNormalMap)
                {
                    OpenSystem(db);
                }
            }
        }

        /// <summary>
        /// OpenSystem calls this, so an opened system no longer reacts to item changes; the item
        /// watchers themselves stay registered.
        /// </summary>
        public void ClearOpenSystemFromBefore(int systemId)
        {
            if (beforeOpen != null && beforeOpen.ContainsKey(systemId))
            {
                beforeOpen.Remove(systemId);
            }
            if (beforeOpenData != null && beforeOpenData.ContainsKey(systemId))
            {
                beforeOpenData.Remove(systemId);
            }
        }

        /// <summary>
        /// Grays the entrance icon of a locked system when its row asks for locked icons to be
        /// shown; GetSystemItem may create that icon first.
        /// </summary>
        public void InitSystemEnter(int systemId)
        {
            if (!allSystemEnter.TryGetValue(systemId, out var systemEnter))
            {
                LogUtil.LogError(string.Format("找不到id={0}的功能开启DB", systemId));
                return;
            }
            if (systemEnter.SystemDB.isShowUnOpenIcon)
            {
                GetSystemItem(systemId)?.SetGray();
            }
        }


        /// <summary>
        /// Shows a system's entrance once, guarded by SystemEnter.Initialized. For a system opened
        /// during play without triggerUI, the guide check runs and isAutoOpen opens the system
        /// itself. A startup system only gets its icon shown or hidden by defualShow. A triggerUI
        /// system instead opens OpenNewFunctionWindow with its target icon.
        /// </summary>
        public void OpenSystemEnter(int systemId)
        {
            if (finishCloseList.Contains(systemId))
            {
                return;
            }
            if (!allSystemEnter.TryGetValue(systemId, out var systemEnter))    
            {
                LogUtil.LogError(string.Format("找不到id={0}的功能开启DB", systemId));
                return;
            }
            if (systemEnter.Initialized)
            {
                return;
            }
            // Runs before every later check, so even the early returns below leave the SystemEnter
            // marked as initialized.
            systemEnter.OnInitializ();
            var db = systemEnter.SystemDB;
            if (!db.triggerUI && !initOpenList.Contains(systemId))
            {
                Singleton<GuideMgr>.Ins.Check(GuideType.SysOpen, db.systemId);
                if (db.isAutoOpen)
                {
                    SystemId.Open(db.systemId);
                }
            }
            var baseItem = GetSystemItem(systemId);
            if (initOpenList.Contains(systemId))
            {
                if (baseItem != null)
                {
                    baseItem.SetActive(db.defualShow);
                }
                return;
            }
            if (db.triggerUI)
            {
                // With no icon of its own, an icon in the same region and row stands in as the fly
                // target; if there is none, an error is logged and no window opens.
                if (baseItem == null && allSystemItem.TryGetValue(db.iconRegion, out var items))
                {
                    foreach (var item in items)
                    {
                        if (item.db != null && item.db.iconRow == db.iconRow)
                        {
                            baseItem = item;
                            break;
                        }
                    }
                }
                if (baseItem == null)
                {
                    LogUtil.LogError($"没有配飞的位置，无法飞图标！！！！！{systemId}");
                    return;
                }
                Singleton<ViewManager>.Ins.Open<OpenNewFunctionWindow>(UIRootType.PopUI, new OpenNewFunctionWindow.Data() { db = db, systemItem = baseItem });
                return;
            }
            baseItem?.SetActive(db.defualShow);
            
        }

        /// <summary>
        /// Returns the existing icon or creates one. Creation happens only for mainEntrance rows
        /// whose iconRegion maps to a panel that is already set; other cases give null, and callers
        /// then skip the icon.
        /// </summary>
        private BaseSystemItem GetSystemItem(int systemId)
        {
            var item = GetSystemItemBySystemId(systemId);
            if (item != null)
            {
                return item;
            }
            if (!allSystemEnter.TryGetValue(systemId, out var systemEnter))
            {
                return null;
            }
            if (!systemEnter.SystemDB.mainEntrance)
            {
                return null;
            }
            var parent = GetParentRoot(systemEnter.SystemDB.iconRegion);
            if (parent == null)
            {
                LogUtil.LogError(string.Format("找不到功能显示区域：{0}", systemEnter.SystemDB.iconRegion));
                return null;
            }
            item = CreateSystemItem(systemEnter.SystemDB, parent);
            InsertSystemItem(item);
            return item;
        }

        /// <summary>
        /// Regions 0, 1, 2 and 4 and the LeftTop2 and Fly values map to their panels; any other
        /// region, or a panel not yet supplied, gives null.
        /// </summary>
        private Transform GetParentRoot(int iconRegion)
        {
            Transform parent = null;
            switch (iconRegion)
            {
                case 1:
                    parent = rightPanel;
                    break;
                case 0:
                    parent = leftTopPanel1;
                    break;
                case (int)IconRegion.LeftTop2:
                    parent = leftTopPanel2;
                    break;  
                case 2:
                    parent = leftBottomPanel;
                    break;
                case 4:
                    parent = botPanel;
                    break;
                case (int)IconRegion.Fly:
                    parent = flyPanel;
                    break;
            }
            return parent;
        }

        /// <summary>
        /// The Fly region always uses the fly template, whatever the system id. Otherwise a few ids
        /// get their own item types and templates, and the rest use the generic SystemItem on
        /// systemItemObj. The new object is parented to the given panel.
        /// </summary>
        private BaseSystemItem CreateSystemItem(SystemDB db, Transform parent)
        {
            BaseSystemItem item = null;
            GameObject itemObj = null;
            if (db.iconRegion == (int)IconRegion.Fly)
            {
                itemObj = UnityEngine.Object.Instantiate(flySystemItemObj, parent);
                item = new FlySystemItem(db, itemObj);
                return item;
            }
            switch (db.systemId)
            {
                case (int)SystemId.PassPrize:
                    itemObj = UnityEngine.Object.Instantiate(systemItemObj, parent);
                    item = new PassPrizeSystemItem(db, itemObj);
                    break;
                case (int)SystemId.Entrance:
                    itemObj = UnityEngine.Object.Instantiate(entranceSystemItemObj, parent);
                    item = new EntranceSystemItem(db, view, itemObj);
                    break;
                case (int)SystemId.GodBless:
                    itemObj = UnityEngine.Object.Instantiate(godblessSystemItemObj, parent);
                    item = new GodblessSystemItem(db, itemObj);
                    break;
                case (int)SystemId.Climb:
                    itemObj = UnityEngine.Object.Instantiate(climbSystemObj, parent);
                    item = new ClimbSystemItem(db, itemObj);
                    break;
                case (int)SystemId.TopRank:
                    itemObj = UnityEngine.Object.Instantiate(topRankSystemObj, parent);
                    item = new TopRankSystemItem(db, itemObj);
                    break;
                case (int)SystemId.DailyRecharge:
                    itemObj = UnityEngine.Object.Instantiate(systemItemObj, parent);
                    item = new DailyRechargeSystemItem(db, itemObj);
                    break;
                case (int)SystemId.AccumulatedCharge:
                    itemObj = UnityEngine.Object.Instantiate(systemItemObj, parent);
                    item = new AccumulatedChargeSystemItem(db, itemObj);
                    break;
                case (int)SystemId.SingleCharge:
                    itemObj = UnityEngine.Object.Instantiate(systemItemObj, parent);
                    item = new SingleChargeSystemItem(db, itemObj);
                    break;
                default:
                    itemObj = UnityEngine.Object.Instantiate(systemItemObj, parent);
                    item = new SystemItem(db, itemObj);
                    break;
            }
            return item;
        }

        /// <summary>
        /// Keeps each region list sorted by priority, then by iconRow, both ascending, and moves
        /// the new object to the sibling index matching its list position. The item goes before the
        /// first entry that sorts after it, and equal keys go after existing ones. For example,
        /// priorities [1, 3 (row 2), 5] with a new priority 3 row 1 stop at index 1. Appended items
        /// keep the last-child position Instantiate gave them.
        /// </summary>
        private void InsertSystemItem(BaseSystemItem item)
        {
            if (!allSystemItem.TryGetValue(item.iconRegion, out var items))
            {
                items = new List<BaseSystemItem>();
                allSystemItem.Add(item.iconRegion, items);
            }
            int index = -1;
            for (int i = 0; i < items.Count; i++)
            {
                if (item.priority < items[i].priority || (item.priority == items[i].priority && item.iconRow < items[i].iconRow))
                {
                    index = i;
                    item.root.SetSiblingIndex(index);
                    break;
                }
            }
            if (index != -1)
            {
                items.Insert(index, item);
            }
            else
            {
                items.Add(item);
            }
        }


        /// <summary>
        /// 关闭系统
        /// </summary>
        /// <param name="systemId"></param>
        public void CloseSystem(int systemId)
        {
            // Only openedList, the icon and the SystemEnter change. The id stays in its lock
            // lists, and the saved bitset is rewritten only when SaveOpened next runs.
            openedList.Remove(systemId);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.System_Function_Close, null, systemId, false);
            GetSystemItemBySystemId(systemId)?.Close();
            if (allSystemEnter.TryGetValue(systemId, out var systemEnter))
            {
                systemEnter.SetSystemState();
            }
        }

        /// <summary>
        /// Marking the id finished first keeps Check and OpenSystemEnter from opening it again and
        /// makes the tip report it as ended.
        /// </summary>
        public void FinishCloseSystem(int systemId)
        {
            finishCloseList.Add(systemId);
            CloseSystem(systemId);
        }

        /// <summary>
        /// Force-opens every known id still in a lock list. Each one is taken out of its list and,
        /// unless already open, added to both initOpenList and openedList, has its icon shown and
        /// raises the open events. It bypasses OpenSystem, so no save is scheduled and
        /// item-collection entries remain. A row filed under two types is opened on its first
        /// visit, and its second visit hits the openedList check.
        /// </summary>
        public void DebugOpenSystem()
        {
            foreach (var item in locks.Values)
            {
                for (int a = item.Count - 1; a >= 0; a--)
                {
                    int systemId = item[a];
                    if (allSystemEnter.TryGetValue(systemId, out var systemEnter))
                    {
                        item.RemoveAt(a);
                        if (openedList.Contains(systemEnter.SystemDB.systemId))
                        {
                            continue;
                        }
                        initOpenList.Add(systemEnter.SystemDB.systemId);
                        openedList.Add(systemEnter.SystemDB.systemId);

                        if (allSystemEnter.TryGetValue(systemEnter.SystemDB.systemId, out var subSystemEnter))
                        {
                            subSystemEnter.SetSystemState();
                        }
                        var entrance = GetSystemItem(systemEnter.SystemDB.systemId);
                        if (entrance != null)
                        {
                            entrance.SetActive(systemEnter.SystemDB.defualShow);
                        }
                        Singleton<EventModule>.Ins.TriggerEvent(EventId.System_Function_Open, null, systemEnter.SystemDB.systemId, true);
                        Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.SystemFunctionOpenKey, systemEnter.SystemDB.systemId), null, null, true);
                    }
                }
            }
        }

        /// <summary>
        /// Clones the activity template into leftTopPanel1 and files it under its own iconRegion;
        /// OnInitSystem calls this once per view setup.
        /// </summary>
        public void LoadActivitySystemItem()
        {
            ActivitySystemItem systemItem = new ActivitySystemItem(UnityEngine.Object.Instantiate(activitySystemObj, leftTopPanel1));
            InsertSystemItem(systemItem);
            systemItem.Show();
        }

        /// <summary>
        /// Limited-time commodities are sorted by endTime, soonest first. Each one not yet ended is
        /// added to the shop icon for its pop type, and that icon is created on first use.
        /// </summary>
        public void LoadShopSystemItem()
        {
            var commodityList = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.LimitTime);
            if (commodityList != null)
            {
                commodityList.Sort((a, b) =>
                {
                    return (int)(a.endTime - b.endTime);
                }    );
                foreach (var item in commodityList)
                {
                    if (item.IsLimitEnd)
                    {
                        continue;
                    }
                    var sysItem = CreateShopSystemItem(item.config.shopPopType);
                    sysItem.Show();
                    sysItem.AddCommodityInfo(item);
                }
            }
        }

        /// <summary>
        /// Ignored until the views are built. data must be a CommodityInfo, and an ended commodity
        /// is not shown.
        /// </summary>
        private void OnLimitTimeActive(object data)
        {
            if (!systemInited) return;
            var commodity = data as CommodityInfo;
            if (!commodity.IsLimitEnd)
            {
                var sysItem = CreateShopSystemItem(commodity.config.shopPopType);
                sysItem.Show();
                sysItem.AddCommodityInfo(commodity);
            }
        }

        /// <summary>
        /// Reuses a ShopSystemItem with a matching shopPopType from the region-0 list, creating
        /// that list if needed. Otherwise it clones a new shop icon into leftTopPanel1 and files it
        /// through InsertSystemItem.
        /// </summary>
        private ShopSystemItem CreateShopSystemItem(int shopPopType)
        {
            if (!allSystemItem.TryGetValue(0, out var rootItems))
            {
                rootItems = new List<BaseSystemItem>();
                allSystemItem.Add(0, rootItems);
            }
            foreach (var item in rootItems)
            {
                if (item is ShopSystemItem shopItem)
                {
                    if (shopItem.shopPopType == shopPopType)
                    {
                        return shopItem;
                    }
                }
            }
            var shopObj = UnityEngine.Object.Instantiate(shopSystemItemObj, leftTopPanel1);
            ShopSystemItem systemItem = new ShopSystemItem(view, shopObj);
            InsertSystemItem(systemItem);
            return systemItem;
        }

        /// <summary>
        /// Writes openedList as a bitset in which id n sets bit (n-1) % 32 of word (n-1) / 32, so
        /// id 1 is word 0 bit 0 and id 40 is word 1 bit 7. The division is already integer, so
        /// CeilToInt does not change it, and by C# precedence the shift applies after the
        /// subtraction. Ids with no SystemDB row are not saved.
        /// </summary>
        private void SaveOpened()
        {
            List<int> openedSaveData = new List<int>();
            for (int i = 0, count = openedList.Count; i < count; i++)
            {
                var db = GetSystemBySystemId(openedList[i]);
                if (db != null)
                {
                    var over = Mathf.CeilToInt((db.id - 1) / 32);
                    while (openedSaveData.Count <= over)
                    {
                        openedSaveData.Add(0);
                    }
                    openedSaveData[over] |= 1 << db.id - (over * 32) - 1;
                }
            }
            ManagedSingleton<SettingData>.Ins.Set(SettingType.SystemOpened, openedSaveData.ToArray(), true);
        }

        /// <summary>
        /// Re-runs the server-day and login-day checks with no param, so the current counts from
        /// GlobalModule are used.
        /// </summary>
        private void DailyCheck()
        {
            Singleton<SystemOpener>.Ins.Check(SystemOpeningType.ServerDays);
            Singleton<SystemOpener>.Ins.Check(SystemOpeningType.LoginDays);
        }

        /// <summary>
        /// Reverses SaveOpened: bit b of word a means id a*32+b+1, so word 1 bit 7 gives id 40. Ids
        /// with no row, rows closed for now and audit-hidden rows are dropped, and the rest go to
        /// initOpenList, which InitSystem later adds to openedList. Zero words are skipped without
        /// testing their bits.
        /// </summary>
        private void ReadOpened(Dictionary<int, SystemDB> dbs)
        {
            var openedSaveData = ManagedSingleton<SettingData>.Ins.GetIntArray(SettingType.SystemOpened);
            if (openedSaveData != null)
            {
                for (int a = 0; a < openedSaveData.Length; a++)
                {
                    int value = openedSaveData[a];
                    if (value == 0) continue;
                    for (int b = 0; b < 32; b++)
                    {
                        if (((value >> b) & 1) == 1 && dbs.TryGetValue(a * 32 + b + 1, out var db))
                        {
                            if (db.temporaryClose || (db.iosAudit && AppData.iosAudit))
                            {
                                continue;
                            }
                            initOpenList.Add(db.systemId);
                        }
                    }
                }
            }
        }
    }
}
