/*
 * Runs the fishing scene: StartAsync registers a fresh FishingData and CollectingData in GContext,
 * subscribes event handlers into one CompositeDisposable, applies the equipped rod and loads the
 * player's current map, and StopAsync reverses all of that. Loading a map instantiates its
 * environment prefab, takes the FishingBehaviorB found inside it and immediately rolls a fish.
 * Choosing a fish runs GetFishByWeight, then ChangeFishData to build fishEatDataList, a chain of
 * fish ending with the target fish, then LoadFishList, which pops the chain's head as the hooked
 * fish and makes the next entry the swim fish. Update advances two timers that periodically
 * refresh leaderboard and friend data.
 */
using asap.core;
using AIHelp;
using asap.playfab.async;
using cfg;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using game;
using Game;
using GameCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;

public class FishingAct : AGameAct
{
    /// <summary>
    /// 魚上釣後開啟貝殼殼間隔時間
    /// </summary>
    public float BottleOpenDelay = 1.95f;
    /// <summary>
    /// Resolved in StartAsync; Update returns early while it is null, so the refresh timers only
    /// run after start.
    /// </summary>
    private Tables _tables;
    private ABTestService abTestService;
    private FishingBehaviorB fishingBehavior;
    /// <summary>
    /// Row of TbMapData for fishingData.MapId; its DropFishList is indexed by quality minus one in
    /// the fish pickers.
    /// </summary>
    private MapData _curMapData;
    private GameObject _mapObj;
    private Transform _light;
    /// <summary>
    /// Loaded with LoadAssetAsync, so it is freed with Addressables.Release, while instances made
    /// by InstantiateAsync (Raindrop, buff and new item effects) are freed with ReleaseInstance.
    /// </summary>
    private GameObject mapObjPrefab;
    /// <summary>
    /// Lets ChangeRodData skip work when the requested rod is already equipped.
    /// </summary>
    private int _rodId;
    /// <summary>
    /// Item of the extra fish cruising on the map, or null when this roll has none.
    /// </summary>
    public cfg.Item swimItem;
    /// <summary>
    /// Set by SetWeightIncEvent for the current fish and handed to InitFishAsync when the model
    /// loads.
    /// </summary>
    private float _fishScale;
    private GameObject Raindrop;
    private PlayerFishData playerFishData;
    /// <summary>
    /// Seconds between leaderboard refreshes; leadboardUpdateTime counts up by Time.deltaTime
    /// towards it.
    /// </summary>
    private int leadboardUpdate = 300;
    private float leadboardUpdateTime = 0;
    /// <summary>
    /// Presets the elapsed time so the next refresh comes after data.waitTime seconds: with
    /// waitTime 60 the leaderboard timer becomes 240 and fires 60 s later, and the friend timer
    /// becomes 1740 of 1800.
    /// </summary>
    public void ResetWaitForUpdateLeadBoard(ResetWaitTime data)
    {
        leadboardUpdateTime = leadboardUpdate - data.waitTime;
        ResetWaitForUpdateInvitedListCount(data.waitTime);
    }

    /// <summary>
    /// Holds every subscription made in StartAsync so StopAsync can drop them in one Dispose.
    /// </summary>
    protected CompositeDisposable disposables = new CompositeDisposable();
    private FishingData fishingData;
    private CollectingData collectingData;


