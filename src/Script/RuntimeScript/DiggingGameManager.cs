/*
 * Runs a beach-digging mini-game on top of a board object (GameBroadLogic) and a data model
 * (DiggingGameModel). InitServerData must run first because it creates the model. InitGame then
 * loads server data, tables, the reward-panel subscription, audio and scene references, and
 * finally the Addressable background, boxes, shovel and effect prefabs. The host calls Update
 * every frame. Update ticks the board and moves _gameState from stage build, through play and
 * reward, to a cloud transition and the next build. _awardPanelIsOpen and ClampIsPass are shared
 * between Update, OnCloseAwardPanel and BeginGame, and Destroy releases what InitGame loaded.
 */
using Cinemachine;
using cfg;
using game;
using GameCore;
using UnityEngine.Timeline;
using UnityEngine.Playables;
using Cysharp.Threading.Tasks;
using Script.RuntimeScript.model.Data;
using DG.Tweening.Plugins.Core.PathCore;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening;
using Script.RuntimeScript.ExplosionEffect;
using Random = UnityEngine.Random;
using asap.core;
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UniRx;

namespace Script.RuntimeScript
{
    public class DiggingGameManager
    {
        private const bool LogOpen = false;
        #region 引用成员变量
        /// <summary>
        /// Host behaviour set in InitGame; its transform becomes the parent of the loaded shovel
        /// object.
        /// </summary>
        private MonoBehaviour _monoBehaviour;
        private DiggingGameModel _dataModel;
        /// <summary>
        /// Animation on the loaded shovel; it stays null when every stage was already cleared at
        /// load time, so ShowDigEffect checks it before use.
        /// </summary>
        private Animation _digAni;
        private CinemachineVirtualCamera _cameraVir;
        /// <summary>
        /// Loaded effect prefab assets, not scene instances; ShowFX instantiates copies. They stay
        /// null when all stages are cleared, so ShowFX and Destroy test them first.
        /// </summary>
        private GameObject fx_DgSanddig;
        private GameObject fx_DgSanddighard;
        private GameObject fx_DgSanddisappear;
        #endregion

        #region 变量属性
        private SandDigGameState _gameState;
        private GameBroadLogic _broadLogic;
        private GameObject _broadContainer;
        private GameObject _gridContianer;
        private GameObject _gridPropContianer;
        private GameObject _propContainer;
        private GameObject _showPropPositon;
        private Tables _tables;
        private ExplosionManager _explosionManager;
        /// <summary>
        /// Read by Update at PropEffectEnd to choose Pass or Going, and by SandDigPoint for its
        /// stage_clear field; BeginGame resets it to false.
        /// </summary>
        public bool ClampIsPass  = false;
        public bool IsCanClick = true;
        /// <summary>
        /// Reward items reported by SandDigPoint, and only when ClampIsPass is true.
        /// </summary>
        public List<ItemData> itemDatas;
        /// <summary>
        /// Set true when Update handles Pass and cleared by OnCloseAwardPanel; WaitPassLoading
        /// holds until it is false.
        /// </summary>
        private bool _awardPanelIsOpen;   //奖励弹窗打开中
        /// <summary>
        /// One pooled UI sound; ShowDigEffect swaps its clip between the normal and hard dig clips
        /// on each dig.
        /// </summary>
        private Sound sanddig_dig_sound;
        private AudioClip sanddig_dig_audio;
        private AudioClip sanddig_dighard_audio;
        private DgSandBg _bgSandBg;
        public MonoBehaviour BaseMono
        {
            get { return _monoBehaviour; }
        }
        public DiggingGameModel DataModel
        {
            get { return _dataModel; }
        }
        public SandDigGameState GameState
        {
            get { return _gameState; }
            // Only this setter logs; Update writes _gameState directly, so its transitions skip
            // the log.
            set
            {
                LogError("沙滩寻宝状态：" + value.ToString());
                _gameState = value;
            }
        }
        public GameBroadLogic BroadLogic
        {
            get { return _broadLogic; }
        }
        public GameObject BroadContainer
        {
            get { return _broadContainer; }
        }
        public GameObject GridContainer
        {
            get { return _gridContianer; }
        }
        public GameObject GridPropContainer
        {
            get { return _gridPropContianer; }
        }
        public GameObject PropContainer
        {
            get { return _propContainer; }
        }
        public GameObject ShowPropPositon
        {
            get { return _showPropPositon; }
        }
        /// <summary>
        /// Null until the background has loaded, or if it had no DgSandBg component.
        /// </summary>
        private GameObject _DgSand_bgend { get { return _bgSandBg?.DgSand_bgend; } }
        public Tables TableData
        {
            get { return _tables; }
        }
        public ExplosionManager ExplosionManager
        {
            get { return _explosionManager; }
        }
        #endregion

