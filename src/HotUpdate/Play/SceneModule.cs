/*
 * Drives map switching for the play scene. Initialize gives SceneController two callbacks,
 * OpenPreparation and DoOpenMap. InitSceneInfo, run once, subscribes to the scene lifecycle events
 * and passes the map table to MapTools and SceneController. OpenMap chooses how a switch is
 * presented (loading view, montage, full-screen mask or a silent swap), resets gameplay state when
 * needed and asks SceneController to open the map. OpenPreparation moves MapDB into PrevMapDB and
 * records the new map. OnInited handles Scene_Inited: it marks MapInited, finishes the chosen
 * presentation and raises Scene_Finished.
 */
using AOT;
using UnityEngine;
using HotUpdate.Event;
using System.Collections.Generic;
using HotUpdate.Asset;

namespace HotUpdate.Play
{
    public class SceneModule : Singleton<SceneModule>
    {
        /// <summary>
        /// Set in OpenPreparation when the opened row differs by reference from the current one;
        /// OnInitedData reads it to decide whether to switch the main view.
        /// </summary>
        private bool isChangeMap = false;
        private bool isInitedSceneInfo = false;
        /// <summary>
        /// Chosen in OpenMap and read again in OnInited, so its value must hold until the map
        /// finishes loading.
        /// </summary>
        private bool showLoadingView = false;
        private bool showFullScreenView = false;

        public NewMap Map { get; private set; }
        public MapBaseDB PrevMapDB { get; private set; }
        public MapBaseDB MapDB { get; private set; }
        /// <summary>
        /// 0 until a map has been opened, and again after Clear.
        /// </summary>
        public int MapId { get { return MapDB == null ? 0 : MapDB.BaseID; } }
        public int MapType { get; private set; }
        public bool MapInited { get; private set; }
        public bool IsInstanceZones { get; private set; }
        public bool IsMultipleInstanceZones { get; private set; }
        public bool IsSingleInstanceZones { get; private set; }
        /// <summary>
        /// True when the map just left was a single or multiple instance zone.
        /// </summary>
        public bool IsQuitInstanceZones { get { return PrevMapDB != null && (PrevMapDB.IsMultipleInstanceZones || PrevMapDB.IsSingleInstanceZones); } }
        public bool IsMapMontage { get; set; }
        public bool IsEnterSceneWait { get { return Singleton<SceneController>.Ins.IsEnterSceneWait; } }

        public void Initialize(Camera camera)
        {
            // Once SceneController has supplied the map, further calls do nothing.
            if (Map != null)
            {
                return;
            }

            Singleton<SceneController>.Ins.Initialize(camera, OpenPreparation, DoOpenMap);
            Map = Singleton<SceneController>.Ins.Map;
        }

        public void InitSceneInfo()
        {
            // Runs only once: Clear neither resets this flag nor removes the watchers, so later
            // calls return here.
            if (isInitedSceneInfo)
                return;
            isInitedSceneInfo = true;

            CameraManager.Ins.ChangeMode(CameraMode.Mode25D);
            EventModule.Ins.WatchEvent(CoreEventCode.Scene_InitedData, OnInitedData);
            EventModule.Ins.WatchEvent(CoreEventCode.Scene_InitedObjects, OnInitedObjects);
            EventModule.Ins.WatchEvent(CoreEventCode.Scene_Inited, OnInited);
            EventModule.Ins.WatchEvent(CoreEventCode.Scene_FirstEnter, OnSceneFirstEnter);
            EventModule.Ins.WatchEvent(Events.Scene_TriggerUnit, OnTriggerUnit);

            var mapDict = DB.GetAll<MapBaseDB>();
            var mapResourceDict = new Dictionary<int, string>();
            foreach (var kvp in mapDict)
            {
                // Dictionary.Add throws if two map rows share a BaseID.
                mapResourceDict.Add(kvp.Value.BaseID, kvp.Value.BaseMap);
            }

            MapTools.Initialize(mapResourceDict);
            Singleton<SceneController>.Ins.OnInitialize(mapDict);
        }