    /// <summary>
    /// Order matters here: the data objects must be registered before handlers can fire and before
    /// the map load, because loading a map rolls a fish through both fishingData and
    /// collectingData. Unregistering first removes instances left by an earlier run of this act.
    /// </summary>
    public override async Task<bool> StartAsync()
    {
        GContext.container.Unregister<CollectingData>();
        GContext.container.Unregister<FishingData>();
        fishingData = new FishingData();
        // Init is awaited before the delay is copied and the instance registered, so anything
        // resolving FishingData gets an initialized object.
        await fishingData.Init();
        fishingData.BottleOpenDelay = BottleOpenDelay;
        GContext.container.RegisterInstance(fishingData);

        collectingData =  new CollectingData();
        // CollectingData works on the same FishingData instance that is registered above.
        collectingData.fishingData = fishingData;
        GContext.container.RegisterInstance(collectingData);


        using (GEvent.TackEvent("fishingact", false))
        {
        }
        GContext.OnEvent<InGradeAquariumEvent>().Subscribe(OnInAquariumEnevt).AddTo(disposables);
        GContext.OnEvent<LoadFishListEvent>().Subscribe(LoadFishListEvent).AddTo(disposables);
        GContext.OnEvent<SetWeatherEvent>().Subscribe(e =>
        {
            SetWeather(e.isChangeBGM);
        }).AddTo(disposables);
        GContext.OnEvent<PlayerRaindropEvent>().Subscribe(e =>
        {
            PlayerRaindrop(e.FxWaterSplash);
        }).AddTo(disposables);
        GContext.OnEvent<MapShowEvent>().Subscribe(e =>
        {
            SetMapShow(e.isShow);
        }).AddTo(disposables);
        GContext.OnEvent<ResetFishingStatusEvent>().Subscribe(OnResetFishingStatusEvent).AddTo(disposables);
        // The async lambda is not awaited by the subscription; the unread message count is fetched
        // only after the home UI has been rebuilt.
        GContext.OnEvent<RestartShowHomeUIEvent>().Subscribe(async e =>
        {
            await RestartShowHomeUI(e.isPopupStore);

            AIHelpSupport.FetchUnreadMessageCount();
        }).AddTo(disposables);
        // Completing e.source lets the publisher await the rod change; the null-conditional allows
        // events sent without a completion source.
        GContext.OnEvent<ActChangeRodDataEvent>().Subscribe(async e =>
        {
            await ChangeRodData(e.rodId);
            e.source?.SetResult(true);
        }).AddTo(disposables);
        GContext.OnEvent<ChangeMapDataAsyncEvent>().Subscribe(async e =>
        {
            await ChangeMapDataAsync(e.mapID);
            e.source?.SetResult(true);
        }).AddTo(disposables);
        GContext.OnEvent<ShowHomeMapEvent>().Subscribe(e =>
        {
            ShowHomeMap(e.mapID);
        }).AddTo(disposables);
        GContext.OnEvent<ShowNewMapEvent>().Subscribe(e =>
        {
            ShowNewMap();
        }).AddTo(disposables);

        GContext.OnEvent<ChangeFishDataEvent>().Subscribe(e =>
        {
            ChangeFishData(e.fsihId);
        }).AddTo(disposables);

        GContext.OnEvent<BuffChangeEvent>().Subscribe(e =>
        {
            PlayBuffFx();
            PlayBuffWeather();
        }).AddTo(disposables);

        GContext.OnEvent<PlayNewItemFxEvent>().Subscribe(PlayNewItemFx).AddTo(disposables);

        GContext.OnEvent<CameraAnimatorSpeedEvent>().Subscribe(e =>
        {
            OnCameraSpeedEvent(e.Speed);
        }).AddTo(disposables);

        GContext.OnEvent<CheckTargetEvent>().Subscribe(e => {
            CheckTargetBuff(e.itemID);
        }).AddTo(disposables);

        GContext.OnEvent<EventMainBGM>().Subscribe(OnEventMainBGM).AddTo(disposables);

        GContext.OnEvent<ResetWaitTime>().Subscribe(ResetWaitForUpdateLeadBoard).AddTo(disposables);

        // A skin change reloads the rod model without awaiting it; a glove change reloads only the
        // hand.
        GContext.OnEvent<ChangeSkinEvent>().Subscribe(e =>
        {
            switch (e.Type)
            {
                case RodSkinType.skin:
                    _ = InitFishRodAsync();
                    break;
                case RodSkinType.glove:
                    fishingBehavior?.LoadHand();
                    break;
            }
        }).AddTo(disposables);

        LoadingScreen.SetProgress(0.91f, 0f);
        _tables = GContext.container.Resolve<Tables>();
        abTestService = GContext.container.Resolve<ABTestService>();
        playerFishData = GContext.container.Resolve<PlayerFishData>();

        // The rod is set before the map load so its data is already in fishingData when
        // LoadMapByCurID checks fishRodData and loads the rod model.
        SetRodData((int)(GContext.container.Resolve<PlayerData>().equipRodID));
        await ChangeMapDataAsync((int)GContext.container.Resolve<PlayerData>().currentMapId);

        LoadingScreen.SetProgress(0.99f, 0f);
        InitData();
        // The rod stays hidden until ShowNewMap or OnCameraSpeedEvent turns it on.
        fishingBehavior?.RodBehaviour.gameObject.SetActive(false);
        GContext.Publish(new ShowHandEvent());
        LoadingScreen.SetProgress(1, 0.0f);
        // Rank and friend data are fetched just below, so the leaderboard timer restarts from
        // zero.
        leadboardUpdateTime = 0;
        GContext.container.Resolve<FishingEventData>().GetRankData();
        GContext.container.Resolve<FriendService>().GetFriendData();
        // GetUI is async void and runs on its own after a short real-time delay, so StartAsync
        // does not wait for the popups.
        GetUI();

        using (GEvent.TackEvent("fishingactstarted", false))
        {
        }

        // Reads msgCount from the JSON payload and shows the settings red point with that count
        // when it is above zero.
        AIHelpSupport.RegisterAsyncEventListener(AIHelp.EventType.MESSAGE_UNREAD_COUNT_UPDATE_NOTIFICATION, (jsonData, ignored) =>
        {
            Debug.Log("messageArrive:" + jsonData);
            int msgCount = (int)Newtonsoft.Json.Linq.JObject.Parse(jsonData)["msgCount"];
            RedPointManager.Instance.SetRedPointState("menu.setting.aihelp_msg", msgCount > 0,msgCount);
        });

        // Any read response clears the same red point with a count of zero.
        AIHelpSupport.RegisterAsyncEventListener(AIHelp.EventType.MESSAGE_READ_RESPONSE, (data, ignore) =>
        {
            RedPointManager.Instance.SetRedPointState("menu.setting.aihelp_msg", false,0);
        });
        AIHelpSupport.FetchUnreadMessageCount();
        return await base.StartAsync();

    }


    /// <summary>
    /// When the map was entered through the unlock popup (isMapBuff), this only clears the flag;
    /// otherwise it shows the rod, resumes the camera animator that LoadMapByCurID froze at speed
    /// 0, shows the hand and rebuilds the home UI.
    /// </summary>
    public async Task ShowNewMap()
    {
        if (fishingData.isMapBuff)
        {
            fishingData.isMapBuff = false;
        }
        else
        {
            fishingBehavior?.RodBehaviour.gameObject.SetActive(true);
            fishingBehavior.cameraAnimator.speed = 1f;
            GContext.Publish(new ShowHandEvent() { isShow = true });
            await RestartShowHomeUI();
        }
    }
    /// <summary>
    /// 進入魚缸狀態(燈光開關)
    /// </summary>
    /// <param name="e"></param>
    private void OnInAquariumEnevt(InGradeAquariumEvent e)
    {
        UnityEngine.Debug.Log("OnInAquariumEnevt");
        if (_light != null)
            _light.gameObject.SetActive(e.type == 1);
    }

    private void LoadFishListEvent(LoadFishListEvent e)
    {
        LoadFishList(e.isShow);
    }

    /// <summary>
    /// Waits half a second of real time, then shows the rank tier change, awaits shop replenishment
    /// and finally shows the map UI through ShowNewMap.
    /// </summary>
    private async void GetUI()
    {
        await Awaiters.SecondsRealtime(0.5f);
        GContext.container.Resolve<FishingEventData>().ShowRankTierChange();
        await GContext.container.Resolve<PlayerShopData>().ReleaseReplenishment();
        await ShowNewMap();
    }

    /// <summary>
    /// With no FishingDuelManager resolved the map and home panel are shown, and the store pops up
    /// on request; when a duel manager exists the map is hidden instead.
    /// </summary>
    private async Task RestartShowHomeUI(bool isPopupStore = false)
    {
        PlayEventBGMSound();
        if (GContext.container.Resolve<FishingDuelManager>() == null)
        {
            SetMapShow(true);
            var homeUI = await GameCore.UIManager.Instance.RestartShowUI(UITypes.HomePanel);
            HomePanel homePanel = homeUI.GetComponent<HomePanel>();
            if (isPopupStore)
            {
                homePanel.PopupStore();
            }
        }
        else
        {
            SetMapShow(false);
        }
    }