        #region 日志
        public static void LogWarning(string value)
        {
        }

        public static void LogError(string value)
        {
        }
        #endregion

        #region 游戏逻辑

        public async Task InitGame(MonoBehaviour monoBehaviour, CinemachineVirtualCamera camera, GameObject broadContainer, GameObject gridContainer, GameObject gridPropContianer, GameObject propContainer, GameObject showPropPositon)
        {

            // Throws if InitServerData was not called first, because _dataModel is created only
            // there.
            await _dataModel.InitServerData();
            IniTable();
            AddEventLister();
            // AudioLoad is async void and is not awaited, so the game can start before the dig
            // clips exist; ShowDigEffect tolerates a null sound.
            AudioLoad();
            // These references must be stored before LoadGameObject, which uses the camera, prop
            // container and host transform.
            _monoBehaviour = monoBehaviour;
            _cameraVir = camera;
            _broadContainer = broadContainer;
            _gridContianer = gridContainer;
            _gridPropContianer = gridPropContianer;
            _propContainer = propContainer;
            _showPropPositon = showPropPositon;
            // A new manager is created on each InitGame; Destroy only resets it.
            _explosionManager = new ExplosionManager();
            _explosionManager.Init();
            await _dataModel.InitClientData(ClientDataHandleEnum.EnterGame);
            await LoadGameObject();
        }

        private async Task LoadGameObject()
        {
            if (_broadLogic == null)
            {
                _broadLogic = new GameBroadLogic();
            }
            // Computed once up front: with every stage cleared, the end background is shown and
            // boxes, shovel and effects are not loaded at all.
            bool IsPassAll = IsPassAllClamps();
            DiggingActivityInit config = _dataModel.digActivityConfig;
            // Parented to the virtual camera transform so the background moves with the camera.
            GameObject bg = await _broadLogic.LoadGameObject(config.Bg, _cameraVir.transform);
            if (bg != null)
            {
                _bgSandBg = bg.GetComponent<DgSandBg>();
                _DgSand_bgend?.SetActive(IsPassAll);
            }
            if (!IsPassAll)
            {
                Transform boxG = _propContainer.transform.Find("Box");
                int boxCount = boxG.childCount;
                // Box child i receives DiggingBoxList[i], so the list needs at least as many
                // entries as the Box node has children. These loads are not awaited, so boxes may
                // appear after this method returns.
                for (int i = 0; i < boxCount; i++)
                {
                    _broadLogic.LoadGameObject(config.DiggingBoxList[i], boxG.GetChild(i));
                }
                GameObject Shovel = await _broadLogic.LoadGameObject(config.Shovel, _monoBehaviour.transform);
                if (Shovel != null)
                {
                    _digAni = Shovel.GetComponent<Animation>();
                    // The shovel stays hidden until ShowDigEffect places and shows it.
                    _digAni.gameObject.SetActive(false);
                }
                // The three prefabs load one after another and stay held until Destroy releases
                // them.
                GameObject fxGD = await Addressables.LoadAssetAsync<GameObject>(config.DiggingGridFxDg).Task;//沙土散开
                fx_DgSanddig = fxGD;
                GameObject fxGDH = await Addressables.LoadAssetAsync<GameObject>(config.DiggingGridFxDh).Task;//高光散开   
                fx_DgSanddighard = fxGDH;
                GameObject fxSD = await Addressables.LoadAssetAsync<GameObject>(config.DiggingGridFxDs).Task;//消失
                fx_DgSanddisappear = fxSD;
            }
        }

        public void Destroy()
        {
            _explosionManager.Reset();
            RemoveEventLister();
            AudioRelease();
            // Unity's bool conversion skips prefabs that were never loaded, for example when all
            // stages were cleared.
            if(fx_DgSanddig)
                Addressables.Release(fx_DgSanddig);
            if(fx_DgSanddighard)
                Addressables.Release(fx_DgSanddighard);
            if(fx_DgSanddisappear)
                Addressables.Release(fx_DgSanddisappear);
        }