        public void Clear()
        {
            if (!isInitedSceneInfo)
            {
                return;
            }

            // MapType is kept, so the next OpenMap still compares against the last map type.
            PrevMapDB = null;
            MapDB = null;
            MapInited = false;

            // 清空加载列表
            GameIniter.Ins.Clear();
            MapCarousel.Ins.Clear();
            MapMontage.Ins.Clear();
            LeaderUtils.StopSceneTransitionMove();
        }

        public void OpenMap(int mapid, int focuseCoordX, int focuseCoordY)
        {
            // 清理之前的镜头推进
            Timer.Clear(SceneTransition);

            // The Timer.Clear above cancels a SceneTransition still queued by OnInited for a
            // montage, so it cannot fire over the new map.
            var db = DB.Get<MapBaseDB>(mapid);
            if (db == null)
            {
                LogUtil.LogError($"未找到对应的地图数据，ID：{mapid}");
                return;
            }

            // Stays false until OnInited handles Scene_Inited for the new map.
            MapInited = false;

            // 加载地图
            if (MapType == db.type)
            {
                // Same type and the same base map: the map is not reloaded, and no loading view,
                // montage or mask is shown.
                if (MapDB != null && MapDB.BaseMap == db.BaseMap)
                {
                    // 同样的地图，不重新加载
                    showLoadingView = false;
                    IsMapMontage = false;
                    showFullScreenView = false;
                }
                else
                {
                    // The dungeon layer flags are consumed here: going back a layer shows the
                    // loading view, while going forward uses the target row's montage setting
                    // without a loading view.
                    if (ManagedSingleton<DungeonModule>.Ins.IsBackLayer)
                    {
                        ManagedSingleton<DungeonModule>.Ins.IsBackLayer = false;
                        showLoadingView = true;
                        IsMapMontage = false;
                    }
                    else if (ManagedSingleton<DungeonModule>.Ins.IsNextLayer)
                    {
                        ManagedSingleton<DungeonModule>.Ins.IsNextLayer = false;
                        showLoadingView = false;
                        IsMapMontage = db.IsMapMontage;
                        showFullScreenView = false;
                    }
                    else
                    {
                        showLoadingView = true;
                        IsMapMontage = false;
                    }
                }
            }
            else if (MapType != 0)
            {
                // Switching to a different map type from an already opened map uses the
                // full-screen mask instead of the loading view.
                showLoadingView = false;
                IsMapMontage = false;
                showFullScreenView = true;
            }
            else
            {
                // MapType is 0 before the first OpenPreparation, so the first map opened always
                // shows the loading view.
                showLoadingView = true;
                IsMapMontage = false;
            }
            // The branches are tested in this order, so the loading view takes precedence over the
            // montage and the mask.
            if (showLoadingView)
            {
                OpenMapBeforeReset();
                Singleton<SceneController>.Ins.OpenMap(db, focuseCoordX, focuseCoordY, showLoadingView, IsMapMontage);
            }
            else if (IsMapMontage)
            {
                // 蒙太奇起始地图无需重置地图相关数据
                Singleton<SceneController>.Ins.OpenMap(db, focuseCoordX, focuseCoordY, showLoadingView, IsMapMontage);
            }
            else if (showFullScreenView)
            {
                // With the mask, the reset and the open both wait until the mask has opened.
                FullScreenMaskView.Ins.OnFullScreenMaskOpen(() =>
                {
                    OpenMapBeforeReset();
                    Singleton<SceneController>.Ins.OpenMap(db, focuseCoordX, focuseCoordY, showLoadingView, IsMapMontage);
                });
            }
            else
            {
                // Silent swap: windows, leader and tasks are not reset.
                Singleton<SceneController>.Ins.OpenMap(db, focuseCoordX, focuseCoordY, showLoadingView, IsMapMontage);
            }
        }

        public void SetMapCarousel(bool isSet = false)
        {
            if (isSet)
            {
                MapCarousel.Ins.SetMap(Map);
            }
            else
            {
                // Passing null detaches the carousel from the map.
                MapCarousel.Ins.SetMap(null);
            }
        }