    /// <summary>
    /// Subscriptions are disposed first so no handler runs against objects being torn down below.
    /// </summary>
    public override async Task StopAsync()
    {
        disposables?.Dispose();
        GContext.Publish(new HideHomePanelEvent());
        GameCore.UIManager.Instance.DestroyUI(UITypes.BattlePassPanel);

        GameObject.DestroyImmediate(_mapObj);
        _mapObj = null;
        _light = null;
        if (mapObjPrefab)
        {
            UnityEngine.AddressableAssets.Addressables.Release(mapObjPrefab);
            mapObjPrefab = null;
        }
        if (Raindrop != null)
        {
            Addressables.ReleaseInstance(Raindrop);
            Raindrop = null;
        }
  
        // Every cached buff effect instance is released before the dictionary is emptied.
        foreach (var item in BuffSceneFx)
        {
            Addressables.ReleaseInstance(item.Value);
        }
        BuffSceneFx.Clear();

        // Removes this act's data objects so a later StartAsync registers fresh ones.
        GContext.container.Unregister<CollectingData>();
        GContext.container.Unregister<FishingData>();
        AIHelpSupport.UnregisterAsyncEventListener(AIHelp.EventType.MESSAGE_UNREAD_COUNT_UPDATE_NOTIFICATION);
        AIHelpSupport.UnregisterAsyncEventListener(AIHelp.EventType.MESSAGE_READ_RESPONSE);
        await base.StopAsync();
    }

    /// <summary>
    /// Does nothing for the current map; otherwise shows the cloud transition, waits 0.5 s, loads
    /// the new map and then ends the transition.
    /// </summary>
    private async void ShowHomeMap(int id)
    {
        if(fishingData.MapId != id)
        {
        await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
        await new WaitForSeconds(0.5f);
        await ChangeMapDataAsync(id);

        GContext.Publish(new EndTransition());
        }
    }

    /// <summary>
    /// Airdrop events either play the claim animation or finish the airdrop; all other events reset
    /// the fishing state.
    /// </summary>
    private void OnResetFishingStatusEvent(ResetFishingStatusEvent e)
    {
        if (e.isAirDrop)
        {
            if (e.playAirdropClaim)
            {
                fishingBehavior?.PlayAirdropClaim();
            }
            else
            {
                OnAirdropEnd(e.fishItemId);
            }
        }
        else
        {
            ResetFishingStatus(e.restart);
        }
    }

    /// <summary>
    /// Hides the rain effect, resets camera and rod, then either rolls a new fish or restarts the
    /// same one, clears the per-cast flags and prepares the next cast; the airdrop model is shown
    /// again when a controller exists.
    /// </summary>
    private void ResetFishingStatus(bool restart = false)
    {

        if (Raindrop != null)
        {
            Raindrop.SetActive(false);
        }
        
        fishingBehavior.GetFish.gameObject.SetActive(true);
        fishingBehavior?.RodBehaviour.fishingLineRenderer.gameObject.SetActive(false);
        fishingBehavior?.CameraReset(fishingData.airdopCtrl != null);
        fishingBehavior?.RodReset();
        if(!restart)
        {
        GetFishByWeight();
        }
        else
        {
            // Restart keeps the current fish by reloading it from its item's RedirectID.
            RestartFishing(fishingData.fishItem.RedirectID);
        }
        InitData();
        fishingBehavior?.PrepareFishing();
        fishingBehavior?.SetShowRod(!fishingData.IsHideRod);
        if (fishingData.airdopCtrl != null)
        {
            OpenAirdrop();
        }            
    }

    private void OpenAirdrop()
    {
        fishingData.airdopCtrl.ShowAirdropModel();
    }

    /// <summary>
    /// A positive claimed item id starts CheckTargetBuff, which shows the rod after its animation;
    /// otherwise the rod is shown at once.
    /// </summary>
    private void OnAirdropEnd(int fishItemID)
    {
        GContext.Publish(new RestartShowHomeUIEvent());
        if (fishItemID > 0)
        {
            // CheckTargetBuff returns a Task that is not awaited here, so it runs on its own.
            CheckTargetBuff(fishItemID);
        }
        else
        {
            fishingBehavior?.SetShowRod(true);
        }
        fishingBehavior?.cameraAnimator.SetTrigger("_preparing");
    }

    /// <summary>
    /// Reuses the live instance when the requested effect has the same name and releases it when
    /// the name differs.
    /// </summary>
    public async void PlayerRaindrop(string fxName)
    {
        if (Raindrop != null&&Raindrop.name != fxName)
        {
            Addressables.ReleaseInstance(Raindrop);
            Raindrop = null;
        }
        if (Raindrop == null)
        {
            // Spawned under this object, then moved under the main camera with identity local
            // rotation so the effect follows the view.
            var asset =await Addressables.InstantiateAsync(fxName,transform,false,true).Task;
            Raindrop = asset;
            if (Raindrop != null)
            {
                Raindrop.name = fxName;        
                Raindrop.transform.SetParent(Camera.main.transform);
                Raindrop.transform.localRotation = Quaternion.identity;
            }
        } 
        if (Raindrop != null)
        {
            // Switching the object off and on restarts the components that react to being enabled,
            // even for a reused instance.
            Raindrop.SetActive(false);
            Raindrop.SetActive(true);
        }
    }

    /// <summary>
    /// Indexes TbRodData by id, stores the row in fishingData and announces the change to other
    /// listeners.
    /// </summary>
    private void SetRodData(int id)
    {
        _rodId = id;
        var _rodData = _tables.TbRodData[id];
        fishingData.SetRodData(_rodData);

        GContext.Publish(new Game.ChangeRodDataEvent(_rodId) );

    }
    /// <summary>
    /// The switch sound plays only after the rod model has finished loading.
    /// </summary>
    private async Task ChangeRodData(int id)
    {
        if (_rodId == id) return;
        SetRodData(id);

        await InitFishRodAsync();

        GContext.Publish(new Game.EventFishingSound(SoundType.audio_fishing_switchrod, 0.0f, false));
    }

    /// <summary>
    /// Replaces the chain with just this fish, so LoadFishList loads it with no swim fish after it.
    /// </summary>
    private void RestartFishing(int id)
    {
        FishData _curFishData = _tables.TbFishData[id];

        fishingData.ChangeFishData(_curFishData);
        fishingData.fishEatDataList = new List<FishData>() { fishingData.curFishData };

        LoadFishList();
    }

    /// <summary>
    /// Sets the target fish, decides the cruising swim fish, builds the eat chain, may spawn the
    /// cruising fish, and finally loads the chain's first fish.
    /// </summary>
    private void ChangeFishData(int id)
    {
        FishData _curFishData = _tables.TbFishData[id];

        fishingData.ChangeFishData(_curFishData);

        GetFishByWeightSwim();
        GetFishEatFish();
        if (swimItem != null)
        {
            FishEatFish swimFish = _tables.TbFishEatFish.GetOrDefault(swimItem.RedirectID);
            if (swimFish != null)
            {
                // The appearance chance is taken by the quality of the chain's last entry, which
                // is always curFishData: with 0.3 at quality 2, rolls 0 to 29 of 0..99 spawn it, a
                // 30% chance.
                List<float> appears = swimFish.CruiseAppearForTargetFishQuality;
                int random = UnityEngine.Random.Range(0,100);
                if (random < appears[fishingData.fishEatDataList[fishingData.fishEatDataList.Count - 1].Quality - 1] * 100)
                {
                    InitSwimFishAsync();
                }
            }
        }
        LoadFishList();

    }

