/*
 * Runs a timed fishing duel against a list of robot opponents. StartAsync replaces the registered
 * fishing and collecting data, subscribes to game events, sets the equipped rod, loads the duel
 * map and rolls the first fish. After a short delay it shows the duel UI and starts a countdown
 * whose per-tick callback replays the manager's robot records step by step. Meanwhile the player's
 * state changes fill in one duel record per attempt. When the countdown ends, StopTimer waits for
 * any catch in progress, sums the winning robot points, sends the data and switches to the reward
 * panel.
 */
using asap.core;
using asap.playfab.async;
using cfg;
using GameCore;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public class FishingDuelAct : AGameAct
{
    private Tables _tables;
    private FishingBehaviorB fishingBehavior;
    /// <summary>
    /// Copied into fishingData during StartAsync, so changing it later has no effect on the running
    /// duel.
    /// </summary>
    public float BottleOpenDelay = 1.95f;
    private MapData _curMapData;
    private GameObject _mapObj;
    private GameObject mapObjPrefab;
    /// <summary>
    /// Id of the rod currently applied; ChangeRodData compares against it and does nothing for the
    /// same id.
    /// </summary>
    private int _rodId;
    public Item swimItem;
    /// <summary>
    /// Display scale for the current fish, computed in SetWeightIncEvent and passed to
    /// InitFishAsync in LoadFishList.
    /// </summary>
    private float _fishScale;

    //雨滴特效
    private GameObject Raindrop;

    //渔具数据
    private PlayerFishData playerFishData;

    private FishingData fishingData;
    private CollectingData collectingData;

    /// <summary>
    /// Holds every event subscription made in StartAsync; StopAsync disposes it so no handler
    /// outlives the act.
    /// </summary>
    protected CompositeDisposable disposables = new CompositeDisposable();

    private EventFishingDuelArea eventFishingDuelArea;

    FishingDuelManager FDM;
    /// <summary>
    /// Countdown length in seconds; the default is overwritten from eventSoloConfig.EventTime in
    /// StartAsync.
    /// </summary>
    float allTime = 20;
    /// <summary>
    /// Record for the player's current attempt; it is first created in GetUI and replaced in
    /// SetFishingTime after each finished attempt.
    /// </summary>
    DuelFishingData curDuelFishingData;
    /// <summary>
    /// True when the last attempt succeeded, so the next silence time excludes the 5 seconds spent
    /// on the reward display.
    /// </summary>
    bool preWin;
    /// <summary>
    /// Start of the current phase, either silence or fishing; each phase end measures from it and
    /// then moves it forward.
    /// </summary>
    DateTime LastRecordedTime;
    /// <summary>
    /// Set 5 seconds after a successful catch and cleared on any state change; StopTimer waits on
    /// it so the final reward can finish showing.
    /// </summary>
    bool isSettle;
    private Timer timer;

    public override async Task<bool> StartAsync()
    {
        _tables = GContext.Resolve<Tables>();
        // The old instances are unregistered first so that later Resolve calls return this duel's
        // fresh data, not a previous act's.
        GContext.container.Unregister<CollectingData>();
        GContext.container.Unregister<FishingData>();
        fishingData = new FishingData();
        await fishingData.Init();
        fishingData.BottleOpenDelay = BottleOpenDelay;
        fishingData.IsFree = fishingData.IsDuel = true;
        GContext.container.RegisterInstance(fishingData);
        collectingData = new CollectingData();
        collectingData.fishingData = fishingData;
        GContext.container.RegisterInstance(collectingData);
        
        FDM = GContext.Resolve<FishingDuelManager>();

        FDM.FishBasicRandom();
        allTime = FDM.eventSoloConfig.EventTime;
        GContext.OnEvent<LoadFishListEvent>().Subscribe(e => LoadFishListEvent(e)).AddTo(disposables);
        GContext.OnEvent<PlayerRaindropEvent>().Subscribe(e =>
        {
            PlayerRaindrop(e.FxWaterSplash);
        }).AddTo(disposables);
        // 更新钓鱼状态
        GContext.OnEvent<ResetFishingStatusEvent>().Subscribe(e =>
        {
            ResetFishingStatus(e.restart);
        }).AddTo(disposables);
        // The handler completes e.source only after the rod has changed, so a publisher that
        // awaits that source resumes once the new rod model is ready.
        GContext.OnEvent<ActChangeRodDataEvent>().Subscribe(async e =>
        {
            await ChangeRodData(e.rodId);
            e.source?.SetResult(true);
        }).AddTo(disposables);
        GContext.OnEvent<RestartShowHomeUIEvent>().Subscribe(e =>
        {
            eventFishingDuelArea.SetDownPanel(true);
        }).AddTo(disposables);
        FDM.eventAggregator.GetEvent<FishingChangeStateEvent>().Subscribe(OnFishingChangeStateEvent).AddTo(disposables);

        playerFishData = GContext.Resolve<PlayerFishData>();
        // The rod is chosen before the map loads, because LoadMapByCurID only initialises the rod
        // model when fishingData.fishRodData is non-null.
        SetRodData(GContext.Resolve<PlayerData>().equipRodID);
        await ChangeMapDataAsync(FDM.duelData.mapId);
        InitData();
        // The rod stays hidden until ShowNewMap turns it back on.
        fishingBehavior?.RodBehaviour.gameObject.SetActive(false);
        GContext.Publish(new ShowHandEvent());
        // GetUI is async void and not awaited, so StartAsync returns before the duel UI and timer
        // exist.
        GetUI();
        return await base.StartAsync();
    }

    private async void StopTimer()
    {
        // If a catch is still in progress, the clock shows zero and the method waits until the
        // catch ends or the post-success settle window has passed.
        if (fishingData.IsCatchingFish)
        {
            eventFishingDuelArea.SetTime(new TimeSpan());
            await Awaiters.Until(() => !fishingData.IsCatchingFish || isSettle);
        }

        int enermyPTS = 0;
        var list = FDM.robotInfos;
        // Setting the count to the full list length also stops any further robot replay in the
        // timer callback.
        FDM.robotInfoCount = list.Count;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isWin)
            {
                enermyPTS += list[i].point;
            }
        }
        FDM.enermyPTS = enermyPTS;
        FDM.SendFishingData();

        // These three events end any fishing in progress before the duel UI is torn down.
        IsCancelledEvent isCancelledEvent = new IsCancelledEvent();
        GContext.Publish(isCancelledEvent);
        ResetFishingStatusEvent resetFishingStatusEvent = new ResetFishingStatusEvent();
        GContext.Publish(resetFishingStatusEvent);
        GContext.Publish(new IsRecastEvent());

        UIManager.Instance.DestroyUI(UITypes.FishingPanel);
        GContext.Publish(new Game.OnSoundStateEvent(0));
        UIManager.Instance.DestroyUI(UITypes.EventFishingDuelArea);
        await UIManager.Instance.ShowUI(UITypes.EventFishingDuelRewardPanel);
        UIManager.Instance.DestroyUI(UITypes.FishingRewardPanel);
    }

    private void OnFishingChangeStateEvent(FishingChangeStateEvent state)
    {
        var newState = state.fishState;
        // Any new state cancels the settle flag; only the delay started by a success sets it
        // again.
        isSettle = false;
        switch (newState)
        {
            case FishingChangeState.StartFishing:
                SetSlienceTime();
                break;
            case FishingChangeState.FishingSuccess:
                curDuelFishingData.isWin = true;
                // The 5 seconds match the AwaitSettle delay and the 5 seconds SetSlienceTime later
                // subtracts.
                curDuelFishingData.rewardTime = 5;
                curDuelFishingData.point = state.point;
                curDuelFishingData.fishItemId = fishingData.fishItem.ID;
                FDM.AddScore(state.point);
                // This must come after the record's fields are filled, since SetFishingTime
                // replaces curDuelFishingData with a new record.
                SetFishingData();
                preWin = true;
                AwaitSettle();
                break;
            case FishingChangeState.FishingFail:
                curDuelFishingData.isWin = false;
                curDuelFishingData.rewardTime = 0;
                SetFishingData();
                preWin = false;
                break;
        }
    }

    private async void AwaitSettle()
    {
        // Nothing cancels this delay, so it sets isSettle 5 seconds after the success, whatever
        // happens in between.
        await Awaiters.Seconds(5);
        isSettle = true;
    }
    private void SetFishingData()
    {
        curDuelFishingData.fishItemId = fishingData.fishItem.ID;
        Debug.Log("duel fishSequence player: " + fishingData.curFishData.Quality);
        SetFishingTime();
    }
    /// <summary>
    /// Silence is the time from the last phase end (or timer start) to the start of fishing. For
    /// example, a success ends at 30 s and the next fishing starts at 42 s: silence is 12, minus 5
    /// for the reward gives 7. A gap of 3 would become 0.
    /// </summary>
    private void SetSlienceTime()
    {
        curDuelFishingData.slienceTime = (int)(ZZTimeHelper.UtcNow() - LastRecordedTime).TotalSeconds;
        LastRecordedTime = ZZTimeHelper.UtcNow();
        // Casting time is measured with DateTime.UtcNow against the cast time held by fishingData,
        // not with ZZTimeHelper.
        curDuelFishingData.castingTime = (int)(DateTime.UtcNow - fishingData.LastCastingTime).TotalSeconds;
        if (preWin)
        {
            curDuelFishingData.slienceTime -= 5;
            if (curDuelFishingData.slienceTime < 0)
            {
                curDuelFishingData.slienceTime = 0;
            }
        }
    }
    /// <summary>
    /// Fishing time runs from the StartFishing mark to this success or failure. The mark then moves
    /// on so the next silence starts here, and a blank record is taken for the next attempt.
    /// </summary>
    private void SetFishingTime()
    {
        curDuelFishingData.fishingTime = (int)(ZZTimeHelper.UtcNow() - LastRecordedTime).TotalSeconds;
        LastRecordedTime = ZZTimeHelper.UtcNow();
        curDuelFishingData = FDM.NewDuelFishingData();
    }
    public async Task ShowNewMap()
    {
        fishingBehavior?.RodBehaviour.gameObject.SetActive(true);
        // The animator speed is set to 1 here, before the rod and duel area are shown.
        fishingBehavior.cameraAnimator.speed = 1;

        GContext.Publish(new ShowHandEvent { isShow = true });

        // The panel is stored for StartTimer and the state handlers; until it exists the timer
        // shows no time and replays no robots.
        eventFishingDuelArea = (await UIManager.Instance.ShowUI(UITypes.EventFishingDuelArea)).GetComponent<EventFishingDuelArea>();
    }
    private void LoadFishListEvent(LoadFishListEvent e)
    {
        LoadFishList(e.isShow);
    }
    private async void GetUI()
    {
        // A realtime half-second pause before creating the first record, showing the map UI and
        // starting the countdown.
        await Awaiters.SecondsRealtime(0.5f);
        curDuelFishingData = FDM.NewDuelFishingData();
        await ShowNewMap();
        StartTimer();
    }

    /// <summary>
    /// 开始定时器
    /// </summary>
    private void StartTimer()
    {
        // When the panel is missing this whole-second span is never shown; otherwise the remaining
        // time is recomputed from endTime.
        var span = new TimeSpan(0, 0, 0, (int)allTime);
        LastRecordedTime = ZZTimeHelper.UtcNow();
        DateTime endTime = ZZTimeHelper.UtcNow().AddSeconds(allTime);
        if (eventFishingDuelArea != null)
        {
            span = endTime - ZZTimeHelper.UtcNow();
            eventFishingDuelArea.SetTime(span);
        }
        // Elapsed value at which the next robot step is due; each step adds that step's duration
        // from the record.
        float oldElapsed = 0;
        var list = FDM.robotInfos;
        // The replay restarts at the first robot record; list[0] is read directly.
        FDM.robotInfoCount = 0;
        DuelFishingData robotInfo = list[FDM.robotInfoCount];
        int state = 0;
        // The countdown runs for allTime minus one second and calls StopTimer when done; the
        // callback redraws the remaining time on every tick.
        timer = this.AttachTimer(allTime - 1, StopTimer, (elapsed) =>
        {
            span = endTime - ZZTimeHelper.UtcNow();
            if (eventFishingDuelArea != null)
            {
                eventFishingDuelArea.SetTime(span);
            }
            if (list.Count > FDM.robotInfoCount && eventFishingDuelArea != null && robotInfo != null)
            {
                // Ticks before the due time do nothing, so each robot step waits out the previous
                // step's duration.
                if (oldElapsed > elapsed)
                {
                    return;
                }
                // States 0 to 2 show the robot idle, fishing, then finished. Example with
                // slienceTime 4, fishingTime 6, rewardTime 5 and a win: idle at 0, fishing at 4,
                // end with points at 10. At 15 state 3 falls through to load the next record,
                // which shows idle on the next tick.
                if (state == 0)
                {
                    state = 1;
                    eventFishingDuelArea.SetNotFish();
                    oldElapsed += robotInfo.slienceTime;
                    return;
                }
                else if (state == 1)
                {
                    state = 2;
                    eventFishingDuelArea.RobotStartFish(robotInfo.fishItemId);
                    oldElapsed += robotInfo.fishingTime;
                    return;
                }
                else if (state == 2)
                {
                    state = 3;
                    // Advancing the count here means the next record is taken on a loss right
                    // away, and on a win only after the reward time.
                    FDM.robotInfoCount++;
                    if(robotInfo.isWin)
                    {
                        eventFishingDuelArea.RobotEndFish(robotInfo.fishItemId, robotInfo.point);
                        oldElapsed += robotInfo.rewardTime;
                        return;
                    }
                    else
                    {
                        // A lost attempt shows zero points and then falls through so the next
                        // record starts in the same tick.
                        eventFishingDuelArea.RobotEndFish(robotInfo.fishItemId, 0);
                    }
                }
                if (list.Count > FDM.robotInfoCount)
                {
                    robotInfo = list[FDM.robotInfoCount];
                }
                else
                {
                    robotInfo = null;
                }
                state = 0;
            }

        }, false, true);
    }
    public override async Task StopAsync()
    {
        // Setting allTime to 0 and disposing the subscriptions stop further duel events from
        // reaching this act.
        allTime = 0;
        disposables?.Dispose();
        UnityEngine.Object.DestroyImmediate(_mapObj);
        _mapObj = null;

        if (mapObjPrefab)
        {
            Addressables.Release(mapObjPrefab);
            mapObjPrefab = null;
        }

        // 释放雨滴特效
        if (Raindrop != null)
        {
            Addressables.ReleaseInstance(Raindrop);
            Raindrop = null;
        }

        GContext.container.Unregister<CollectingData>();
        GContext.container.Unregister<FishingData>();
        // The tiers are read before the panel is shown and the act stops, then compared
        // afterwards. SetRankTierChange gets whether the earlier tier was higher, together with
        // the earlier data.
        EventSolomain beforeSolomain = FDM.beforeSolomain;
        EventSolomain eventSolomain = FDM.eventSolomain;
        await UIManager.Instance.ShowUI(UITypes.EventFishingDuelPanel);
        await base.StopAsync();
        if(beforeSolomain.RankTier != eventSolomain.RankTier)
        {
            GContext.Resolve<FishingEventData>().SetRankTierChange(beforeSolomain.RankTier > eventSolomain.RankTier, beforeSolomain);
        }
    }

    /// <summary>
    /// 更新钓鱼状态
    /// </summary>
    private void ResetFishingStatus(bool restart = false)
    {
        // The rain effect is hidden but kept so PlayerRaindrop can reuse it.
        if (Raindrop != null)
        {
            Raindrop.SetActive(false);
        }

        fishingBehavior.GetFish.gameObject.SetActive(true);
        fishingBehavior?.RodBehaviour.fishingLineRenderer.gameObject.SetActive(false);
        fishingBehavior?.RodReset();
        fishingBehavior?.CameraReset(false);
        // The next fish is rolled and its model loaded before the flags are cleared and the rod is
        // prepared for casting.
        GetFishByWeight();
        InitData();
        fishingBehavior?.PrepareFishing();
        fishingBehavior?.SetShowRod(!fishingData.IsHideRod);
    }
    public async void PlayerRaindrop(string fxName)
    {
        // An effect with a different name is released. One with the same name is reused, since the
        // instance's name is set to fxName below.
        if (Raindrop != null && Raindrop.name != fxName)
        {
            Addressables.ReleaseInstance(Raindrop);
            Raindrop = null;
        }

        if (Raindrop == null)
        {
            var go = await Addressables.InstantiateAsync(fxName, transform).Task;
            Raindrop = go;
            if (Raindrop != null)
            {
                // Parenting to the main camera keeps the effect in view. The identity local
                // rotation lines it up with the camera.
                Raindrop.name = fxName;
                //父类型为摄像机
                Raindrop.transform.SetParent(Camera.main.transform);
                //让特效不受影响
                Raindrop.transform.localRotation = Quaternion.identity;
            }

        }
        if (Raindrop != null)
        {
            // Turning the object off and on re-triggers the effect each time it is requested.
            Raindrop.SetActive(false);
            Raindrop.SetActive(true);
        }
    }

    private void SetRodData(int id)
    {
        _rodId = id;
        // The id must exist in TbRodData. The change event goes out after fishingData holds the
        // new rod.
        RodData rodData = _tables.TbRodData[id];
        fishingData.SetRodData(rodData);
        GContext.Publish(new Game.ChangeRodDataEvent(_rodId));
    }

    private async Task ChangeRodData(int id)
    {
        if (_rodId == id)
            return;
        SetRodData(id);
        await InitFishRodAsync();
        GContext.Publish(new Game.EventFishingSound(SoundType.audio_fishing_switchrod));
    }

    /// <summary>
    /// Makes the looked-up fish the only entry in the eat list, which LoadFishList then consumes.
    /// </summary>
    private void ChangeFishData(int id)
    {
        FishData fishData = _tables.TbFishData[id];
        fishingData.ChangeFishData(fishData);
        fishingData.fishEatDataList = new List<FishData>()
        {
            fishingData.curFishData
        };
        LoadFishList();
    }
    private void LoadFishList(bool isShow = false)
    {
        // With an empty eat list only this reset happens and no fish is loaded.
        fishingData.UIEatHpPercent = -1;
        if (fishingData.fishEatDataList.Count > 0)
        {
            FishData fish = fishingData.fishEatDataList[0];
            fishingData.curFishData = fish;
            List<float> fishStats = _tables.TbFishStatsConfig.StrengthToScale;
            fishingData.StrengthToScale = new List<float>();
            fishingData.StrugglingPower = fish.StrugglingPower;
            fishingData.Speed = fish.Speed;
            fishingData.Vigilance = fish.Vigilance;//鱼警惕

            // Entries 0 and 1 of the config are the lower and upper bounds, and 2 to 5 are
            // multipliers. For example, power 10 with [1,5,0.2,0.3,0.4,0.6] gives 2, 3, 4 and 6,
            // which clamp to 2, 3, 4 and 5.
            for (int j = 0; j < 4; j++)
            {
                float Str = fishingData.StrugglingPower * fishStats[j + 2];
                fishingData.StrengthToScale.Add(Mathf.Clamp(Str, fishStats[0], fishStats[1]));
            }
            List<float> VigilanceToTime = _tables.TbFishStatsConfig.VigilanceToTime;
            // The config gives bounds at indices 0 and 1, and an offset and factor at 2 and 3. For
            // example, with [1,8,10,0.5] and vigilance 4, the result is (10−4)×0.5 = 3.
            float fishVigilanceToTime = (VigilanceToTime[2] - fishingData.Vigilance) * VigilanceToTime[3];
            fishingData.FishVigilanceToTime = Mathf.Clamp(fishVigilanceToTime, VigilanceToTime[0], VigilanceToTime[1]);

            // This must run before InitFishAsync because it computes _fishScale.
            SetWeightIncEvent();

            fishingBehavior?.InitFishAsync(fishingData.curFishData.Fbx, _fishScale, isShow);

            // The loaded fish is removed from the head of the list, so each call consumes one
            // entry.
            fishingData.fishEatDataList.RemoveAt(0);

            GContext.Publish(new OnFishChangeEvent());
        }
    }
    private void InitData()
    {
        fishingData.IsDrawing = false;
        fishingBehavior?.InitAni();
        fishingData.IsCatchingFish = false;
        fishingData.IsCaughtFish = false;
        fishingData.IsShowRewardPanel = false;
    }
    private void SetWeightIncEvent()
    {
        // A card level of at least 1 indexes the card lists from zero. Level 0 or below gives no
        // weight or damage bonus.
        fishingData.CardLevel = playerFishData.GetDataLevel(fishingData.curFishData.ID);
        if (fishingData.CardLevel > 0)
        {
            FishCard card = _tables.TbFishCard[fishingData.curFishData.FishCardID];
            fishingData.WeightIncEvent = card.WeightMagList[fishingData.CardLevel - 1];
            fishingData.CardDamageMag = card.DamageMagList[fishingData.CardLevel - 1];
        }
        else
        {
            fishingData.WeightIncEvent = 0;
            fishingData.CardDamageMag = 0;
        }
        if (fishingData.IsNewItemFish())
        {
            PlayerData playerData = GContext.Resolve<PlayerData>();
            fishingData.EventFishDamageMag = playerData.benefitsEventFishDamage;
        }
        else
        {
            fishingData.EventFishDamageMag = 0;
        }
        // The scale rises linearly from MinScale to MaxScale as the weight bonus approaches
        // MaxWeightMag, capped there. For example, a bonus of 0.5, MaxWeightMag 2, MinScale 1 and
        // MaxScale 1.6 give 0.25×0.6+1 = 1.15.
        _fishScale = Mathf.Min(fishingData.curFishData.MaxWeightMag, fishingData.WeightIncEvent) / fishingData.curFishData.MaxWeightMag
            * (fishingData.curFishData.MaxScale - fishingData.curFishData.MinScale)
            + fishingData.curFishData.MinScale;
    }

    private Item FishBasicRandom()
    {
        var quality = FDM.GetPlayerFishQuality();

        // A quality of -1 means the manager fixed none, so one is rolled from weights.
        if (quality == -1)
        {
            // GetRange returns a new list, so boosting its weights leaves the global config
            // unchanged.
            List<float> randomList = _tables.TbGlobalConfig.FishLuckBasic.GetRange(0, 5);
            if (FDM.MoreFishParam != null)
            {
                var moreFishParam = FDM.MoreFishParam;
                fishingData.FishDamageMag = 1 + moreFishParam.Damage;
                var quailitys = moreFishParam.Quality;
                for (int j = 0; j < quailitys.Count; j++)
                {
                    // Qualities are 1-based here. For example, weights [50,30,15,4,1] with
                    // qualities [4,5] and luck 1 become [50,30,15,8,2], with a sum of 105.
                    randomList[quailitys[j] - 1] *= 1 + moreFishParam.FishLuckParam;
                }
            }
            var sum = Enumerable.Sum(randomList);
            quality = FDM.FishQualityRandom(randomList, sum);
        }
        // The rolled quality indexes the map's drop lists, and one fish is then picked from that
        // list with equal chance.
        List<int> dropFishList = _curMapData.DropFishList[quality].FishIDList;
        int i = UnityEngine.Random.Range(0, dropFishList.Count);
        return cfg.TablesExtensions.GetItemData(_tables, dropFishList[i]);
    }
    public void GetFishByWeight()
    {
        fishingData.Reset();
        fishingData.fishItem = FishBasicRandom();
        // The fish data id falls back to 10111 unless the rolled item has a positive RedirectID.
        int redirectID = 10111;
        if (fishingData.fishItem?.RedirectID > 0)
        {
            redirectID = fishingData.fishItem.RedirectID;
        }
        ChangeFishData(redirectID);
    }
    /// <summary>
    /// 切换地图
    /// </summary>
    private async Task ChangeMapDataAsync(int id)
    {
        // Loading the map already set in fishingData does nothing, including no toast.
        if (fishingData.MapId == id)
            return;
        fishingData.MapId = id;
        _curMapData = _tables.TbMapData[id];
        string text = LocalizationMgr.GetText(_curMapData.Name_l10n_key);
        ToastPanel.Show(LocalizationMgr.GetFormatTextValue("UI_ToastPanel_76", text));

        fishingData.curMapData = _curMapData;
        //水魔加buff
        fishingData.isMapBuff = GContext.Resolve<BuffDataCenter>().CheckMapBuff(id);
        await LoadMapByCurID();
    }

    /// <summary>
    /// 通过Id加载地图
    /// </summary>
    private async Task LoadMapByCurID()
    {
        using (var ev = GEvent.GameEvent("enter_map"))
        {
            ev.AddContent("vip_level", (int)GContext.Resolve<PlayerData>().vip)
                  .AddContent("camp_id", GContext.Resolve<CampData>().Id)
                  .AddContent("map_name", _curMapData.Name);
        }

        PlayEventBGMSound();
        // The previous prefab is released and the old map destroyed before the new one loads. The
        // behaviour reference is dropped because it belonged to the destroyed map.
        if (mapObjPrefab)
        {
            Addressables.Release(mapObjPrefab);
        }

        if (_mapObj != null)
        {
            UnityEngine.Object.DestroyImmediate(_mapObj);
            _mapObj = null;
            fishingBehavior = null;
        }
        var handel = Addressables.LoadAssetAsync<GameObject>(_curMapData.EnvName);
        mapObjPrefab = await handel.Task;
        if (mapObjPrefab != null)
        {
            _mapObj = GameObject.Instantiate(mapObjPrefab);

            var switchTf = _mapObj.transform.Find("Misc/switch");
            // A Weather component is added to the map's switch object if it has none.
            if (switchTf != null && switchTf.GetComponent<Weather>() == null)
            {
                switchTf.gameObject.AddComponent<Weather>();
            }


            fishingBehavior = _mapObj.transform.Find("FishingPoint/FishingTool").GetComponent<FishingBehaviorB>();

            fishingBehavior.fishCome.LoadSplines(_curMapData.Splines);

            fishingBehavior.gameObject.SetActive(true);
            fishingBehavior.Init();
            // The camera starts its Preparing01 animation from the beginning.
            fishingBehavior.cameraAnimator.Play("Preparing01", -1, 0);
            if (fishingData.fishRodData != null)
            {
                await InitFishRodAsync();
            }
            fishingBehavior?.OnFishingEnable();
            // The first fish is rolled only after the rod and behaviour are ready, and the
            // transition ends afterwards.
            GetFishByWeight();
            GContext.Publish(new EndTransition());
        }
        else
        {
            // On a failed load no fish is rolled and EndTransition is not published.
            Debug.LogError("加载地图::" + _curMapData.EnvName + " 失败,没有资源");
        }
    }
    private async Task InitFishRodAsync()
    {
        await fishingBehavior?.InitFishRodAsync(fishingData.fishRodData);
    }

    public void PlayEventBGMSound()
    {
        GContext.Publish(new Game.EventBGMSound(_curMapData.BGM));
    }
    protected override void OnDestroy()
    {
    }
}
