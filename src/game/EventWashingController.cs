/*
 * Runs the washing event's sequence of mini-games. On Start it loads the tool prefab, subscribes
 * to game-load, game-over and reward-close events, repairs the saved data and picks a step.
 * Picking a step publishes an EventWashingGameData, which the LoadGame subscription turns into an
 * instantiated game prefab whose matching game and tool are activated. GameOver grants the step's
 * drop and marks the data finished; when the reward panel closes, the next step is loaded or the
 * all-over event is published. m_DataManager is shared by every step, and the tool and game
 * instances are released on disable.
 */
namespace game
{
    using System.Collections.Generic;
    using UnityEngine;
    using Cinemachine;
    using UnityEngine.AddressableAssets;
    using asap.core;
    using UnityEngine.Events;
    using UniRx;

    public class EventWashingController : MonoBehaviour
    {
        /// <summary>
        /// 虚拟摄像机
        /// </summary>
        [Tooltip("虚拟摄像机")]
        [SerializeField]
        CinemachineVirtualCamera m_VirtualCamera;
        
        /// <summary>
        /// 虚拟摄像机移动控制器
        /// </summary>
        [Tooltip("虚拟摄像机移动管理器")]
        public CameraFollowPathMoveController m_VirtualCameraMoveController;

        /// <summary>
        /// 工具初始位置
        /// </summary>
        [Tooltip("工具初始位置")]
        [SerializeField]
        private List<Transform> m_ToolsInitTransfomList = new List<Transform>();

        /// <summary>
        /// 工具
        /// </summary>
        List<OperatingToolsBase> m_Tools;
        
        /// <summary>
        /// 小游戏集合
        /// </summary>
        private WashingGameCollection m_GameCollection;
        
        /// <summary>
        /// 游戏
        /// </summary>
        WashingGameBase m_Game;

        /// <summary>
        /// 游戏节点
        /// </summary>
        GameObject m_GameNode;
        
        /// <summary>
        /// 工具节点
        /// </summary>
        GameObject m_ToolNode;
        
        /// <summary>
        /// 数据管理器
        /// </summary>
        private EventWashingDataManager m_DataManager;
        
        /// <summary>
        /// 加载游戏。
        /// </summary>
        public async void LoadGame(EventWashingGameData gameData)
        {
            // Each await finishes before the next starts: resource load, then the transition
            // panel, then instantiation under this transform.
            await GContext.container.Resolve<ILoadResourceService>().Load(gameData.resName);
            await GameCore.UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            GameObject go = await Addressables.InstantiateAsync(gameData.resName, this.transform).Task;
            // If instantiation yields nothing, the previous game node stays and the transition is
            // still ended below.
            if (go != null)
            {                
                //清除老小游戏节点
                if (m_GameNode != null)
                {
                    // The old game node is released only once the new one exists.
                    Addressables.ReleaseInstance(m_GameNode);
                    m_GameNode = null;
                }
                
                //加载新游戏节点
                m_GameNode = go;
                m_GameCollection = m_GameNode.GetComponent<WashingGameCollection>();
                // Every game in the collection is initialized with the resource name, but only one
                // whose type and ID both match stays active; if several match, the last one is
                // kept.
                int count = m_GameCollection.GameList.Count;
                for (int i = 0; i < count; i++)
                {
                    WashingGameBase game = m_GameCollection.GameList[i];
                    if (game != null)
                    {
                        game.InitGame(gameData.resName);
                        if (game.GameType == gameData.gameType && game.GameID == gameData.gameID)
                        {
                            m_Game = game;
                        }
                        else
                        {
                            game.gameObject.SetActive(false);
                        }
                    }
                }

                // Setup order: camera, move controller and tool first, then the data, then
                // entering, then showing the object.
                if (m_Game != null)
                {
                    m_Game.ResetAndInitData(m_VirtualCamera, m_VirtualCameraMoveController, GetTool(gameData.toolType, gameData.toolID));
                    m_Game.Fresh(m_DataManager);
                    m_Game.EnterGame();
                    m_Game.gameObject.SetActive(true);
                }
            }

            // Published on both paths, so the transition ends whether or not a game was made.
            GContext.Publish(new EndTransition());
        }