    /// <summary>
    /// A swim fish is stored per map in playerFishData. With none stored, a random item is kept
    /// only when it outranks the current fish and has a valid eat config, and it is then stored; a
    /// stored fish equal to the current fish item yields no swim fish this time.
    /// </summary>
    public void GetFishByWeightSwim()
    {
        int swimFishID = playerFishData.GetFishSwimToMap(fishingData.MapId);
        swimItem = null;
        fishingData.swimFishData = null;
        if (swimFishID <= 0)
        {
            swimItem = FishBasicRandom();
            if (swimItem == null) return;

            fishingData.swimFishData = _tables.TbFishData[swimItem.RedirectID];
            if (swimItem.Quality > fishingData.fishItem.Quality && fishingData.swimFishData.EatFishID > 0 && _tables.TbFishEatFish.GetOrDefault(fishingData.swimFishData.EatFishID) != null)
            {
                swimFishID = swimItem.ID;
                playerFishData.SetFishSwimToMap(fishingData.MapId, swimFishID);
            }
            else
            {
                swimItem = null;
                fishingData.swimFishData = null;
            }
        }
        else
        {
            if (swimFishID != fishingData.fishItem.ID)
            {

                swimItem = _tables.GetItemData(swimFishID);
                fishingData.swimFishData = _tables.TbFishData[swimItem.RedirectID];
            }
        }
    }

    /// <summary>
    /// 追加吃的魚
    /// </summary>
    private void GetFishEatFish()
    {
        // Builds the chain that LoadFishList consumes from the front; every path ends with
        // curFishData, so the hooked target is always last.
        fishingData.fishEatDataList = new List<FishData>();

        // Event fish get no chain, only the target itself.
        if (fishingData.IsEventGameFish())
        {
            fishingData.fishEatDataList.Add(fishingData.curFishData);
            return;
        }
        // A fixed list entry with a nonzero EatFishType forces its eaten fish before the target.
        if (fishingData.fixedFishList != null && fishingData.fixedFishList.EatFishType != 0)
        {
            var fish = _tables.GetItemData(fishingData.fixedFishList.EatenFishID);
            var data = _tables.TbFishData[fish.RedirectID];
            fishingData.fishEatDataList.Add(data);
            fishingData.fishEatDataList.Add(fishingData.curFishData);
            return;
        }
        if (fishingData.curFishData.EatFishID > 0)
        {
            FishEatFish fishEatFish = _tables.TbFishEatFish.GetOrDefault(fishingData.curFishData.EatFishID);
            // The chain grows only when the integer roll beats PullingProb times 100: with 0.3,
            // rolls 31 to 99 pass, a 69% chance.
            if (fishEatFish != null && (UnityEngine.Random.Range(0, 100) > fishEatFish.PullingProb * 100))
            {
                // When the target outranks the swim fish, the chain runs first fish, swim fish,
                // then middle fish, and the stored swim fish for this map is cleared.
                if (fishingData.swimFishData != null && fishingData.curFishData.Quality > fishingData.swimFishData.Quality)
                {
                    FishEatFish swimFish = _tables.TbFishEatFish.GetOrDefault(fishingData.swimFishData.EatFishID);
                    if (swimFish != null)
                    {
                        FishData firstFish = GetFirstFishQuality(swimFish);
                        if (firstFish != null)
                        {

                            fishingData.fishEatDataList.Add(firstFish);
                            fishingData.fishEatDataList.Add(fishingData.swimFishData);
                            playerFishData.SetFishSwimToMap(fishingData.MapId, 0);
                            int count = GetMiddleFishCount(fishEatFish);
                            // Middle qualities must exceed the first fish's quality; the rolled
                            // count is capped to that list and then lowered by one, so count 3
                            // with two qualities left gives one middle fish.
                            List<int> middleList = fishEatFish.MiddleFishQuality.Where(quality => quality > firstFish.Quality).ToList();
                            if (count > middleList.Count)
                            {
                                count = middleList.Count;
                            }
                            count -= 1;
                            if (count > 0)
                            {
                                List<FishData> middleDatas = GetMiddleFishQuality(fishEatFish, middleList, count);
                                if (middleDatas.Count > 0)
                                {
                                    fishingData.fishEatDataList.AddRange(middleDatas);
                                }
                            }

                        }
                    }
                }
                else
                {
                    FishData firstFish = GetFirstFishQuality(fishEatFish);
                    if (firstFish != null)
                    {
                        fishingData.fishEatDataList.Add(firstFish);

                        int count = GetMiddleFishCount(fishEatFish);
                        if (count > 0)
                        {
                            // A copy is passed because GetMiddleFishQuality removes entries from
                            // the list it receives, which keeps the table's list intact.
                            List<FishData> middleDatas = GetMiddleFishQuality(fishEatFish, new List<int>(fishEatFish.MiddleFishQuality), count);
                            if (middleDatas.Count > 0)
                            {
                                fishingData.fishEatDataList.AddRange(middleDatas);
                            }
                        }
                    }
                }
            }

        }
        fishingData.fishEatDataList.Add(fishingData.curFishData);
    }

    /// <summary>
    /// 隨機獲取追加的魚ID(經過處理的)
    /// </summary>
    /// <param name="fishEatFish"></param>
    /// <param name="quality"></param>
    /// <returns></returns>
    private List<FishData> GetMiddleFishQuality(FishEatFish fishEatFish, List<int> quality, int count)
    {
        // The trim is sized from the list passed in, so at most count entries remain even when
        // that list was filtered beforehand.
        if (quality.Count > count)
        {
            // Removes random entries until count remain: qualities [2,3,4] with count 1 drop two
            // of them.
            int removeCount = quality.Count - count;
            for (int i = 0; i < removeCount; i++)
            {
                quality.RemoveAt(UnityEngine.Random.Range(0, quality.Count));
            }
        }
        List<FishData> middleData = new List<FishData>();
        var list = _curMapData.DropFishList;
        for (int i = 0; i < quality.Count; i++)
        {
            // Quality q selects DropFishList[q - 1]; one fish id is picked uniformly from that
            // tier.
            var dropList = list[quality[i] - 1].FishIDList;
            if (dropList.Count > 0)
            {
                int id = dropList[UnityEngine.Random.Range(0, dropList.Count)];
                var item = _tables.GetItemData(id);
                // Only items with Type 4 and SubType 1 become fish data, so the result can be
                // shorter than count.
                if (item.Type == 4 && item.SubType == 1)
                {
                    middleData.Add(_tables.TbFishData[item.RedirectID]);
                }
            }
        }
        return middleData;
    }