        /// <summary>
        /// 出生地蒙太奇动态地图传送接口
        /// </summary>
        /// <param name="isSet"></param>
        public void SetMapMontage(bool isSet = false)
        {
            if (isSet)
            {
                MapMontage.Ins.SetMap(Map);
            }
            else
            {
                // Turning the montage off also releases the previous map's assets held by Map.
                IsMapMontage = false;
                // 重置动态地图组件
                MapMontage.Ins.SetMap(null);

                Map.ReleasePreMapAsset();
            }
        }

        /// <summary>
        /// 设置场景地图等待加载状态（等待过后会刷新NPC及建筑等静态资源）
        /// </summary>
        /// <param name="state">是否进入等待状态</param>
        public void EnterSceneWait(bool state, bool sceneClear = true)
        {
            Singleton<SceneController>.Ins.EnterSceneWait(state, sceneClear);
        }

        /// <summary>
        /// 加载前准备工作（切地图过后的人物位置矫正，可点击性开关）
        /// </summary>
        private void OpenPreparation(MapBaseDB opening)
        {
            // Compares DB rows by reference; reopening the same row does not count as a change and
            // raises no Scene_Change.
            isChangeMap = MapDB != opening;
            PrevMapDB = MapDB;
            MapDB = opening;
            MapType = opening.type;
            IsInstanceZones = Singleton<SceneController>.Ins.IsInstanceZones;
            IsMultipleInstanceZones = Singleton<SceneController>.Ins.IsMultipleInstanceZones;
            IsSingleInstanceZones = Singleton<SceneController>.Ins.IsSingleInstanceZones;
            if (isChangeMap)
            {
                EventModule.Ins.TriggerEvent(Events.Scene_Change, null, MapType, false);
            }
        }

        private bool DoOpenMap(MapBaseDB openDB, int x, int y)
        {
            //根据当前状态，是否需要把地图加载过程放在后台，直接走后面的流程
            return false;
        }

        private void OpenMapBeforeReset()
        {
            // 清理队列
            QueueWindowModule.Ins.Clear();
            // Clears pending windows and closes open ones, then stops leader movement and drops
            // dungeon tasks, reach-point tasks and dungeon info, so none of them carry over into
            // the new map.
            WindowManager.Ins.CloseAll(false);

            // 场景等待关闭(传送的时候)
            EnterSceneWait(false);

            // Leader相关
            LeaderUtils.StopSceneTransitionMove();
            LeaderUtils.Idle();
            Escrower.Ins.Stop();

            // 任务清理
            ManagedSingleton<TaskData>.Ins.RemoveDungeonTask();
            ManagedSingleton<TaskData>.Ins.RemoveReachPointTask();
            ManagedSingleton<TaskModule>.Ins.ClearDoTask();

            ManagedSingleton<DungeonData>.Ins.ClearDungeonInfo();
        }
        /// <summary>
        /// 角色数据初始化结束（用于数据初始化后的UI更新与通知）
        /// </summary>
        /// <param name="data"></param>
        public void OnInitedData(object data)
        {
            // 切换数据
            if (isChangeMap)
            {
                // Only on a real map change; reopening the same map keeps the current main view.
                RoleUtils.SwitchMainView();
            }
        }
        /// <summary>
        /// 角色对象初始化结束（用于角色绑定UI或做其它角色相关逻辑）
        /// </summary>
        /// <param name="data"></param>
        private void OnInitedObjects(object data)
        {
        }
        /// <summary>
        /// 场景加载完毕的处理流程
        /// </summary>
        /// <param name="data"></param>
        private void OnInited(object data)
        {
            MapInited = true;

            BackgroundMask.Ins.SetMap(Map);

            if (IsMapMontage)
            {
                // Montage maps defer the player transition by two seconds; OpenMap cancels it if
                // another map is opened first.
                Timer.Once(2f, SceneTransition);
            }
            else
            {
                // 如果有开启战斗，表明是从其他页面进入过来的，关闭战斗
                EventModule.Ins.TriggerEvent(EventId.MainView_FightEnable, null, true, true);

                if(showLoadingView)
                {
                    // Deep resource cleanup and the offline reward run only for switches that
                    // showed the loading view, and the reward is skipped on the first map entry.
                    AssetModule.Ins.ClearUnUsed(0f, true); // 地图切换进行深度资源清理
                    if (!Singleton<SceneController>.Ins.IsFirstEnterMap)
                    {
                        ManagedSingleton<OfflineRewardModule>.Ins.OpenOfflineReward();
                    }
                }
            }
            // Reached on every path, so a mask opened by OpenMap is always closed here.
            FullScreenMaskView.Ins.OnFullScreenMaskClose();
            EventModule.Ins.TriggerEvent(CoreEventCode.Scene_Finished, null, null, true);
        }

