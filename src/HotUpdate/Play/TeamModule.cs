/*
 * Runs the client side of the team dungeon, with the TeamData singleton as the state most methods
 * use. Initialize sets the system id and calls HDManager.AddNode and InitSystem. OnInitSystem
 * loads the team tables and subscribes to scene-change and daily-reset events, which Clean removes
 * again. FinishDBLoaded registers both responders and initializes TeamData and both requesters.
 * With auto-enter on and three or more members, CheckFullAndAutoEnter starts an eight-second timer
 * that ends in EnterScene sending the dungeon-enter request, and OnSceneChange swaps the dungeon
 * and team views and picks the scene to reopen after a fight.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class TeamModule : SystemSingleton<TeamModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = SystemId.TEAM;
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(12), HDManager.GetHDID(SystemId.TEAM));
            InitSystem();
        }

        public override void Clean()
        {
            // Removes the same two handlers that OnInitSystem watches; any event added there needs
            // a matching removal here.
            EventModule.Ins.RemoveEvent(Events.Scene_Change, OnSceneChange);
            EventModule.Ins.RemoveEvent(EventId.DailyReset_Hero,OnDailyReset);
            base.Clean();
        }


        /// <summary>
        /// 检查队伍已满员，进入副本
        /// </summary>
        public bool CheckFullAndAutoEnter()
        {
            // IsAutoEnter is turned on by TeamUpRequester.OnTeamUpDungeonEnter. While it is off,
            // this check does nothing and returns false.
            if (ManagedSingleton<TeamData>.Ins.IsAutoEnter)
            {
                // With three or more members, the countdown starts once every member passes
                // CanEnter for the chosen layer. With fewer members, any running countdown is
                // cancelled.
                if (ManagedSingleton<TeamData>.Ins.MemberCount >= 3)
                {
                    foreach (TeamMember member in ManagedSingleton<TeamData>.Ins.MemberList)
                    {
                        // Any member for whom CanEnter returns false for the chosen layer cancels
                        // the auto-start for this check.
                        if (!member.CanEnter(ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(ManagedSingleton<TeamData>.Ins.SceneCfgID)))
                            return false;
                    }
                    StarEnterCountDown();
                    return true;
                }
                else
                {
                    StopEnterCountDown();
                }
            }
            return false;
        }
        /// <summary>
        /// 开始超时自动进入倒数
        /// </summary>
        public void StarEnterCountDown()
        {
            // EnterTime is a deadline stamped from server time plus 8000, paired with the 8f timer
            // below. For a server time of 500000 it becomes 508000, and the two constants must
            // change together.
            ManagedSingleton<TeamData>.Ins.EnterTime = Singleton<ServerTime>.Ins.Time + 8000;
            Timer.Once(8f, EnterScene);
        }
        /// <summary>
        /// 结束超时自动进入倒数
        /// </summary>
        public void StopEnterCountDown()
        {
            // Zero marks that no countdown is pending, and Timer.Clear drops the scheduled
            // EnterScene callback.
            ManagedSingleton<TeamData>.Ins.EnterTime = 0;
            Timer.Clear(EnterScene);
        }
        /// <summary>
        /// 进入场景
        /// </summary>
        public void EnterScene()
        {
             BaseRequester<TeamUpRequester>.Ins.OnTeamUpDungeonEnter(ManagedSingleton<TeamData>.Ins.SceneCfgID);
        }
        protected override void OnInitSystem()
        {
            base.OnInitSystem();

            LoadDB();
            EventModule.Ins.WatchEvent(Events.Scene_Change, OnSceneChange);
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, OnDailyReset);      //每日零点刷新
        }


        protected override void LoadDB()
        {
            LoadGroupDB<MapBaseDB, TeamMountainDB>("Db/teamMountain.bytes");
            LoadDB<TeamUpDropDB>("Db/teamUpDrop.bytes", true);
        }
        protected override void FinishDBLoaded()
        {
            Singleton<SocketModule>.Ins.AddResponser<TeamResponser>();
            Singleton<SocketModule>.Ins.AddResponser<TeamUpResponser>();

            ManagedSingleton<TeamData>.Ins.Initialize();
            BaseRequester<TeamRequester>.Ins.Initialize();
            BaseRequester<TeamUpRequester>.Ins.Initialize();
        }
        private void OnDailyReset()
        {
            // MemberList is an array that can hold null slots, so empty seats are skipped while
            // each member's pass record is cleared.
            for (int i = 0; i < ManagedSingleton<TeamData>.Ins.MemberList.Length; i++)
            {
                TeamMember teamMember = ManagedSingleton<TeamData>.Ins.MemberList[i];
                if(teamMember != null)
                {
                    teamMember.passLayer.Clear();
                }
            }
            // Assist points and the local pass record are reset before TeamUpDailyReset is raised,
            // so listeners see the cleared values.
            ManagedSingleton<TeamData>.Ins.AssistCount = 0;
            ManagedSingleton<TeamData>.Ins.PassLayer.Clear();
            EventModule.Ins.TriggerEvent(EventId.TeamUpDailyReset);
        }
        private void OnSceneChange(object data)
        {
            Scene_ChangeType scene = (Scene_ChangeType)data;
            switch (scene)
            {
                case Scene_ChangeType.InitedBefore_Out_Of_MainCity:
                    // IsEnter makes this branch run once per change; the main-city branch below
                    // sets it back to true.
                    if (ManagedSingleton<TeamData>.Ins.IsEnter)
                    {
                        ManagedSingleton<TeamData>.Ins.IsEnter = false;
                        Singleton<ViewManager>.Ins.Close<MainTeamUpDungeonView>();
                        if (ManagedSingleton<TeamData>.Ins.HasTeam)
                        {
                            Singleton<ViewManager>.Ins.Open<MainTeam>(UIRootType.MainUI);
                            // Without a recorded victory, the current SceneCfgID is reopened once
                            // Scene_Inited fires.
                            if (!ManagedSingleton<TeamData>.Ins.IsVictory)
                            {
                                EventModule.Ins.WatchEvent(CoreEventCode.Scene_Inited, () =>
                                {
                                    SystemId.Open(SystemId.TEAM, ManagedSingleton<TeamData>.Ins.SceneCfgID);
                                }, 1);
                            }
                            else
                            {
                                var sceneCfg = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(ManagedSingleton<TeamData>.Ins.SceneCfgID);
                                // A win on the last layer of the stage reopens that same layer.
                                // The break leaves the switch so the next-layer handler below is
                                // not also registered.
                                if (sceneCfg.layer >= ManagedSingleton<TeamData>.Ins.GetMaxLayer(sceneCfg.stage))
                                {
                                    EventModule.Ins.WatchEvent(CoreEventCode.Scene_Inited, () =>
                                    {
                                        SystemId.Open(SystemId.TEAM, sceneCfg.id);
                                    }, 1);
                                    break;
                                }
                                EventModule.Ins.WatchEvent(CoreEventCode.Scene_Inited, () =>
                                {
                                    // The next layer is worked out when Scene_Inited fires, so it
                                    // sees PassLayer as the settle reply left it. A stage passed
                                    // up to layer 4 of 10 gives 5, an unrecorded stage gives 1,
                                    // and a value of 11 is clamped to the maximum of 10.
                                    int newLayer = ManagedSingleton<TeamData>.Ins.PassLayer.ContainsKey(sceneCfg.stage) ? ManagedSingleton<TeamData>.Ins.PassLayer[sceneCfg.stage] + 1: 1;
                                    newLayer = UnityEngine.Mathf.Min(newLayer, ManagedSingleton<TeamData>.Ins.GetMaxLayer(sceneCfg.stage));
                                    SystemId.Open(SystemId.TEAM, ManagedSingleton<TeamData>.Ins.GetStage(sceneCfg.stage, newLayer).id);
                                }, 1);
                            }
                        }
                    }
                    break;
                case Scene_ChangeType.InitedAfter_Into_MainCity:
                    // Entering the main city sets IsEnter, which arms the leaving branch above,
                    // and closes the team view and the defeat window.
                    if (!ManagedSingleton<TeamData>.Ins.IsEnter)
                    {
                        ManagedSingleton<TeamData>.Ins.IsEnter = true;
                        Singleton<ViewManager>.Ins.Close<MainTeam>();
                        Singleton<WindowManager>.Ins.Close<DungeonDefeatWindow>(true);
                    }
                    break;
            }
        }
    }
}