    /// <summary>
    /// 隨機獲取追加第一條魚（經過處理的）
    /// </summary>
    /// <param name="fishEatFish"></param>
    /// <returns></returns>
    private FishData GetFirstFishQuality(FishEatFish fishEatFish)
    {
        // Pools the fish ids of every tier listed in FirstFishQuality and picks one uniformly; the
        // loop stops before the last DropFishList entry, so that entry is never pooled. Returns
        // null when the pool is empty or the pick fails the item type check.
        var list = _curMapData.DropFishList;
        List<int> currentList = new List<int>();
        for (int i = 0; i < list.Count - 1; i++)
        {
            if (fishEatFish.FirstFishQuality.Contains(i + 1))
            {
                currentList.AddRange(list[i].FishIDList);
            }
        }
        if (currentList.Count > 0)
        {
            int id = currentList[UnityEngine.Random.Range(0, currentList.Count)];
            var item = _tables.GetItemData(id);
            if (item.Type == 4 && item.SubType == 1)
            {
                return _tables.TbFishData[item.RedirectID];
            }
        }
        return null;
    }

    /// <summary>
    /// Weighted pick: weights [1,3] give a total of 4, a roll up to 1 takes MiddleFishCount[0] and
    /// above 1 takes MiddleFishCount[1]; 0 is returned when no entry matches.
    /// </summary>
    private int GetMiddleFishCount(FishEatFish fishEatFish)
    {
        int result = 0;
        var middleWeight = fishEatFish.MiddleFishCountWeight;
        float total = middleWeight.Sum();
        var num = UnityEngine.Random.Range(0, total);
        var tempNum = 0f;
        for (int i = 0; i < fishEatFish.MiddleFishCount.Count; i++)
        {
            tempNum += middleWeight[i];
            if (num <= tempNum)
            {
                result = fishEatFish.MiddleFishCount[i];
                break;
            }
        }
        return result;

    }

    private void InitSwimFishAsync()
    {
        fishingBehavior?.InitSwimFishAsync(fishingData.swimFishData);
    }

    /// <summary>
    /// UIEatHpPercent is reset to -1 on each call before the chain is read.
    /// </summary>
    private void LoadFishList(bool isShow = false)
    {
        fishingData.UIEatHpPercent = -1f;
        if (fishingData.fishEatDataList.Count > 0)
        {
            var fishData = fishingData.fishEatDataList[0];
            // The head of the chain becomes the fish on the line, and its stats are scaled by
            // collectingData's per-attribute factors.
            fishingData.curFishData = fishData;
            var statsConfig = _tables.TbFishStatsConfig.StrengthToScale;

            fishingData.StrengthToScale = new List<float>();
            fishingData.StrugglingPower = fishData.StrugglingPower * collectingData.StatsChange((int)GameCore.PlayerFishAttributesBuffType.StrugglingPower);
            fishingData.Speed = fishData.Speed * collectingData.StatsChange((int)GameCore.PlayerFishAttributesBuffType.Speed);
            fishingData.Vigilance = fishData.Vigilance * collectingData.StatsChange((int)GameCore.PlayerFishAttributesBuffType.Vigilance);
            // StrengthToScale entries 0 and 1 are the clamp bounds and 2 to 5 are multipliers:
            // power 10 with [1,20,0.5,1,2,3] gives 5, 10, 20 and 20, the last clamped from 30.
            for (int i = 0; i < 4; i++)
            {
                float clickCount = fishingData.StrugglingPower * statsConfig[i + 2];
                fishingData.StrengthToScale.Add(Mathf.Clamp(clickCount, statsConfig[0], statsConfig[1]));

            }

            var vigilanceToTime = _tables.TbFishStatsConfig.VigilanceToTime;
            // Lower vigilance means more time: with [1,5,10,0.5] and vigilance 4, (10 - 4) * 0.5 =
            // 3, inside the [1,5] clamp.
            float vigilance = (vigilanceToTime[2] - fishingData.Vigilance) * vigilanceToTime[3];
            fishingData.FishVigilanceToTime = Mathf.Clamp(vigilance, vigilanceToTime[0], vigilanceToTime[1]);

            SetWeightIncEvent();
            // A single entry means the head is the final target, so only that fish gets the drop
            // result and the retry reductions.
            if (fishingData.fishEatDataList.Count == 1)
            {
                DropAfterDrop drop = collectingData.OnChangeFishData();
                if(fishingData.IsRetry)
                {
                    // Each factor multiplies the value already in fishingData, so with 0.9 a first
                    // application gives 0.9 and a second 0.81.
                    fishingData.FishingRetryPowerReduction *= _tables.TbGlobalConfig.FishingRetryPowerReduction;
                    fishingData.FishingRetryEscapeReduction *= _tables.TbGlobalConfig.FishingRetryEscapeReduction;
                    fishingData.FishingRetryHPReduction *= _tables.TbGlobalConfig.FishingRetryHPReduction;
                    Debug.Log("FishingRetryPowerReduction :"+ fishingData.FishingRetryPowerReduction.ToString());
                    fishingData.StrugglingPower *= fishingData.FishingRetryPowerReduction;
                }
                fishingBehavior?.InitFishAsync(fishingData.curFishData.Fbx, _fishScale, isShow, drop);
            }                
            else
            {
                fishingBehavior?.InitFishAsync(fishingData.curFishData.Fbx, _fishScale, isShow);
            }                

            // The used head is removed; whatever is next becomes the swim fish that comes for it,
            // with its eat HP initialized.
            fishingData.fishEatDataList.RemoveAt(0);
            GContext.Publish(new OnFishChangeEvent());
        }

        if (fishingData.fishEatDataList.Count > 0)
        {
            var fishData = fishingData.fishEatDataList[0];
            fishingData.swimFishData = fishData;

            fishingData.InitEatHp();
            fishingBehavior?.InitSwimFishAsync(fishData);
        }
    }