        #region 事件监听
        private IDisposable _onCloseAwardPanel;
        private void AddEventLister()
        {
            // Disposing first keeps a single subscription if InitGame runs more than once.
            RemoveEventLister();
            _onCloseAwardPanel = GContext.OnEvent<RewardPanelClose>().Subscribe(OnCloseAwardPanel);
        }
        private void RemoveEventLister()
        {
            _onCloseAwardPanel?.Dispose();
            _onCloseAwardPanel = null;
        }

        #endregion

        #region 声音
        private async void AudioLoad()
        {
            // Releases clips from an earlier call before loading again. The pooled sound is
            // created from the normal dig clip only after both clips have loaded.
            AudioRelease();
            GContext.Publish(new Game.EventBGMSound(_dataModel.digActivityConfig.Bgm));
            AudioClip dig = await Addressables.LoadAssetAsync<AudioClip>("audio_ui_sanddig_dig").Task;
            sanddig_dig_audio = dig;
            dig = await Addressables.LoadAssetAsync<AudioClip>("audio_ui_sanddig_dighard").Task;
            sanddig_dighard_audio = dig;
            sanddig_dig_sound = GContext.container.Resolve<ISoundService>().GetNewUISound(sanddig_dig_audio);
        }
        private void AudioRelease()
        {
            // The pooled sound is returned before its clips are released, because it may still
            // reference them.
            sanddig_dig_sound?.ReturnPool();
            sanddig_dig_sound = null;
            if (sanddig_dig_audio != null)
            {
                Addressables.Release(sanddig_dig_audio);
                sanddig_dig_audio = null;
            }
            if (sanddig_dighard_audio != null)
            {
                Addressables.Release(sanddig_dighard_audio);
                sanddig_dighard_audio = null;
            }
        }
        #endregion

        /// <summary>
        /// 初始化表
        /// </summary>
        public void IniTable()
        {
            _tables = GContext.container.Resolve<Tables>();
        }

        public void InitServerData(System.Collections.Generic.Dictionary<string, string> userDatas = null)
        {
            // The model is created once; later calls keep the existing model and its data.
            if (_dataModel == null)
            {
                _dataModel = new DiggingGameModel();
            }
        }

