/*
 * Maps integer map-type codes to camera settings, and drives the client through opening a map and
 * entering it. MapType holds static per-type tables (camera parameters, cull distance, Y offset).
 * Its getters fall back to the NONE entry, and some getters let the current map id override the
 * type. SceneController is a singleton. OpenMap resets its load flags, clears scene objects unless
 * an enter-scene wait is pending, and then opens the map. Scene_InitedData, Scene_InitedObjects
 * and Load_Complete then set dataInited, objectInited and MapInited in turn. Once objects exist
 * and no wait remains, EnterScene configures the camera from MapType and reports readiness to
 * SceneRequester.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HotUpdate.UI;
using HotUpdate.Asset;
using HotUpdate.Event;
using HotUpdate.Socket;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// Codes are compared against MapBaseDB.type. A type with no row in a table resolves through
    /// that getter's fallback, usually the NONE row.
    /// </summary>
    public static class MapType
    {
        public const int NONE = 0;
        public const int MAIN_DUNGEON = 1;
        public const int ARENA = 2;
        public const int HIGHARENA = 3;
        public const int SILVER_MOUNTAIN = 10;
        public const int DIAMOND_MOUNTAIN = 11;
        public const int SPELL_MOUNTAIN = 12;
        public const int WUXING_MOUNTAIN = 13;
        public const int RUNE_MOUNTAIN = 14;
        public const int CLIMB_MOUNTAIN = 15;
        public const int NECKLACE_MOUNTAIN = 16;
        public const int RING_MOUNTAIN = 17;
        public const int CARD_MOUNTAIN = 18;
        public const int AWAKEN_MOUNTAIN = 19;
        public const int PET_MOUNTAIN = 20;
        public const int GOD_PROTECT_MOUNTAIN = 21;
        public const int SAVAGELAND_MOUNTAIN = 22;
        public const int TEAM_DUNGEON = 23;
        public const int TEST = 999;
        public const int GUILD_TRANIROOM_MOUNTAIN = 98;
        public const int CONQUER = 998;
        public const int ENCOUNTER_JIULI_MOUNTAIN = 30;
        public const int ENCOUNTER_MONEY_MOUSE_MOUNTAIN = 31;
        public const int GODS_FIGHT = 7; // 三神争极

        #region 别名（调用处使用的其他写法）
        /// <summary>
        /// Each alias carries the value of the constant it names, so Arena and Duel both equal
        /// ARENA and match the same table rows.
        /// </summary>
        public const int MainBattle = MAIN_DUNGEON;
        public const int Arena = ARENA;
        /// <summary>
        /// 大 Boss 战（神格降临）：击杀慢动作，自己的英雄不显示
        /// </summary>
        public const int BigBoss = DIAMOND_MOUNTAIN;
        /// <summary>
        /// 公会战（神脉之战）：死亡的英雄留在场景里
        /// </summary>
        public const int GuildBattle = CONQUER;
        public const int TrainRoomMountain = GUILD_TRANIROOM_MOUNTAIN;
        /// <summary>
        /// 1v1 对战（竞技场）
        /// </summary>
        public const int Duel = ARENA;
        #endregion

        /// <summary>
        /// 地图选用的相机参数
        /// </summary>
        private static readonly Dictionary<int, float[]> cameraConfig = new Dictionary<int, float[]>
        {
            { NONE, new float[] { 17.26f, 68.5f, 0 } },
            { SAVAGELAND_MOUNTAIN, new float[] { 34.16f, 48.7f, 0 } },
            { ARENA, new float[] { 31.56f, 59.2f,0 } },
            { MAIN_DUNGEON, new float[] { 23.17f, 65.3f,0 } },
            { GODS_FIGHT, new float[] { 31.16f, 50.7f,0 } },
            { HIGHARENA, new float[] { 23.17f, 65.3f,0 } },
        };

        /// <summary>也没啥用，主城相机远裁剪面偏移：x：和相机角度比例系数，y：取决于绿色地标点到相机的距离</summary>
        private static readonly Dictionary<int, float[]> curoutVertexOffsetConfig = new Dictionary<int, float[]>
        {
            //绿色地标(x,z)：（x/建筑的物体scale,z）
            { MAIN_DUNGEON, new float[] { 0.03f, 52f } },
        };

        /// <summary>
        /// 地图选用的Y轴坐标偏移：解决内外地图错位问题
        /// </summary>
        private static readonly Dictionary<int, float> posYOffsetConfig = new Dictionary<int, float>
        {
            { NONE, -3.41f },
            { SAVAGELAND_MOUNTAIN, -4.31f },
            { MAIN_DUNGEON,-3.41f },
        };

        /// <summary>
        /// 地图选用的相机远裁剪面偏移
        /// </summary>
        private static readonly Dictionary<int, float> cameraCullDistanceConfig = new Dictionary<int, float>
        {
            { NONE, 150f },
            { SAVAGELAND_MOUNTAIN, 250f },
            { MAIN_DUNGEON,150 },
        };

        /// <summary>
        /// The current SceneModule map id is checked before mapType. A listed set of ids borrows
        /// the SAVAGELAND_MOUNTAIN row, and a second set borrows the MAIN_DUNGEON row. Any other id
        /// uses the mapType row, or the NONE row when that type has none; for example GODS_FIGHT
        /// gets its own row, while PET_MOUNTAIN gets NONE's. The returned array is the table's own
        /// instance, so a caller that writes into it changes the result of every later call.
        /// </summary>
        public static float[] GetCameraConfig(int mapType)
        {
            // 个人BOSS
            if (SceneModule.Ins.MapId == 751 || SceneModule.Ins.MapId == 752 ||
                SceneModule.Ins.MapId == 753 || SceneModule.Ins.MapId == 754 ||
                SceneModule.Ins.MapId == 755 || SceneModule.Ins.MapId == 762 ||
                SceneModule.Ins.MapId == 763 || SceneModule.Ins.MapId == 764 ||
                SceneModule.Ins.MapId == 766)
            {
                if (cameraConfig.TryGetValue(SAVAGELAND_MOUNTAIN, out var specialMapConfig))
                {
                    return specialMapConfig;
                }
            }
            // 主城 or 夺宝争锋内
            else if (SceneModule.Ins.MapId == 756 || SceneModule.Ins.MapId == 750 || SceneModule.Ins.MapId == 765)
            {
                if (cameraConfig.TryGetValue(MAIN_DUNGEON, out var nonstandardMapConfig))
                {
                    return nonstandardMapConfig;
                }
            }
            if (cameraConfig.TryGetValue(mapType, out var value))
            {
                return value;
            }
            return cameraConfig[NONE];
        }


        /// <summary>
        /// 地图选用的相机cutoff配置
        /// </summary>
        public static float[] GetCutoutVertexOffsetConfig(int mapType)
        {
            // 个人BOSS
            if (SceneModule.Ins.MapId == 751 || SceneModule.Ins.MapId == 752)
            {
                // This table holds only a MAIN_DUNGEON row, so this lookup finds nothing and these
                // two ids go on to the mapType lookup below.
                if (curoutVertexOffsetConfig.TryGetValue(SAVAGELAND_MOUNTAIN, out var specialMapConfig))
                {
                    return specialMapConfig;
                }
            }
            // 主城 or 夺宝争锋内
            else if (SceneModule.Ins.MapId == 756 || SceneModule.Ins.MapId == 750)
            {
                if (curoutVertexOffsetConfig.TryGetValue(MAIN_DUNGEON, out var mainDungeonConfig))
                {
                    return mainDungeonConfig;
                }
            }
            if (curoutVertexOffsetConfig.TryGetValue(mapType, out var value))
            {
                return value;
            }
            // Unlike the other getters there is no NONE fallback here, so callers must handle a
            // null result for every type except MAIN_DUNGEON.
            return null;
        }

        /// <summary>
        /// 获取地图选用的的Y偏移量
        /// </summary>
        public static float GetPosYOffsetConfig(int mapType)
        {
            // Only NONE, SAVAGELAND_MOUNTAIN and MAIN_DUNGEON have rows; every other type gets
            // NONE's -3.41.
            if (posYOffsetConfig.TryGetValue(mapType, out var value))
            {
                return value;
            }
            return posYOffsetConfig[NONE];
        }

    
        /// <summary>
        /// 获取相机远裁剪面
        /// </summary>
        public static float GetCameraCullDistanceConfig(int mapType)
        {
            // Types without a row get NONE's 150. For example, ARENA resolves to 150, while
            // SAVAGELAND_MOUNTAIN gets 250.
            if (cameraCullDistanceConfig.TryGetValue(mapType, out var value))
            {
                return value;
            }
            return cameraCullDistanceConfig[NONE];
        }
    }
    /// <summary>
    /// Holds the open map and its database row, the focus and selection state, and the cached PK
    /// modes. It sequences map loading through the injected callbacks and the scene events.
    /// </summary>
    public class SceneController : Singleton<SceneController>
    {
        public NewMap Map { get; private set; }
        /// <summary>当前地图信息</summary>
        public MapBaseDB MapDB { get; private set; }
        public MapData MapData { get; private set; }

        UnitData focusedUnit;

        /// <summary>
        /// 聚焦目标：会成为相机主目标，相机旋转视角也是针对该目标
        /// </summary>
        public UnitData FocusedUnit
        {
            get => focusedUnit;
            set
            {
                // Leaving the old focus first clears its Focused flag and stops HeadInfo
                // validation, even when the new value then fails the Unit check below.
                if (focusedUnit == value) return;
                if (focusedUnit != null)
                {
                    focusedUnit.Focused = false;
                    focusedUnit = null;
                    HeadInfo.Validating = false;
                }
                if (value != null)
                {
                    value.Focused = true;
                    if (value.Unit == null) // 还没创建unit就被聚焦了，在醒来时会延迟调用
                    {
                        LogUtil.LogError("当前聚焦的目标尚未创建unit");
                        // The early return comes before the assignment on the last line, so
                        // focusedUnit stays null while value.Focused is already true.
                        return;
                    }
                    // Focusing pushes the unit's position to UnitManager, CameraManager and the
                    // map at once, so all three agree before the next ValidateView.
                    FocusedPosition = value.Unit.Body.Position3D;
                    UnitManager.Ins.ValidateFocusPosition(value.Unit.Body.Position2D, false);
                    CameraManager.Ins.SetFocusUnit(value.Unit);
                    Map.FocusedWorldPosition = FocusedPosition;
                }
                focusedUnit = value;
            }
        }

        /// <summary>服务器初始位置</summary>
        public Vector2 OriginPosServer { get; private set; } = Vector2.zero;

        /// <summary>
        /// 聚焦点
        /// </summary>
        public Vector3 FocusedPosition { get; private set; } = Vector3.zero;

        /// <summary>正在选中的目标</summary>
        UnitData mSelectedUnit;

        /// <summary>
        /// 选中目标：会切换为受击框渲染路径等，并将自动执行逻辑锁靠近目标进行攻击
        /// </summary>
        public UnitData SelectedUnit
        {
            get => mSelectedUnit;
            set
            {
                // Units whose Unit object does not exist yet are ignored outright, and the old
                // selection stays.
                if (mSelectedUnit == value || (value != null && value.Unit == null)) return;
                if (mSelectedUnit != null)
                {
                    mSelectedUnit.Selected = false;
                }
                // Before scene data has arrived nothing can be selected. Afterwards, clearing the
                // selection falls back to the live boss: setting null while a boss is alive leaves
                // the boss selected.
                if (dataInited)
                {
                    mSelectedUnit = value;
                    if (value != null)
                    {
                        value.Selected = true;
                    }
                    else
                    {
                        var boss = UnitManager.Ins.Boss;
                        if (boss != null && !boss.IsDead)
                        {
                            boss.Selected = true;
                            mSelectedUnit = boss;
                        }
                    }
                }
                else
                {
                    mSelectedUnit = null;
                }
                // The event fires on every accepted assignment, including one that ends with
                // nothing selected.
                Event.EventModule.Ins.TriggerEvent(Events.Scene_SelectedUnit, null, mSelectedUnit, false);
            }
        }
        /// <summary>
        /// Stays true until the first OnInited after a Clear, which makes Scene_FirstEnter fire
        /// once per session of maps.
        /// </summary>
        public bool IsFirstEnterMap { get; private set; } = true;

        /// <summary>
        /// These flags reset on each OpenMap. dataInited gates selection, objectInited lets
        /// EnterSceneWait run the deferred entry, and MapInited decides whether a PK change
        /// refreshes head text at once.
        /// </summary>
        bool dataInited, objectInited;
        /// <summary>
        /// Computed in OpenMap by reference comparison. False means the same map row reopened, and
        /// SceneClear and EnterScene then keep units and skip re-initialisation.
        /// </summary>
        bool isChangeMap;
        readonly Queue<Action<bool>> queue = new Queue<Action<bool>>();

        Dictionary<int, AbsPKMode> pkModes;
        /// <summary>
        /// Each map's entry is a list of portal hop chains built by AnalysePortals;
        /// FindPathCrossMap searches them.
        /// </summary>
        Dictionary<int, List<List<PortalDB>>> portals; //地图id作为字典key
        public MapBaseDB GetMapDB(int id)
        {
            // Returns null for an id that is not in the dictionary handed to OnInitialize.
            maps.TryGetValue(id, out var db);
            return db;
        }

        public bool MapInited { get; private set; }
        /// <summary>
        /// Unlike MapName, this reads MapDB without a null check, so it is only valid while a map
        /// is open.
        /// </summary>
        public int MapType => MapDB.type;

        public int MapId { get; private set; }
        public string MapName
        {
            get
            {
                if (MapDB == null)
                {
                    return string.Empty;
                }

                return MapDB.BaseName;
            }
        }
        public bool IsInstanceZones => MapDB != null && (MapDB.IsMultipleInstanceZones || MapDB.IsSingleInstanceZones);
        public bool IsMultipleInstanceZones => MapDB != null && MapDB.IsMultipleInstanceZones;
        public bool IsSingleInstanceZones => MapDB != null && MapDB.IsSingleInstanceZones;
        public InputDetection InputDetection { get; private set; }
        public AbsPKMode PkMode { get; private set; }

        /// <summary>
        /// 视野聚焦目标变化的时间
        /// </summary>
        float validateViewTime; //视野聚焦目标变化的时间
        float triggerTime;
        MoveState lastMoveState;

        Dictionary<int, MapBaseDB> maps;
        bool isMapMontage;

        /// <summary>
        /// Only the first call takes effect, because Map is created here. The class needs it before
        /// OpenMap, SceneClear or Clear can run. doOpen acts as a veto: a true return stops the map
        /// from opening.
        /// </summary>
        public void Initialize(Camera camera, Action<MapBaseDB> openPreparation, Func<MapBaseDB, int, int, bool> doOpen)
        {
            if (Map != null) return;
            this.openPreparation = openPreparation;
            this.doOpen = doOpen;
            Map = new NewMap(camera);
            MapData = Map.MapData;
            CameraManager.Ins.Initialize(camera);
            pkModes = new Dictionary<int, AbsPKMode>();
            InputDetection = new InputDetection();
            HeadInfo.Initialize();
        }

        /// <summary>
        /// Supplies the map table behind GetMapDB and subscribes the data, objects and trigger
        /// handlers that drive the load sequence.
        /// </summary>
        public void OnInitialize(Dictionary<int, MapBaseDB> dic)
        {
            maps = dic;
            HurtPool.Ins.Initialize();
            EventModule.Ins.WatchEvent(CoreEventCode.Scene_InitedData, OnInitedData, -1);
            EventModule.Ins.WatchEvent(CoreEventCode.Scene_InitedObjects, OnInitedObjects, -1);
            EventModule.Ins.WatchEvent(Events.Scene_TriggerUnit, OnTriggerUnit, -1);
        }

        /// <summary>
        /// Full teardown, used when leaving the scene entirely. It also resets IsFirstEnterMap and
        /// drops the pending head-text refresh, and it closes every window and view.
        /// </summary>
        public void Clear()
        {
            CameraManager.Ins.Stop();
            UnitManager.Ins.CleanAll(false);
            FocusedUnit = null;
            SelectedUnit = null;
            MapInited = false;
            dataInited = false;
            objectInited = false;
            needValidateHeadText = false;
            IsFirstEnterMap = true;
            MapDB = null;
            Map.Release();
            GlobalModule.SelfData.ReleaseUnit();
            Timer.Clear();
            Ticker.Ins.Clear();
            TimelineModule.Ins.Clear();
            CollectHelper.Ins.Clear();
            ForceLockSearcher.Ins.Clear();
            DropItemPickEffectUtil.Clear();
            SilverDroper.Ins.Clear();
            EffectModule.Ins.ClearAutoReleaseEffect();
            QueueWindowModule.Ins.Clear();
            UIController.Ins.CloseAllWindow(false);
            UIController.Ins.CloseAllView();
            TaskModule.Ins.Clean();
            Follower.Ins.Stop();
            Escrower.Ins.Clear();
        }

        Action<MapBaseDB> openPreparation;
        Func<MapBaseDB, int, int, bool> doOpen;

        public void OpenMap(MapBaseDB db, int focuseCoordX, int focuseCoordY, bool showLoadingView = true, bool isMapMontage = false)
        {
            if (TimelineModule.Ins.playing)
            {
                // While a timeline plays, opening is postponed and retried once Timeline_Stop
                // fires.
                EventModule.Ins.WatchEvent(Events.Timeline_Stop, () => OpenMap(db, focuseCoordX, focuseCoordY), 1);
                return;
            }
            if (!isMapMontage) // 蒙版切换地图时不等待loading完成
                SocketModule.Ins.WaitForLogic();
            dataInited = objectInited = MapInited = false;
            needValidateHeadText = false;
            // This must run before MapDB is overwritten, since it compares the old row with the
            // new one.
            isChangeMap = MapDB != db;
            MapDB = db;
            MapId = db.BaseID;
            openPreparation?.Invoke(db);
            // While an enter-scene reply is pending, clearing is deferred to EnterSceneWait(false,
            // true).
            if (!IsEnterSceneWait)
            {
                SceneClear();
            }
            DoOpenMap(focuseCoordX, focuseCoordY, showLoadingView, isMapMontage);
        }

        /// <summary>enterscene已回复或请求失败后调用</summary>
        public bool IsEnterSceneWait { get; private set; }

        public void EnterSceneWait(bool state, bool sceneClear)
        {
            // EnterScene bails out while waiting, so an objects-ready event that came during the
            // wait was swallowed. When the wait ends after objects exist, the skipped clear and
            // entry run here. If objects are not ready yet, OnInitedObjects will call EnterScene
            // later.
            if (IsEnterSceneWait && !state && objectInited)
            {
                IsEnterSceneWait = state;
                if (sceneClear)
                    SceneClear();
                EnterScene();
                return;
            }
            IsEnterSceneWait = state;
        }

        /// <summary>
        /// Set by ChangePKMode when the mode changes before MapInited; OnInited then performs the
        /// head-text refresh.
        /// </summary>
        bool needValidateHeadText;

        /// <param name="focusPoint">除 MoveState.SKILL_MOVE 其他无需传入</param>
        public void ValidateView(bool force = false, MoveState state = MoveState.NONE, Vector3 focusPoint = default)
        {
            if (focusedUnit != null)
            {
                // The focus position and camera update on every call, but UnitManager validation
                // is throttled to once a second unless forced.
                FocusedPosition = focusedUnit.Unit.Body.Position3D;
                if (force || Time.time - validateViewTime >= 1f)
                {
                    validateViewTime = Time.time;
                    UnitManager.Ins.ValidateFocusPosition(focusedUnit.Unit.Body.Position2D, force);

                    // A selected unit of Type 2 is dropped once it is more than 8 units from the
                    // focus. For example, focus at (0,0,0) and target at (9,0,0) gives a distance
                    // of 9, so the target is deselected. The setter may then reselect a live boss.
                    if (SelectedUnit != null && SelectedUnit.Type == 2 && Vector3.Distance(FocusedPosition, SelectedUnit.Unit.Body.Position3D) > 8)
                        SelectedUnit = null;
                }

                // Skill movement aims the camera at the supplied point rather than the unit's own
                // position.
                if (state == MoveState.SKILL_MOVE)
                {
                    CameraManager.Ins.UpdateFocus(focusPoint, state);
                }
                else
                {
                    CameraManager.Ins.UpdateFocus(FocusedPosition, state);
                }
                Map.FocusedWorldPosition = FocusedPosition;
            }
        }

        public void Trigger(bool force, MoveState state)
        {
            // Area and unit triggers only run for the player's own focused unit.
            if(!focusedUnit.IsSelf)
            {
                return;
            }

            // Throttled to one check every 0.5 seconds unless forced. Area triggers may fire only
            // when the player is alive and the move is forced or ROCK.
            if (force || Time.time - triggerTime > 0.5f)
            {
                triggerTime = Time.time;
                if (MapAreaTrigger.Ins.Checking)
                {
                    MapAreaTrigger.Ins.Check(!GlobalModule.SelfData.IsDead && (force || state == MoveState.ROCK));
                }
                if (state == MoveState.ROCK)
                {
                    UnitManager.Ins.StaticUnitLogicer.CheckTriggerUnit();
                }
            }
        }

        public void UpdateStaticUnitLogic()
        {
            if (focusedUnit != null)
                UnitManager.Ins.StaticUnitLogicer.Update(focusedUnit.Unit.Body.Position2D, false, false);
        }

        void DoOpenMap(int focuseCoordX, int focuseCoordY, bool showLoadingView = true, bool isMapMontage = false)
        {
            // The listener is registered before opening, so the one-shot OnInited exists whenever
            // loading completes.
            EventModule.Ins.WatchEvent(LoadEvent.Load_Complete, OnInited, 1);
            // The map opens when doOpen is absent or returns false. A true result blocks the open
            // and logs an error.
            if (doOpen == null || !doOpen(MapDB, focuseCoordX, focuseCoordY))
            {
                this.isMapMontage = isMapMontage;
                Map.OpenMap(MapId, MapDB.BaseMap, MapDB.type, MapDB.BaseMapCull, focuseCoordX, focuseCoordY, showLoadingView, isMapMontage);
            }
            else
            {
                LogUtil.LogError("执行打开地图检测为失败");
                isMapMontage = false;
            }
        }

        /// <summary>
        /// 清掉所有场景对象
        /// </summary>
        void SceneClear()
        {
            // Switching maps wipes units, audio, walls and clips. Reopening the same map, as when
            // changing lines, only cleans units, keeping monsters and players.
            if (isChangeMap)
            {
                UnitManager.Ins.CleanAll(false);
                AudioModule.Ins.Clean();
                WallLogicer.Ins.Clear();
                Clips.Clear();
                ForceLockSearcher.Ins.Clear(); //刷新boss信息
            }
            else //如果是因为切线路，不清空怪物和玩家，只是移除怪物碰撞面和克隆尸体
            {
                UnitManager.Ins.CleanUnits(false);
            }
            FocusedUnit = null;
            SelectedUnit = null;
            CollectHelper.Ins.Close();
            DropItemPickEffectUtil.Clear();
            SilverDroper.Ins.Clear();
            SkillModule.Ins.ClearWrappers();
            HeadInfo.Clear();
            SkillWarnEffect.Clear();
            EffectModule.Ins.ClearEffectAtRoot();
            GameObjectPool.Clear();
            CameraManager.Ins.Stop();
            // Unused assets are purged only on a real map change, because a line switch reuses the
            // same map's assets.
            if (isChangeMap)
                AssetModule.Ins.ClearUnUsed(0f, true);
        }

        void EnterScene()
        {
            // This is the second gate: EnterSceneWait re-invokes this method once the pending
            // reply arrives.
            if (IsEnterSceneWait)
            {
                return;
            }
            // Play.MapType is written out because the MapType property shadows the static class
            // inside this type.
            CameraManager.Ins.UpdateDefaultConfig(Play.MapType.GetCameraConfig(MapType));
            CameraManager.Ins.SetCameraCullDistances(Play.MapType.GetCameraCullDistanceConfig(MapType));
            // Camera settings are applied before InitFocus, so the initial focus uses this map's
            // angles and cull distance.
            CameraManager.Ins.InitFocus(Map.FocusedWorldPosition, Vector3.forward);
            if (isChangeMap)
            {
                CameraManager.Ins.Reset();
                UnitManager.Ins.InitByScene(MapId);
                MoveUtil.InitJumpPoint(MapId);
                // The base PK mode is applied only when none exists yet, so a mode chosen earlier
                // survives map changes.
                if (PkMode == null)
                    ValidatePKMode(MapDB.BasePkMode);
                DropItemPicker.Ins.Initialize();
            }
            SocketModule.Ins.Continue();
            // Instance zones start with all skill cooldowns cleared.
            if (IsInstanceZones)
                SkillData.Ins.ClearSkillCD();

            SceneRequester.Ins.EnterSceneReady();
        }

        public void OnInitedData(object data)
        {
            if (MapDB == null) return;
            // Events for a map other than the one being opened are ignored, so a late reply from a
            // previous map cannot mark this one ready.
            if ((int)data != MapId)
            {
                return;
            }
            dataInited = true;
            // The server origin is copied from Map once data for this map id arrives.
            OriginPosServer = Map.OriginPosServer;
        }

        void OnInitedObjects(object data)
        {
            if (MapDB == null) return;
            if ((int)data != MapId)
            {
                return;
            }
            objectInited = true;
            // Object readiness is the trigger for entering. EnterScene still waits if an
            // enter-scene reply is outstanding.
            EnterScene();
        }

        void OnInited()
        {
            if (MapDB == null) return;
            // Runs after loading completes. It applies the scene restrictions, the music, the
            // first-enter event and the deferred head-text refresh, then announces Scene_Inited.
            MapInited = true;
            GlobalModule.SelfData.Initialize();
            SceneForbid();
            CopyTaskDB taskDb = null;
            if (TaskData.Ins.DungeonTask != null && TaskData.Ins.DungeonTask.Db != null)
                taskDb = TaskData.Ins.DungeonTask.Db as CopyTaskDB;
            // A dungeon task whose copy row is marked boss suppresses the map's base music.
            var needPlayMusic = taskDb != null && taskDb.boss;
            if (!string.IsNullOrEmpty(MapDB.BaseSound) && !needPlayMusic)
            {
                AudioModule.Ins.PlayMusic(MapDB.BaseSound, true);
            }
            if (IsFirstEnterMap)
                EventModule.Ins.TriggerEvent(Event.CoreEventCode.Scene_FirstEnter, null, null, true);
            IsFirstEnterMap = false;
            if (needValidateHeadText)
            {
                HeadInfo.ValidateText();
            }
            EventModule.Ins.TriggerEvent(Event.CoreEventCode.Scene_Inited, null, null, true);
        }

        void OnTriggerUnit(object data)
        {
            StaticUnitData unit = data as StaticUnitData;
            if (unit == null)
            {
                return;
            }
            // Stepping on a portal stops the leader and asks the server to teleport, using the
            // portal's Guid as an int. A jump point instead runs a pooled JumpData behaviour on
            // the player's own unit.
            if (unit is PortalData)
            {
                LeaderUtils.Idle();
                SceneRequester.Ins.Portal((int)unit.Guid);
                return;
            }
            if (unit is JumpPointData)
            {
                JumpData jmp = BehaviorFactory.Ins.TakeData<JumpData>();
                jmp.data = (unit as JumpPointData).Db;
                GlobalModule.SelfData.Unit.Behavior.Execute(jmp);
                return;
            }
        }

        /// <summary>
        /// 改变PK模式
        /// </summary>
        /// <param name="mode">PK模式</param>
        /// <returns>是否改变成功</returns>
        public bool ChangePKMode(int mode)
        {
            // Returns true only when the active mode actually changed. The head text refreshes now
            // if the map is up, otherwise after OnInited.
            if (ValidatePKMode(mode))
            {
                if (MapInited)
                {
                    HeadInfo.ValidateText();
                }
                else
                {
                    needValidateHeadText = true;
                }
                return true;
            }
            return false;
        }

        private bool ValidatePKMode(int mode)
        {
            // Modes are cached by their Mode value, so switching back reuses the earlier instance.
            if (PkMode == null || PkMode.Mode != mode)
            {
                if (pkModes.TryGetValue(mode, out AbsPKMode pkMode))
                {
                    PkMode = pkMode;
                }
                else
                {
                    // When MapDB cannot build the requested mode, the cached mode 0 is used, or a
                    // new WholeMode registered under its own Mode. The call still reports a
                    // change.
                    PkMode = MapDB.CreatePKMode(mode);
                    if (PkMode == null)
                    {
                        if (pkModes.TryGetValue(0, out pkMode))
                        {
                            PkMode = pkMode;
                        }
                        else
                        {
                            PkMode = new WholeMode();
                            pkModes.Add(PkMode.Mode, PkMode);
                        }
                    }
                    else
                    {
                        pkModes.Add(PkMode.Mode, PkMode);
                    }
                }
                return true;
            }
            return false;
        }

        public List<PortalDB> FindPathCrossMap(int mapid)
        {
            // Returns null when no portal chains are stored for the current map.
            if (portals == null || portals.Count == 0 || !portals.ContainsKey(MapId))
            {
                return null;
            }
            // pathLen tracks the earliest hop index reaching mapid. Example: chains A=[1→2, 2→5]
            // and B=[1→3, 3→4, 4→5] with target 5. A hits at index 1, and B's hit at index 2 is
            // not shorter, so A is returned.
            int pathIndex = -1, pathLen = int.MaxValue;
            List<List<PortalDB>> list = portals[MapId];
            for (int i = 0, len = list.Count; i < len; i++)
            {
                for (int j = 0, len2 = list[i].Count; j < len2; j++)
                {
                    if (list[i][j].toSceneID == mapid)
                    {
                        if (j < pathLen)
                        {
                            if (j == 0)
                            {
                                // A first hop that goes straight to mapid cannot be beaten, so its
                                // chain returns at once.
                                return list[i];
                            }
                            else
                            {
                                pathIndex = i;
                                pathLen = j;
                                // Hops after a match in a chain cannot be shorter, so the scan
                                // moves on to the next chain.
                                break;
                            }
                        }
                    }
                }

            }
            // The returned chain may continue past the hop that reaches mapid, so callers must
            // stop at that hop themselves.
            return pathIndex == -1 ? null : list[pathIndex];
        }

        /// <summary>
        /// 解析地图传送点
        /// </summary>
        private void AnalysePortals()
        {
            // Groups every portal by its source map, then grows one chain per portal of each
            // source map, taken in reverse order. Branches found during the search add further
            // chains to the same map's list.
            Dictionary<int, List<PortalDB>> portalsAll = new Dictionary<int, List<PortalDB>>();
            Dictionary<int, PortalDB> all = DB.GetAll<PortalDB>();
            if (all == null)
            {
                LogUtil.LogError("加载传送点出错");
                return;
            }
            foreach (var item in all)
            {
                if (!portalsAll.ContainsKey(item.Value.fromSceneID))
                {
                    portalsAll.Add(item.Value.fromSceneID, new List<PortalDB>());
                }
                portalsAll[item.Value.fromSceneID].Add(item.Value);
            }
            portals = new Dictionary<int, List<List<PortalDB>>>();
            foreach (var item in portalsAll)
            {
                List<List<PortalDB>> single = new List<List<PortalDB>>();
                portals.Add(item.Key, single);
                for (int i = item.Value.Count - 1; i >= 0; i--)
                {
                    List<PortalDB> storage = new List<PortalDB>();
                    single.Add(storage);
                    AnalyseSingle(portalsAll, item.Value[i], single, storage);
                }
            }
        }

        /// <summary>
        /// 解析地图传送点
        /// </summary>
        /// <param name="all">所有传送点</param>
        /// <param name="db">传送点</param>
        /// <param name="storage">存储解析出来的传送路径</param>
        /// <param name="path">当前传送路径</param>
        private void AnalyseSingle(Dictionary<int, List<PortalDB>> all,
            PortalDB db, List<List<PortalDB>> storage, List<PortalDB> path)
        {
            // The portal is appended first, then the search continues from its destination. The
            // search stops when that map has no outgoing portals. Example: p=1→2, with map 2
            // holding q=2→3 and r=2→4. Then [p] becomes [p,q], and a copy [p] becomes [p,r].
            path.Add(db);
            if (!all.ContainsKey(db.toSceneID))
            {
                return;
            }
            List<PortalDB> end = all[db.toSceneID];
            bool useOriginalPath = true;//使用原来的路径工具
            // The first branch's recursion extends path, so the cycle check and the other
            // branches' copies read the path as it stood on entry.
            List<PortalDB> prefix = new List<PortalDB>(path);
            for (int i = 0, len = end.Count; i < len; i++)
            {
                // Portals that would return to a map already departed from in this chain are
                // skipped, which keeps the depth-first search finite.
                if (CheckInPath(prefix, end[i]))
                {
                    continue;
                }
                if (useOriginalPath)
                {
                    useOriginalPath = false;
                    AnalyseSingle(all, end[i], storage, path);
                }
                else
                {
                    List<PortalDB> newPath = new List<PortalDB>(prefix);
                    storage.Add(newPath);
                    AnalyseSingle(all, end[i], storage, newPath);
                }
            }
        }

        /// <summary>
        /// 判断当前路径是否已经含有这个传送点
        /// </summary>
        private bool CheckInPath(List<PortalDB> path, PortalDB db)
        {
            for (int i = path.Count - 1; i >= 0; i--)
            {
                // A cycle means the portal's destination equals the source of some hop already
                // taken. For example, 2→1 after 1→2 matches, because that hop's fromSceneID is 1.
                if (path[i].fromSceneID == db.toSceneID)
                {
                    //形成一个环了
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 场景导致的玩法禁止
        /// </summary>
        private void SceneForbid()
        {
            // Runs on every completed load, so each map's MapDB restrictions overwrite the
            // previous map's.
            ForbidSpecialSpell();
            ForbidSpellType();
            ActorChangeCd();
            ForbidManualMove();
            ActorInCd();
        }

        /// <summary>
        /// 场景诸神锁定
        /// </summary>
        private void ForbidSpecialSpell()
        {
            Escrower.Ins.LockedGodProtect = MapDB.BaseForbidSpecialSpell;
            EventModule.Ins.TriggerEvent(EventId.MainView_RefreshGodProtectState, null, null, false);
        }

        /// <summary>
        /// 场景技能[位置]锁定
        /// </summary>
        private void ForbidSpellType()
        {
            SkillModule.Ins.LockedSkillIndex = MapDB.BaseForbidSpellType;

            //单刀赴会模式禁用大技能
            if(SkillModule.Ins.LockedSkillIndex > 0)
            {
                EventModule.Ins.TriggerEvent(EventId.MainView_RefreshSkillSlotState, default, SkillModule.Ins.LockedSkillIndex, false);
            }
        }

        /// <summary>
        /// 场景角色更改CD
        /// </summary>
        private void ActorChangeCd()
        {
            ActorData.Ins.ActorSwitchCDVariation = MapDB.BaseActorChangeCd;
        }

        /// <summary>
        /// 场景禁止手动移动
        /// </summary>
        private void ForbidManualMove()
        {
            Escrower.Ins.LockedMove = MapDB.BaseForbidManualMove;
            // LockedMove is always updated, but the enable toggle for the main control is withheld
            // while ShieldMove holds.
            if (Escrower.Ins.ShieldMove)
            {
                return;
            }
            EventModule.Ins.TriggerEvent(EventId.MainCtl_Enable, default, !MapDB.BaseForbidManualMove, false);
        }

        /// <summary>
        /// 场景角色切换CD
        /// </summary>
        private void ActorInCd()
        {
            // Maps that don't set BaseActorInCd leave the switch cooldown end time untouched.
            if (MapDB.BaseActorInCd)
            {
                ActorModule.Ins.SetActorSwitchCDEndTime(false);
            }
        }
    }
}