    /// <summary>
    /// Clears the per-cast flags and resets the behaviour's animation state.
    /// </summary>
    private void InitData()
    {
        fishingData.IsDrawing = false;
        fishingBehavior?.InitAni();

        fishingData.IsCatchingFish = false;
        fishingData.IsCaughtFish = false;
        fishingData.IsShowRewardPanel = false;
    }

    /// <summary>
    /// 設置魚的權重接口的事件權重值（概率，擴大測試，算重量）
    /// </summary>
    /// <returns></returns>
    private void SetWeightIncEvent()
    {
        // A card level of 1 or more picks the per-level weight and damage multipliers at index
        // level minus one; level 0 zeroes both.
        fishingData.CardLevel = playerFishData.GetDataLevel(fishingData.curFishData.ID);
        if (fishingData.CardLevel > 0)
        {
            FishCard fish = _tables.TbFishCard[fishingData.curFishData.FishCardID];
            fishingData.WeightIncEvent = fish.WeightMagList[fishingData.CardLevel - 1];
            fishingData.CardDamageMag = fish.DamageMagList[fishingData.CardLevel - 1];
        }
        else
        {
            fishingData.WeightIncEvent = 0;
            fishingData.CardDamageMag = 0;
        }
        if (fishingData.IsNewItemFish())
        {
            fishingData.EventFishDamageMag = GContext.container.Resolve<PlayerData>().benefitsEventFishDamage;
        }
        else
            fishingData.EventFishDamageMag = 0;

        // Interpolates between MinScale and MaxScale by min(MaxWeightMag, WeightIncEvent) /
        // MaxWeightMag: with MaxWeightMag 2, WeightIncEvent 1, MinScale 0.8 and MaxScale 1.2 the
        // scale is 1.0; level 0 gives MinScale.
        _fishScale = (Mathf.Min(fishingData.curFishData.MaxWeightMag, fishingData.WeightIncEvent) / fishingData.curFishData.MaxWeightMag) * (fishingData.curFishData.MaxScale - fishingData.curFishData.MinScale) + fishingData.curFishData.MinScale;

    }

    /// <summary>
    /// 根據bot和人數比獲取算出機魚類型概率
    /// </summary>
    private void BotLuckBasicRandom()
    {
        TbGlobalConfig config = _tables.TbGlobalConfig;
        var botLuckBasic = config.BotLuckBasic[0] + playerFishData.InitBotLuck * config.BotLuckParam[0];
        var botLuckBasic2 = config.BotLuckBasic[1] + playerFishData.InitBotLuck * config.BotLuckParam[1];

        // A first weight near zero always uses SetFishBasic and a second weight near zero always
        // uses BotBasicRandom; otherwise a roll below the second weight chooses SetFishBasic, so
        // weights 1 and 3 give it 75%.
        if (botLuckBasic < 0.0001f)
        {
            SetFishBasic();
        }
        else if (botLuckBasic2 < 0.0001f)
        {
            BotBasicRandom();
        }
        else
        {
            float total = botLuckBasic + botLuckBasic2;
            float random = UnityEngine.Random.Range(0, total);
            if (random < botLuckBasic2)
            {
                SetFishBasic();
            }
            else
            {
                BotBasicRandom();
            }
        }
    }

    private void SetFishBasic()
    {
        // An active event item takes priority; otherwise collectingData may choose the fish, the
        // quality roll fills in when it did not, and ExtraDrop runs only on this non-event path.
        int eventFishId = GContext.container.Resolve<FishingEventData>().GetActivateItemId();
        if (eventFishId > 0)
        {
            fishingData.fishItem = GContext.container.Resolve<Tables>().GetItemData(eventFishId);
        }
        else
        {
            
        collectingData.GetFishByWeight();

        if(fishingData.fishItem == null)
        fishingData.fishItem = FishBasicRandom();
        
        collectingData.ExtraDrop();
        }
    }


    /// <summary>
    /// 隨機生成魚類型
    /// </summary>
    private cfg.Item FishBasicRandom()
    {

        TbGlobalConfig config = _tables.TbGlobalConfig;
        // Copies the config lists so a weekly MoreFish override for one quality does not change
        // the shared table.
        var fishLuckBasic_origin = new List<float>(config.FishLuckBasic);
        var fishLuckParam_origin = new List<float>(config.FishLuckParam);
        MoreFish weel = GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<MoreFish>();
        if (weel != null && weel.Quality > 0 && weel.Quality <= fishLuckBasic_origin.Count)
        {
            fishLuckBasic_origin[weel.Quality - 1] = weel.FishLuckBasic;
            fishLuckParam_origin[weel.Quality - 1] = weel.FishLuckParam;
        }
        var qualitys = new float[fishLuckBasic_origin.Count];
        float total = 0;
        for (int i = 0; i < fishLuckBasic_origin.Count; i++)
        {
            // Tier weight is base plus InitFishLuck times param; weights at or below 0.0001 are
            // left out of both the total and the walk.
            qualitys[i] = fishLuckBasic_origin[i] + playerFishData.InitFishLuck * fishLuckParam_origin[i];
            if (qualitys[i] > 0.0001f)
                total += qualitys[i];
        }
        // With weights [5,3,0,2] the total is 10, and a roll of 6 passes 5 and stops at 8,
        // choosing index 1; index stays 0 if nothing matches.
        float random = UnityEngine.Random.Range(0, total);
        float tempRandom = 0;
        int index = 0;
        for (int i = 0; i < fishLuckBasic_origin.Count; i++)
        {
            if (qualitys[i] > 0.0001f)
            {

                tempRandom += qualitys[i];
                if (random <= tempRandom)
                {
                    index = i;
                    break;
                }
            }
        }
        var temp = _curMapData.DropFishList[index].FishIDList;
        int fishID = UnityEngine.Random.Range(0, temp.Count);
        return _tables.GetItemData(temp[fishID]);

    }