        private void SceneTransition()
        {
            SetMapMontage(true);

            UnitManager.Ins.CleanUnits(true);

            // 均衡运输专用
            // 角色移动到新原点的上方
            Vector3 point = GlobalModule.SelfData.Unit.Body.Position3D;
            // Shifts the body 320 units along world z before the camera is focused on it.
            point.z -= 320f;
            GlobalModule.SelfData.Unit.Body.SetPostion(point);

            CameraManager.Ins.InitFocus(GlobalModule.SelfData.Unit.Body.Position3D);
            CameraManager.Ins.Start();

            // 开始角色移动到新原点（同步移动镜头）
            LeaderUtils.StartSceneTransition(
                MapTools.CoordToPosition3D(
                    new Point(GlobalModule.SelfData.x, GlobalModule.SelfData.y)),
                delegate ()
                {
                    // Runs when the leader reaches the player's coordinate: ends the montage,
                    // cleans resources, leaves scene wait without clearing the scene, re-enables
                    // fighting and fires SceneEnd tasks.
                    SetMapMontage(false);

                    AssetModule.Ins.ClearUnUsed(0f, true); // 地图切换进行深度资源清理

                    EnterSceneWait(false, false);

                    EventModule.Ins.TriggerEvent(EventId.MainView_FightEnable, null, true, true);

                    ManagedSingleton<TaskModule>.Ins.DoTask(TaskType.SceneEnd);
                }
            );
        }

        /// <summary>
        /// 允许领取离线奖励
        /// </summary>
        /// <param name="data"></param>
        private void OnSceneFirstEnter(object data)
        {
            Singleton<BackstageManager>.Ins.Mark(9);
            // The last argument joins the main dungeon's max layer and max wave, for example
            // "12-3".
            BackstageModule.Ins.InfoReport(GlobalModule.SelfData.HeroId.Id + "", GlobalModule.SelfData.Name,
                           GlobalModule.SelfData.level, GlobalModule.SelfData.headId, $"{ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer}-{ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave}");
            // The extra report is sent only when isFanli equals 1.
            if(GlobalModule.SelfData.isFanli == 1)
            {
                BackstageModule.Ins.Fanli(GlobalModule.SelfData.HeroId.Id + "", GlobalModule.SelfData.Name,
                    GlobalModule.SelfData.level);
            }
            ManagedSingleton<LowOnHookModule>.Ins.IsOpenLowOnHook();
            Asset.Bundle.DynamicMaxMainLoader(10);
            DBLoadCenter.DynamicMaxLoader(10);
            SDKHandler.Report(SDKAccessPoint.ArriveInGame_BisDK);
        }
        private void OnTriggerUnit(object data)
        {
            // Payloads that are not StaticUnitData are ignored.
            if (!(data is StaticUnitData staticUnitData))
                return;

            if (staticUnitData.Type == (int)UnitType.RedDot)
            {
                LeaderUtils.Idle();
                // Guid is cast to int for the touch request.
                BaseRequester<DungeonRequester>.Ins.TriggerTouch((int)staticUnitData.Guid);
            }
        }
    }
}