        /// <summary>
        /// 获取特定工具
        /// </summary>
        /// <param name="toolType">工具类型</param>
        /// <param name="toolID">工具ID</param>
        /// <returns></returns>
        public OperatingToolsBase GetTool(cfg.EventWashingTool toolType, int toolID)
        {
            // Tools that match both type and ID are shown and all others hidden; the last match is
            // returned, or null when none match. m_Tools must already have been filled by Start.
            OperatingToolsBase curTool = null;
            foreach (var item in m_Tools)
            {
                if (item == null)
                {
                    continue;
                }
                
                if (item.ToolType == toolType && item.ToolID == toolID)
                {
                    item.gameObject.SetActive(true);
                    curTool = item;
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }

            if (curTool != null)
            {
                return curTool;
            }

            return null;
        }

        /// <summary>
        /// 游戏结束
        /// </summary>
        /// <param name="data">数据</param>
        public void GameOver(EventWashingGameOverData data)
        {
            // The drop is granted for the step the data manager currently reports, before the data
            // is marked over.
            cfg.EventWashingStep eventWashingStep = m_DataManager.GetCurrentEventStep();
            
            List<GameCore.ItemData> itemData = GContext.container.Resolve<GameCore.PlayerItemData>().AddItemByDrop(eventWashingStep.DropID, true, RewardType.NormalOne, false);
            // Logged before ConsumedToken is zeroed below, so the log records the tokens spent on
            // this step.
            AddDropStatisticalData(eventWashingStep.DropID, itemData);
            GContext.Publish(new ShowData());
            
            // These values mark the step finished; ClearGameData sets the matching start values.
            m_DataManager.WashingData.Percent = 1;
            m_DataManager.WashingData.Energy = 0;
            m_DataManager.WashingData.OmitPercent = 0;
            m_DataManager.WashingData.IsOver = true;
            m_DataManager.WashingData.ConsumedToken = 0;
        }

        /// <summary>
        /// 奖励界面关闭
        /// </summary>
        /// <param name="rewardPanelClose"></param>
        private void OnRewardPanelClose(RewardPanelClose rewardPanelClose)
        {
            // GetNextEventStep(true) decides the flow: null means every step is done; otherwise
            // the finished game is unloaded and the next one is picked through the same path Start
            // uses.
            if (m_DataManager.GetNextEventStep(true) == null)
            {
                m_DataManager.WashingData.IsAllGameOver = true;
                FishingYachtAct.Publish<EventWashingAllGameOverData>(new EventWashingAllGameOverData());
            }
            else
            {
                //卸载老游戏
                UnloadGame();

                //开启新游戏
                SwitchPlayerToGame();
            }
        }

        /// <summary>
        /// 卸载游戏
        /// </summary>
        public void UnloadGame()
        {
            // Calls the game's own GameOver before hiding it and dropping the reference; nothing
            // happens when no game is loaded.
            if (m_Game != null)
            {
                m_Game.GameOver();
                m_Game.gameObject.SetActive(false);
                m_Game = null;
            }
        }

        /// <summary>
        /// 设置默认工具的位置
        /// </summary>
        private void InitTools()
        {
            // Tools and init transforms pair by index, so m_ToolsInitTransfomList needs at least
            // as many entries as m_Tools. Each tool starts hidden until GetTool shows it.
            int count = m_Tools.Count;
            for (int i = 0; i < count; i++)
            {
                var item = m_Tools[i];
                if (item != null)
                {
                    item.InitTransfom = m_ToolsInitTransfomList[i];
                    item.InitTool();
                    item.gameObject.SetActive(false);
                }
            }        
        }
        
        /// <summary>
        /// 切换玩家到游戏中
        /// </summary>
        private void SwitchPlayerToGame()
        {
            // A null WashingData means there is no saved progress, so a fresh step is picked;
            // otherwise the current step continues.
            EventWashingData eventWashingData = m_DataManager.WashingData;
            
            if (eventWashingData == null)
            {
                EnterFreshGame();
                return;
            }

            ContinueGame();
        }
        
        /// <summary>
        /// 进入新的小游戏
        /// </summary>
        private void EnterFreshGame()
        {
            // WashingData is read again after GetFreshEventStep, and nothing is published if it is
            // still null or no step was found.
            cfg.EventWashingStep eventStep = m_DataManager.GetFreshEventStep(true);
           
            if (eventStep == null)
            {
                return;
            }

            EventWashingData eventData = m_DataManager.WashingData;
            //当前活动数据为空
            if (eventData == null)
            {
                return;
            }

            // The resource name joins the washing, stage and step IDs, so 2, 1 and 3 give
            // GC_2_1_3. Publishing it reaches LoadGame through the subscription made in Start.
            EventWashingGameData gameLoadData = new EventWashingGameData(string.Format("GC_{0:D}_{1:D}_{2:D}", eventData.WashingID, eventData.StageID, eventData.StepID), eventStep.GameType, eventStep.GameID, eventStep.ToolType, eventStep.ToolID);
            FishingYachtAct.Publish<EventWashingGameData>(gameLoadData);
        }

        /// <summary>
        /// 进入游戏状态
        /// </summary>
        private void ContinueGame()
        {
            // Falls back to a fresh step when no current step exists, so there is still a step to
            // load.
            cfg.EventWashingStep eventStep = m_DataManager.GetCurrentEventStep();
            if (eventStep == null)
            {
                eventStep = m_DataManager.GetFreshEventStep(true);
                if (eventStep == null)
                {
                    return;
                }
            }
            
            EventWashingData eventData = m_DataManager.WashingData;
            //当前活动数据为空
            if (eventData == null)
            {
                return;
            }

            EventWashingGameData gameLoadData = new EventWashingGameData(string.Format("GC_{0:D}_{1:D}_{2:D}", eventData.WashingID, eventData.StageID, eventData.StepID), eventStep.GameType, eventStep.GameID, eventStep.ToolType, eventStep.ToolID);
            FishingYachtAct.Publish<EventWashingGameData>(gameLoadData);
        }
        
        /// <summary>
        /// 初始化游戏数据
        /// </summary>
        private void ClearGameData()
        {
            // Resets the step's progress to start values and empties its items; does nothing
            // without a manager or data.
            if (m_DataManager == null || m_DataManager.WashingData == null)
            {
                return;
            }
            
            m_DataManager.WashingData.StepItems.Clear();
            m_DataManager.WashingData.Energy = 0f;
            m_DataManager.WashingData.Percent = 0f;
            m_DataManager.WashingData.OmitPercent = 0f;
            m_DataManager.WashingData.IsOver = false;
            m_DataManager.WashingData.ConsumedToken = 0;
        }
        
        /// <summary>
        /// 添加结算统计
        /// </summary>
        /// <param name="dropID"></param>
        /// <param name="itemDataList"></param>
        private void AddDropStatisticalData(int dropID, List<GameCore.ItemData> itemDataList)
        {
            // The using block disposes the log event once its fields are added.
            using (GEvent logEvent = GEvent.GameEvent("event_washing_reward", false))
            {
                logEvent.AddContent("step_id", m_DataManager.WashingData.StepID)
                        .AddContent("independent_id", m_DataManager.WashingData.ConsumedToken)
                        .AddContent("reward_id", dropID);
            
                if (itemDataList != null)
                {
                    for (int i = 0; i < itemDataList.Count; i++)
                    {
                        // Only items with id 1001 add the reward_hook field with their count;
                        // several such items add it several times.
                        if (itemDataList[i].id == 1001)
                        {
                            logEvent.AddContent("reward_hook", itemDataList[i].count);
                        }
                    }
                }
            }

        }
        
        async void Start()
        {
            // Order in Start matters: LoadGame calls GetTool, so tools must be in m_Tools before
            // any step loads, and the subscriptions must exist before SwitchPlayerToGame publishes
            // the load event.
            m_DataManager = GContext.container.Resolve<EventWashingDataManager>();
            
            //工具加载
            GameObject toolGo = await Addressables.InstantiateAsync("EventWashingTools", this.transform).Task;
            m_ToolNode = toolGo;
            if (m_ToolNode != null)
            {
                ToolCollection collection = m_ToolNode.GetComponent<ToolCollection>();
                // m_Tools is taken from the ToolCollection on the instantiated prefab.
                m_Tools = collection.Tools;
            }
            InitTools();

            //接受事件
            FishingYachtAct.Subscribe<EventWashingGameData>(LoadGame);
            FishingYachtAct.Subscribe<EventWashingGameOverData>(GameOver);
            // The reward-close subscription is added to FishingYachtAct.Disposables, so its
            // lifetime follows that collection.
            GContext.OnEvent<RewardPanelClose>().Subscribe(OnRewardPanelClose).AddTo(FishingYachtAct.Disposables);

            if (m_VirtualCameraMoveController != null)
            {
                // The camera path controller starts disabled.
                m_VirtualCameraMoveController.enabled = false;
            }
            
            // Saved data is repaired before deciding between a fresh step and a continued one.
            m_DataManager.FixWashingData();
            SwitchPlayerToGame();
        }

        void OnDisable()
        {
            // Releases both instances created through Addressables, in Start and in LoadGame.
            if (m_ToolNode != null)
            {
                Addressables.ReleaseInstance(m_ToolNode);
                m_ToolNode = null;
            }
            
            //清除老小游戏节点
            if (m_GameNode != null)
            {
                Addressables.ReleaseInstance(m_GameNode);
                m_GameNode = null;
            }
        }
    }
}