    /// <summary>
    /// 根據後台配置的魚的等級概率隨機獲得魚
    /// </summary>
    private void BotBasicRandom()
    {
        // Each BotRandParam weight maps to the same position in the last DropFishList entry's
        // FishIDList; fishItem keeps its value when no entry is picked.
        TbGlobalConfig config = _tables.TbGlobalConfig;

        float total = config.BotRandParam.Sum();
        float random = UnityEngine.Random.Range(0, total);
        float tempRandom = 0;
        for (int i = 0; i < config.BotRandParam.Count; i++)
        {
            if (config.BotRandParam[i] > 0.0001f)
            {
                tempRandom += config.BotRandParam[i];
                if (random <= tempRandom)
                {
                    fishingData.fishItem = _tables.GetItemData(_curMapData.DropFishList[_curMapData.DropFishList.Count - 1].FishIDList[i]);
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Both data objects are reset before the roll. The fixed list is used while the angling count
    /// is below its size and the last map is the first map row, its entry chosen by the angling
    /// count; otherwise the bot and luck roll runs.
    /// </summary>
    public void GetFishByWeight()
    {
        fishingData.Reset();
        collectingData.Reset();

        if (playerFishData.GetAnglingCount() < _tables.TbFixedFishList.DataList.Count && (int)GContext.container.Resolve<PlayerData>().lastMapId == _tables.TbMapData.DataList[0].ID)
        {
            fishingData.fixedFishList = _tables.TbFixedFishList.DataList[playerFishData.GetAnglingCount()];
            fishingData.fishItem = _tables.GetItemData(fishingData.fixedFishList.FishID);

        }
        else
        {
            BotLuckBasicRandom();
        }

        // Falls back to fish 10111 when no item was chosen or it has no positive RedirectID.
        int fishid = 10111;
        if (fishingData.fishItem?.RedirectID > 0)
        {
            fishid = fishingData.fishItem.RedirectID;
        }
        ChangeFishData(fishid);
    }

    private async Task ChangeMapDataAsync(int id)
    {
        // MapId is set before any await, so a repeated request for the same map during loading
        // returns at once.
        if (fishingData.MapId == id) return;
        fishingData.MapId = id;
        GContext.container.Resolve<PlayerData>().SetCurrentMapId(id);
        // PlayBuffFx reads fishingData.MapId, which already holds the new id here.
        PlayBuffFx();
        _curMapData = _tables.TbMapData[id];
        fishingData.curMapData = _curMapData;
        fishingData.isMapBuff = GContext.container.Resolve<BuffDataCenter>().CheckMapBuff(id);

        await LoadMapByCurID();
        PlayBuffWeather();
    }

    /// <summary>
    /// Sets the claim flags from the item's SubType, plays the claim camera animation and shows the
    /// rod and line.
    /// </summary>
    private async Task CheckTargetBuff(int itemID)
    {

        Item item = _tables.GetItemData(itemID);
        fishingData.isAddTargetBuff = item.SubType == 4;
        fishingData.isAddPiggyBank = item.SubType == 22;
        fishingData.isAddBarginPack = item.SubType == 21;
        fishingData.isAwaitTargetBuff = true;
        if (fishingData.isAddTargetBuff)
        {
            GContext.container.Resolve<BuffDataCenter>().CheckTargetBuff();
        }

        //打開餌盒動畫
        fishingBehavior.cameraAnimator.SetTrigger("_pullingkeepsakeclaim");
        await Awaiters.Seconds(0.333f);

        //中間效果
        fishingBehavior.ShowRod(true);
        fishingBehavior.RodBehaviour.fishingLineRenderer.gameObject.SetActive(true);
        await Awaiters.Seconds(0.25f);

        // Polls until other code clears isAwaitTargetBuff; this method sets it to true and never
        // clears it.
        await Awaiters.Until(() =>
        {
            return !fishingData.isAwaitTargetBuff;
        });

        fishingData.isShowTargetPanel = true;
        // Target buffs and the piggy bank or bargain pack items open different popups; other items
        // open none.
        if (fishingData.isAddTargetBuff)
        {
            await UIManager.Instance.ShowUI(UITypes.HomeTargetBuffPopupPanel);
        }
        else if(fishingData.isAddPiggyBank || fishingData.isAddBarginPack)
        {
            await UIManager.Instance.ShowUI(UITypes.HomeGiftButtonPopupPanel);
        }
        await Awaiters.Seconds(2.5f);
    }

    private async Task LoadMapByCurID()
    {
        // Sends the enter_map event with the camp id and map name when the using block disposes
        // it.
        using (GEvent gameEvent = GEvent.GameEvent("enter_map"))
        {
            gameEvent.AddContent("camp_id", GContext.container.Resolve<CampData>().Id)
            .AddContent("map_name", _curMapData.Name);
        }  
        PlayEventBGMSound();
        // The previous prefab is released and its instance destroyed; fishingBehavior is cleared
        // so null-conditional calls do nothing until the new one is found.
        if (mapObjPrefab) UnityEngine.AddressableAssets.Addressables.Release(mapObjPrefab);
        if (_mapObj != null)
        {
            GameObject.DestroyImmediate(_mapObj);
            _mapObj = null;
            fishingBehavior = null;
        }
        GameObject prefab = await Addressables.LoadAssetAsync<GameObject>(_curMapData.EnvName).Task;
        mapObjPrefab = prefab;
 
            if (mapObjPrefab != null)
            {
                _mapObj = GameObject.Instantiate(mapObjPrefab);
                _light = _mapObj.transform.Find("Light");
                var switchEnv = _mapObj.transform.Find("Misc/switch");
                if (switchEnv != null && switchEnv.GetComponent<Weather>() == null)
                {
                    switchEnv.gameObject.AddComponent<Weather>();
                }
                // The map prefab must contain FishingPoint/FishingTool with a FishingBehaviorB;
                // the lines after it dereference the result.
                fishingBehavior = _mapObj.transform.Find("FishingPoint/FishingTool").GetComponent<FishingBehaviorB>();
                fishingBehavior.fishCome.LoadSplines(_curMapData.Splines);
                fishingBehavior.gameObject.SetActive(true);
                fishingBehavior.Init();
                // The camera is parked on the first frame of Preparing01 at speed 0 until
                // ShowNewMap or OnCameraSpeedEvent sets a speed.
                fishingBehavior.cameraAnimator.Play("Preparing01", -1, 0);
                fishingBehavior.cameraAnimator.speed = 0f;
                if (fishingData.fishRodData != null)
                {
                    LoadingScreen.SetProgress(0.95f);
                    await InitFishRodAsync();
                }

                fishingBehavior?.OnFishingEnable();
                // A fish is rolled as soon as a map loads, so every map change starts a new fish.
                GetFishByWeight();
                if (fishingData.isMapBuff == true)
                {
                    await GameCore.UIManager.Instance.ShowUI(UITypes.UnlockNewMapPopupPanel);
                    fishingBehavior.cameraAnimator.Play("EnterMap", -1, 0);
                }
                GContext.Publish(new EndTransition());
            }
            else
            {
                UnityEngine.Debug.LogError("加载地图::" + _curMapData.EnvName + " 失败,没有资源");
            }
        }

    private async Task InitFishRodAsync()
    {
        await fishingBehavior?.InitFishRodAsync(fishingData.fishRodData);
    }

    /// <summary>
    /// Sets the animator speed, waits the configured rod entry delay, then shows the rod and hand.
    /// </summary>
    private async void OnCameraSpeedEvent(float speed)
    {

        fishingBehavior.cameraAnimator.speed = speed;
        await Awaiters.Seconds(fishingData.fishingBehaviorConf.rodEnterMapDelay);

        fishingBehavior?.RodBehaviour.gameObject.SetActive(true);

        GContext.Publish(new ShowHandEvent() { isShow = true });
    }



    /// <summary>
    /// Seconds between invited-list refreshes, counted the same way as the leaderboard timer.
    /// </summary>
    private int friendUpdate = 1800;
    private float friendUpdateTime = 0;
    public void ResetWaitForUpdateInvitedListCount(float waitTime)
    {
        friendUpdateTime = friendUpdate - waitTime;
    }

    /// <summary>
    /// Counts elapsed frame time and refreshes the invited-list count each time it reaches
    /// friendUpdate, then starts over from zero.
    /// </summary>
    private void FriendUpdate()
    {
        friendUpdateTime += Time.deltaTime;
        if (friendUpdateTime >= friendUpdate)
        {
            friendUpdateTime = 0;
            GContext.container.Resolve<FriendService>().GetInvitedListCount();
        }
    }

    /// <summary>
    /// Counts elapsed frame time and refetches rank and friend data each time it reaches
    /// leadboardUpdate, then starts over from zero.
    /// </summary>
    private void LeadboardUpdate()
    {
        leadboardUpdateTime += Time.deltaTime;
        if (leadboardUpdateTime >= leadboardUpdate)
        {
            leadboardUpdateTime = 0;
            GContext.container.Resolve<FishingEventData>().GetRankData();
            GContext.container.Resolve<FriendService>().GetFriendData();
        }
    }

    private void Update()
    {
        if (_tables == null)
            return;
        LeadboardUpdate();
        FriendUpdate();
    }
    /// <summary>
    /// Acts only when a new item effect turned on darkness; it clears the flag, publishes weather
    /// state 2 and optionally restores the BGM.
    /// </summary>
    public void SetWeather(bool changeSound = true)
    {
        if (fishingData.isWeather)
        {
            fishingData.isWeather = false;
            GContext.Publish(new WeatherEvent() { State = 2 });
            if(changeSound)
            PlayEventBGMSound();
        }

    }
    /// <summary>
    /// A darkness buff on the current map swaps the map BGM for the rain track.
    /// </summary>
    public void PlayEventBGMSound()
    {
        if (GContext.container.Resolve<BuffDataCenter>().IsDarkness(fishingData.MapId))
        {
            GContext.Publish(new Game.EventBGMSound("BGM_Rain", 0f));
        }
        else
        {
            GContext.Publish(new Game.EventBGMSound(_curMapData.BGM, 0f));
        }

    }

    public void SetMapShow(bool show)
    {
        if (_mapObj != null)
        {
            _mapObj.SetActive(show);
        }
    }



    private void Awake()
    {
        // 设置帧率为60
        Application.targetFrameRate = 60;
    }

    private Dictionary<string, GameObject> BuffSceneFx = new Dictionary<string, GameObject>();
    /// <summary>
    /// Only the cached effect whose key matches this map's buff effect stays active; a missing
    /// effect is loaded once, and isLoadBuffFxIng stops a second load from starting while one is
    /// pending.
    /// </summary>
    private async void PlayBuffFx()
    {
        string fxName = GContext.container.Resolve<BuffDataCenter>().GetSceneFx(fishingData.MapId);
        foreach (var item in BuffSceneFx)
        {
            item.Value.SetActive(item.Key == fxName);
        }
        if (!isLoadBuffFxIng && !string.IsNullOrEmpty(fxName) && !BuffSceneFx.ContainsKey(fxName))
        {
            isLoadBuffFxIng = true;
            var asset = await Addressables.InstantiateAsync(fxName, transform, false, true).Task;
            BuffSceneFx[fxName] = (asset);
            isLoadBuffFxIng = false;
        }
    }

    private bool isLoadBuffFxIng = false;
    /// <summary>
    /// Weather state 1 when the map is in darkness, 2 otherwise, followed by the matching BGM.
    /// </summary>
    private void PlayBuffWeather()
    {
        bool isDark = GContext.container.Resolve<BuffDataCenter>().IsDarkness(fishingData.MapId);
        GContext.Publish(new WeatherEvent() { State = isDark ? 1 : 2 });
        PlayEventBGMSound();
    }


    private GameObject newItemFx;

    /// <summary>
    /// Teardown happens in StopAsync; this override has an empty body.
    /// </summary>
    protected override void OnDestroy()
    {

    }

    /// <summary>
    /// Frees the new item effect and returns to the map BGM.
    /// </summary>
    private  void ReleaseNewItemFx()
    {
        if (newItemFx != null)
        {
            Addressables.ReleaseInstance(newItemFx);
            newItemFx = null;
        }
        GContext.Publish(new Game.EventBGMSound(_curMapData.BGM, 0f));
    }

    /// <summary>
    /// Type 0 waits the delay, then may start darkness, spawn the effect and play audio, with
    /// "None" meaning skip; type 1 only frees the effect, and any other type also restores the map
    /// BGM.
    /// </summary>
    private  async void PlayNewItemFx(PlayNewItemFxEvent e)
    {
        if (e.type == 0)
        {
            await Awaiters.Seconds(e.PerformanceDelay);
            if (e.IsDarkness)
            {
                GContext.Publish(new WeatherEvent() { State = 1 });
                fishingData.isWeather = true;
            }
            if (!string.IsNullOrEmpty(e.fxName)&&e.fxName != "None")
            {
                var asset = await Addressables.InstantiateAsync(e.fxName, transform, false, true).Task;
                newItemFx = asset;
            }
            if (!string.IsNullOrEmpty(e.audioName) && e.audioName != "None")
            {
                GContext.Publish( new Game.EventBGMSound(e.audioName, 0f));
            }

        }
        else
        {
            if (e.type == 1)
            {
                if (newItemFx != null)
                {
                    Addressables.ReleaseInstance(newItemFx);
                    newItemFx = null;
                }
            }
            else
            {
                ReleaseNewItemFx();
            }
        }

    }

    /// <summary>
    /// Replays the current map's BGM on request.
    /// </summary>
    private void OnEventMainBGM(EventMainBGM e)
    {
        GContext.Publish(new Game.EventBGMSound(_curMapData.BGM, 0f));
    }

}