        public void Update()
        {
            // Board logic ticks before the state switch, so board work for this frame runs before
            // any transition it triggers is acted on.
            if (_broadLogic != null)
            {
                _broadLogic.Update();
            }

            switch (_gameState)
            {
                case SandDigGameState.LoadJsonOver:
                    // Each case advances at most one step per frame. For example, after a cleared
                    // stage: PropEffectEnd becomes Pass on one frame and Normal on the next.
                    _gameState = SandDigGameState.Begin;
                    break;
                case SandDigGameState.Begin:
                    // Going is set before BeginGame so the next frame does not build the board
                    // again.
                    _gameState = SandDigGameState.Going;
                    BeginGame();
                    break;
                case SandDigGameState.PropEffectEnd:
                    if (ClampIsPass)
                        _gameState = SandDigGameState.Pass;
                    else
                        _gameState = SandDigGameState.Going;
                    break;
                case SandDigGameState.Pass:
                    LogError("执行通关逻辑 ！！");
                    _gameState = SandDigGameState.Normal;
                    // Marking the panel open makes WaitPassLoading wait for RewardPanelClose
                    // before the transition plays.
                    _awardPanelIsOpen = true;
                    _dataModel.NewClampInit();
                    break;
                case SandDigGameState.WaitPassLoading:
                    // Either this branch or OnCloseAwardPanel starts the transition.
                    // ShowLoadingEffect sets Loading before its first await, so this case is not
                    // entered again.
                    if (!_awardPanelIsOpen)
                        ShowLoadingEffect();
                    break;
                case SandDigGameState.LoadingOver:
                    _gameState = SandDigGameState.Begin;
                    break;
            }
        }        
        public void ShowFX(GridEffectType GridEffectType, Transform parent)
        {
            GameObject fxGo = null;
            switch (GridEffectType)
            {
                case GridEffectType.ClickDig:
                case GridEffectType.DoubleClick:
                    if(fx_DgSanddig != null)
                    {
                        // Click and double-click reuse an existing child named after the prefab,
                        // so repeated digs on one cell do not stack copies. Other effect types
                        // instantiate a new copy on every call.
                        Transform fxParent = parent.Find(fx_DgSanddig.name);
                        if(fxParent == null)
                        {
                            fxGo = GameObject.Instantiate(fx_DgSanddig, parent);
                            // Renaming removes Unity's "(Clone)" suffix so the Find above matches
                            // on later calls.
                            fxGo.name = fx_DgSanddig.name;
                        }
                        else
                        {
                            fxGo = fxParent.gameObject;
                        }
                    }
                    break;
                case GridEffectType.ClickBigDig:
                    if(fx_DgSanddighard != null)
                    {
                        fxGo = GameObject.Instantiate(fx_DgSanddighard, parent);
                        fxGo.name = fx_DgSanddighard.name;
                    }
                    break;
                case GridEffectType.PassiveBomb:
                case GridEffectType.PassiveClear:
                case GridEffectType.PassClamp:
                    if(fx_DgSanddisappear != null)
                    {
                        fxGo = GameObject.Instantiate(fx_DgSanddisappear, parent);
                        fxGo.name = fx_DgSanddisappear.name;
                    }
                    break;
            }
            // Activated whether the effect was newly created or reused.
            if(fxGo != null) { fxGo.SetActive(true); }
        }
        /// <summary>
        /// Number of ShowDigEffect calls still running; the shovel is hidden only when the last one
        /// ends.
        /// </summary>
        private int digShowCount = 0;
        public async void ShowDigEffect(ClickDigType type, Vector3 pos)
        {
            digShowCount += 1;
            // pos is a copied struct, so the caller's vector is unchanged.
            pos.z = -2;
            if (_digAni != null){
                _digAni.transform.position = pos;
                _digAni.gameObject.SetActive(true);
                DiggingActivityInit config = _dataModel.digActivityConfig;
                if (type == ClickDigType.Normal)
                    _digAni.Play(config.DiggingShovelFxDg);
                else
                    _digAni.Play(config.DiggingShovelFxDh);
            }

            
            int delay = 200;
            // The sound plays delay ms before the animation time ends. Normal: wait 550 ms, play,
            // wait 200 (750 total). Hard: wait 966, play, wait 200 (1166 total).
            if (type == ClickDigType.Normal)
            {
                await Task.Delay(750 - delay);
                // The sound can still be null if AudioLoad has not finished.
                if(sanddig_dig_sound != null)
                {
                    sanddig_dig_sound.audioSource.clip = sanddig_dig_audio;
                    sanddig_dig_sound.audioSource.Play();
                }
                await Task.Delay(delay);
            }
            else
            {
                await Task.Delay(1166 - delay);
                if (sanddig_dig_sound != null)
                {
                    sanddig_dig_sound.audioSource.clip = sanddig_dighard_audio;
                    sanddig_dig_sound.audioSource.Play();
                }
                await Task.Delay(delay);
            }
            digShowCount -= 1;
            
            // With two overlapping digs, the first to finish leaves the count at 1, so the shovel
            // stays visible for the second.
            if (digShowCount <= 0 && _digAni != null)
            {
                _digAni.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 开始游戏
        /// </summary>
        public void BeginGame()
        {
            // Clears the pass flag and reuses or creates the board. It centres the camera on the
            // board and builds the stage only when the current clamp id is positive; a negative id
            // means all stages are cleared.
            ClampIsPass = false;
            if (_broadLogic == null)
            {
                _broadLogic = new GameBroadLogic();            
            }
            else
            {
                _broadLogic.Reset();
            }
            int broadWidth = GetBroadWidth();
            int broadHeight = GetBroadHeight();
            Vector3 virPos = _cameraVir.transform.position;
            // The display row is keyed by board height; when no row exists, the camera keeps its
            // current y.
            var disCfg = TableData.TbDiggingDisplayInit.GetOrDefault(broadHeight);
            if (disCfg != null)
            {
                virPos.y = disCfg.VirtualCameraY;
            }
            // x is half the board width, for example 3.5 for width 7; z is kept unchanged.
            _cameraVir.transform.position = new Vector3(broadWidth * 0.5f, virPos.y, virPos.z);
            LogError("当前管卡Id:::" + _dataModel.GetCurClampId().ToString() + "  棋盘宽度：：" + broadWidth.ToString());
            if (_dataModel.GetCurClampId() > 0)
            {
                // Build order is events, background, grid, props, then temporary props, and the
                // model saves after the build.
                _broadLogic.InitEvent();
                _broadLogic.BuildBroadBack();
                _broadLogic.BuildGrid();
                _broadLogic.BuildProp();
                _broadLogic.BuildTempProp();
                _dataModel.SaveAll();
            }
        }
        #endregion
        #region 通关 重置
        private void OnCloseAwardPanel(RewardPanelClose data)
        {
            // Clearing the flag here also releases Update's WaitPassLoading case if this event
            // misses it.
            _awardPanelIsOpen = false;
            if (_gameState == SandDigGameState.WaitPassLoading)
            {
                ShowLoadingEffect();
                return;
            }
            // After the final stage, no transition plays: the board is reset, the boxes are hidden
            // and the end background is shown.
            if (IsPassAllClamps())
            {
                LogError("通关所有关卡!!!!!!!");
                _broadLogic.Reset();
                HidBox();
                _DgSand_bgend?.SetActive(true);
            }
        }
        /// <summary>
        /// 数字越小关卡越靠后
        /// </summary>
        /// <param name="index"></param>
        public void GMSetClamp(int index)
        {
            _dataModel.GMSetClamp(index);
        }


        /// <summary>
        /// 播放通关动画并跳转下一关
        /// </summary>
        private async void ShowLoadingEffect()
        {
            // Set synchronously so Update stops re-entering WaitPassLoading. After the panel and a
            // 500 ms wait, LoadingOver leads Update to Begin, and BeginGame rebuilds the board.
            _gameState = SandDigGameState.Loading;
            await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            await Task.Delay(500);
            _gameState = SandDigGameState.LoadingOver;
            GContext.Publish(new EndTransition());
        }
        #endregion

        #region 常用逻辑

        /// <summary>
        /// 获取活动id
        /// </summary>
        /// <returns></returns>
        public int GetActivityId()
        {
            var activityData = GContext.container.Resolve<FishingEventData>().GetEvent(4, 1);
            return activityData;
        }
        public FishingEvent GetActivityConfig(int acId)
        {
            var fishing = GContext.container.Resolve<Tables>();
            return fishing.TbFishingEvent.Get(acId);
        }
        /// <summary>
        /// 获取当前关卡所在的索引
        /// </summary>
        /// <returns></returns>
        public int GetCurClampIndex()
        {
            // A negative id (all stages cleared) maps to the last index. Otherwise IndexOf is
            // used, which returns -1 for an id not in the list. Example: StageList [101,102,103],
            // id 102 gives 1, id -1 gives 2.
            var stageListC = _dataModel.digActivityConfig.StageList;
            int clampId = _dataModel.GetCurClampId();
            if (clampId < 0)
            {
                return stageListC.Count - 1;
            }
            int index = stageListC.IndexOf(clampId);
            return index;
        }
        /// <summary>
        /// 获取所有管卡数量
        /// </summary>
        /// <returns></returns>
        public int GetAllClampCount()
        {
            return _dataModel.digActivityConfig.StageList.Count;
        }
        /// <summary>
        /// 是否通过了全部关卡
        /// </summary>
        public bool IsPassAllClamps()
        {
            // Reads the server data directly and uses the same negative-id convention as
            // GetCurClampIndex and BeginGame.
            return _dataModel.GetServerData().ClampId < 0;
        }

        /// <summary>
        /// 最上层的道具舌物品id
        /// </summary>
        public int GetActivityPropId()
        {
            return _dataModel.digActivityConfig.TokenID;
        }
        /// <summary>
        /// 获取当前棋盘的宽度
        /// </summary>
        public int GetBroadWidth()
        {
            // Width is the number of cells whose truncated local y equals 1, plus one. For
            // example, 6 such cells give 7.
            var dataArray = DataModel.GetAllBroadData();
            int maxCount = 0;
            for (int i = 0; i < dataArray.Length; i++)
            {
                if ((int)dataArray[i].LocalPos.y == 1)
                {
                    maxCount += 1;
                }
            }
            return maxCount + 1;
        }
        /// <summary>
        /// 获取当前棋盘的高度
        /// </summary>
        public int GetBroadHeight()
        {
            // Height is counted the same way along the cells whose truncated x equals 1.
            var dataArray = DataModel.GetAllBroadData();
            int maxCount = 0;
            for (int i = 0; i < dataArray.Length; i++)
            {
                if ((int)dataArray[i].LocalPos.x == 1)
                {
                    maxCount += 1;
                }
            }
            return maxCount + 1;
        }
        public int GetGridWidth()
        {
            var dataArray = DataModel.GetAllGridData();
            // min and max start at 0, so the span always includes 0, and an empty grid returns 0.
            // Example: x values -2.4 and 3.6 round to -2 and 4, giving 6.
            int min = 0;
            int max = 0;
            for (int i = 0; i < dataArray.Length; i++)
            {
                if (dataArray[i].LocalPos.x < min)
                    min = (int)Math.Round(dataArray[i].LocalPos.x);
                if (dataArray[i].LocalPos.x > max)
                    max = (int)Math.Round(dataArray[i].LocalPos.x);
            }
            return (max - min);
        }

        public List<int> GetHasPassPropIds()
        {
            return DataModel.GetServerData().PassPropIds;
        }
        /// <summary>
        /// 玩家有效操作个数
        /// </summary>
        /// <param name="count"></param>
        public void AddDigCount(int count)
        {
            _dataModel.AddDigCount(count);
        }
        /// <summary>
        /// 清空道具道具父节点
        /// </summary>
        public void ClearPropContianer()
        {
            // The Box child is kept because it holds the reward boxes. Unity defers Destroy to the
            // end of the frame, so removing children during this loop does not disturb it.
            foreach(Transform tran in _propContainer.transform)
            {
                if (tran == null) continue;
                if (tran.name == "Box") continue;
                GameObject.Destroy(tran.gameObject);
            }
        }
        public void DgSandBox()
        {
            // Shows only the box child whose name equals the StageBox of the current server
            // stage's reward row, and hides every other box child.
            var cfg = GContext.container.Resolve<Tables>().TbDiggingStageReward.Get(_dataModel.GetServerData().ClampId);
            Transform boxG = _propContainer.transform.Find("Box");
            int boxCount = boxG.childCount;
            for (int i = 0; i < boxCount; i++)
            {
                Transform child = boxG.GetChild(i);
                child.gameObject.SetActive(child.name == cfg.StageBox);
            }
        }
        /// <summary>
        /// 通关后隐藏宝箱
        /// </summary>
        private void HidBox()
        {
            // Called from OnCloseAwardPanel once every stage is cleared.
            Transform boxG = _propContainer.transform.Find("Box");
            int boxCount = boxG.childCount;
            for (int i = 0; i < boxCount; i++)
            {
                Transform child = boxG.GetChild(i);
                child.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 第几关
        /// </summary>
        /// <returns></returns>
        public int GetCurLevel()
        {
            // Returns a 1-based stage number. A non-positive id returns the stage count, and a
            // positive id missing from the list returns 0. Example: [101,102,103] with id 103
            // gives 3, and with id -1 also gives 3.
            var stageListC = _dataModel.digActivityConfig.StageList;
            int clampC = stageListC.Count;
            int clampId = _dataModel.GetCurClampId();
            if (clampId > 0)
                clampC = stageListC.IndexOf(clampId) + 1;
            return clampC;
        }

        /// <summary>
        /// 寻宝埋点
        /// </summary>
        /// <param name="clickCount"></param>
        public void SandDigPoint(GridType gridType, int level, int clickCount)
        {
            // Grid types map to codes Normal 1, Special 2, Resource 3; any other type sends 0.
            int type = 0;
            switch (gridType)
            {
                case GridType.Normal:
                    type = 1;
                    break;
                case GridType.Resource:
                    type = 3;
                    break;
                case GridType.Special:
                    type = 2;
                    break;
            }
            using (var track = GEvent.GameEvent("beachcomb"))
            {
                track.AddContent("grid_type", type);
                track.AddContent("stage_lv", level);
                track.AddContent("click_times", clickCount);
                track.AddContent("stage_clear", ClampIsPass ? 1 : 0);
                // Reward fields are added only on a cleared stage, and only for item ids 1001 and
                // 1002; the track is disposed when the using block ends.
                if (itemDatas != null && itemDatas.Count > 0 && ClampIsPass)
                {
                    for (int i = 0; i < itemDatas.Count; i++)
                    {
                        var itemData = itemDatas[i];
                        if (itemData.id == 1001) //冲关奖励获得钩子的数量
                        {
                            track.AddContent("reward_hook", itemData.count);

                        }
                        else if (itemData.id == 1002) //冲关奖励获得金币的数量
                        {
                            track.AddContent("reward_cash", itemData.count);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
