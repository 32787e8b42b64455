/*
 * Runs the aquarium fish-hunting mini game. StartAsync picks an opponent: a random robot with a
 * scripted FishHuntInit row for the first rounds, otherwise a server fetch that falls back to a
 * random robot. It then loads shared mutant assets and effect prefabs, and EnterMapScene
 * instantiates the aquarium, spawns and scales fish and shows the hunting panel. A
 * ChangeSmallGameTargetEvent swaps the opponent mid-act, rebuilding the aquarium under a cloud
 * transition. Shooting relies on Target() having cached the aimed fish in targetMovement before
 * OnShoot and OnShooted run, and StopAsync releases the Addressables assets and instances the act
 * loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using cfg;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using GameCore;
using DG.Tweening;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

public class ShooterFishAct : asap.core.AGameAct
{

    /// <summary>
    /// Holds the fetched opponent aquarium (serverData, MapId); a new one is created and registered
    /// in the container on every StartAsync.
    /// </summary>
    private AquariumShooterFishManager AM;
    private CompositeDisposable disposables;
    private GameObject aquarium;
    private Tables _tables;
    private AquariumInit aquariumInit;
    /// <summary>
    /// Placeholder fish models keyed by item Quality minus one (quality 1 uses key 0);
    /// EnterMapScene fills it lazily and keeps it across opponent changes so each quality loads
    /// once, and InitFish hands it to the fish manager.
    /// </summary>
    private Dictionary<int, GameObject> fishUnDownloadAlter = new Dictionary<int, GameObject>();
    private Material mutantMaterial;
    private GameObject fxLeftEye;
    private GameObject fxRightEye;
    /// <summary>
    /// Effect prefabs keyed by their Addressables address; the whole map is passed to the camera
    /// manager on each shot.
    /// </summary>
    private Dictionary<string, GameObject> fx_hunt_prefab = new Dictionary<string, GameObject>();
    private AquariumFishController aquariumFishController;
    /// <summary>
    /// Opponent whose aquarium is shown; ChangeSmallGameTargetEvent puts it back into
    /// SmallGameData.opponentData when a switch fails.
    /// </summary>
    private OpponentItemData localOpponentItemData;
    /// <summary>
    /// Set only by Target(); OnShoot and OnShooted act on this fish, so Target must be called
    /// first.
    /// </summary>
    private FishMovement targetMovement;
    private EventFishHuntingPanel eventFishHuntingPanel;

    [Header("General Settings")]
    public float[] FxScale;
    public Vector3 reasonableLocation;
    public Vector3 reasonableCenter;

    /// <summary>
    /// Per-fish shock settings indexed by slotData.aquariumFishID minus one, so each array needs an
    /// entry for every fish ID from 1 up; fish ID 3 reads element 2.
    /// </summary>
    public float[] EscapeShockTime;
    public float[] EscapeShockDistance;

    public float[] CaptureShockTime;
    public float[] CaptureShockDistance;

    public async override Task<bool> StartAsync()
    {
        UIManager.Instance.DestroyUI(UITypes.EventGamePlayPanel);

        _tables = GContext.container.Resolve<Tables>();
        // Only the first row of the aquarium init table is used.
        aquariumInit = _tables.TbAquariumInit.DataList[0];

        disposables = new CompositeDisposable();
        // Unregistering first lets this run's new manager be the one the container resolves.
        GContext.container.Unregister<AquariumShooterFishManager>();
        AM = new AquariumShooterFishManager();
        GContext.container.RegisterInstance(AM);

        localOpponentItemData = GContext.container.Resolve<SmallGameData>().GetBankHeistOpponent(game.EnemyType.Aquarium);

        var FishKunt = _tables.TbFishHuntInit.DataList;
        // Scripted rounds: while the played count is below the number of FishHuntInit rows and the
        // leaderboard is closed, the row at index FishHuntGameCount is used with a random robot;
        // with 3 rows, counts 0 to 2 are scripted and count 3 takes the server branch.
        if (GContext.container.Resolve<SmallGameData>().FishHuntGameCount < FishKunt.Count && !GContext.container.Resolve<LeadboardData>().IsOpenleaderboard)
        {
            FishHuntInit FishKunt1 = FishKunt[GContext.container.Resolve<SmallGameData>().FishHuntGameCount];
            //获取机器人信息
            List<OpponentItemData> opponent = GContext.container.Resolve<SmallGameData>().opponentItemDatas.Where(x => x.isRobot).ToList();
            // The int overload of Random.Range excludes its upper bound, so any robot in the list
            // can be picked.
            localOpponentItemData = opponent[UnityEngine.Random.Range(0, opponent.Count)];
            GContext.container.Resolve<SmallGameData>().opponentData = localOpponentItemData;

            AM.GetDataFishHuntInit(localOpponentItemData.playFabID, FishKunt1);
        }
        else
        {
            // Server fetch for the chosen opponent; AM.serverData stays null on failure, which the
            // checks below read.
            await AM.GetData(localOpponentItemData.playFabID, localOpponentItemData.isRobot);
            //获取失败则使用机器人信息
            if (AM.serverData == null)
            {
                //获取机器人信息
                List<OpponentItemData> opponent = GContext.container.Resolve<SmallGameData>().opponentItemDatas.Where(x => x.isRobot).ToList();
                localOpponentItemData = opponent[UnityEngine.Random.Range(0, opponent.Count)];
                // The robot takes over the current opponent's target_group before replacing it in
                // SmallGameData.
                localOpponentItemData.target_group = GContext.container.Resolve<SmallGameData>().opponentData.target_group;
                GContext.container.Resolve<SmallGameData>().opponentData = localOpponentItemData;

                await AM.GetData(localOpponentItemData.playFabID, localOpponentItemData.isRobot);
            }
            if (AM.serverData == null)
            {
                // Both fetches failed, so the act reports failure before subscribing or loading
                // any asset.
                return false;
            }
        }
       

        // Kept in disposables so StopAsync ends the subscription.
        GContext.OnEvent<ChangeSmallGameTargetEvent>().Subscribe(ChangeSmallGameTargetEvent).AddTo(disposables);
        // These three assets are passed to every fish in AddFish and released in StopAsync.
        mutantMaterial = await Addressables.LoadAssetAsync<Material>(_tables.TbFishMutant.Material).Task;
        fxLeftEye = await Addressables.LoadAssetAsync<GameObject>(_tables.TbFishMutant.FxLeftEye).Task;
        fxRightEye = await Addressables.LoadAssetAsync<GameObject>(_tables.TbFishMutant.FxRightEye).Task;

        await LoadFX();
       
        // Needs AM.serverData and the mutant assets loaded above.
        await EnterMapScene();
        return await base.StartAsync();
    }

    private async Task LoadFX()
    {
        // A prefab that fails to load is skipped, leaving its key absent from fx_hunt_prefab.
        var fx1 = await Addressables.LoadAssetAsync<GameObject>("fx_aquarium_hunt_shoot").Task;
        if (fx1 != null)
        {
            fx_hunt_prefab["fx_aquarium_hunt_shoot"] = fx1;
        }

        var fx2 = await Addressables.LoadAssetAsync<GameObject>("fx_aquarium_hunt_fishhitbig").Task;
        if (fx2 != null)
        {
            fx_hunt_prefab["fx_aquarium_hunt_fishhitbig"] = fx2;
        }

        var fx3 = await Addressables.LoadAssetAsync<GameObject>("fx_aquarium_hunt_fishhitsmall").Task;
        if (fx3 != null)
        {
            fx_hunt_prefab["fx_aquarium_hunt_fishhitsmall"] = fx3;
        }

        var fx4 = await Addressables.LoadAssetAsync<GameObject>("fx_aquarium_hunt_fishhurt").Task;
        if (fx4 != null)
        {
            fx_hunt_prefab["fx_aquarium_hunt_fishhurt"] = fx4;
        }

        var fx5 = await Addressables.LoadAssetAsync<GameObject>("fx_aquarium_hunt_escape").Task;
        if (fx5 != null)
        {
            fx_hunt_prefab["fx_aquarium_hunt_escape"] = fx5;
        }

        var fx6 = await Addressables.LoadAssetAsync<GameObject>("fx_aquarium_hunt_capture").Task;
        if (fx6 !=null)
        {
            fx_hunt_prefab["fx_aquarium_hunt_capture"] = fx6;
        }
    }

    /// <summary>
    /// Reports its outcome through the event's ts, since as an async void handler it cannot be
    /// awaited by the publisher.
    /// </summary>
    public async void ChangeSmallGameTargetEvent(ChangeSmallGameTargetEvent changeSmallGameTargetEvent)
    {
        await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);

        var OpponentItemData = changeSmallGameTargetEvent.opponentItemData;
        // The third argument is true when the event is not marked random.
        var data = await AM.GetData(OpponentItemData.playFabID, OpponentItemData.isRobot, !changeSmallGameTargetEvent.random);
        //获取失败则使用机器人信息
        if (data == null)
        {
            //获取机器人信息
            List<OpponentItemData> opponent = GContext.container.Resolve<SmallGameData>().opponentItemDatas.Where(x => x.isRobot).ToList();
            // Same robot fallback as StartAsync, inheriting the current target_group.
            OpponentItemData = opponent[UnityEngine.Random.Range(0, opponent.Count)];
            OpponentItemData.target_group = GContext.container.Resolve<SmallGameData>().opponentData.target_group;
            GContext.container.Resolve<SmallGameData>().opponentData = OpponentItemData;

            data = await AM.GetData(OpponentItemData.playFabID, OpponentItemData.isRobot);
        }
        // Fixed half-second pause before the scene is swapped.
        await Task.Delay(500);
        if (data != null)
        {
            changeSmallGameTargetEvent.opponentItemData = OpponentItemData;
            localOpponentItemData = OpponentItemData;

            if (aquarium != null)
            {
                // The old aquarium instance is released before EnterMapScene instantiates the new
                // one.
                Addressables.ReleaseInstance(aquarium);
                aquarium = null;
            }

            await EnterMapScene();
        }
        else
        {
            // The fallback above may have written a robot into opponentData, so the previous
            // opponent is restored.
            GContext.container.Resolve<SmallGameData>().opponentData = localOpponentItemData;
        }

        // Completes the requester's wait with the success flag; EndTransition is published for
        // both outcomes.
        changeSmallGameTargetEvent.ts.SetResult(data != null);
        GContext.Publish(new EndTransition());
    }

    /// <summary>
    /// 加载资源-加载场景-创建鱼
    /// </summary>
    private async Task EnterMapScene()
    {
        // Loads one placeholder per quality present; slots of quality 2, 2 and 3 load keys 1 and 2
        // only. FishUnDownloadAlter in the global config, indexed by quality minus one, gives an
        // item whose RedirectID names the FishData whose Fbx is loaded.
        var AquariumSlot = AM.serverData.slotDatas;
        for (int i = 0; i < AquariumSlot.Count; i++)
        {
            var AquariumSlotData = AquariumSlot[i];
            Item item = _tables.TbItem.GetOrDefault(AquariumSlotData.fishItemID);
            if (!fishUnDownloadAlter.ContainsKey(item.Quality - 1))
            {
                Item itemData = _tables.GetItemData(_tables.TbGlobalConfig.FishUnDownloadAlter[item.Quality - 1]);
                var id = itemData.RedirectID;
                FishData fishData = _tables.TbFishData.GetOrDefault(id);
                fishUnDownloadAlter[item.Quality - 1] = await Addressables.LoadAssetAsync<GameObject>(fishData.Fbx).Task;
            }
        }
        // The scene must exist before InitFish uses its controller; scaling starts one second
        // after the fish are added.
        await LoadScene();
        Debug.Log($"EnterMap OpponentData playerID {localOpponentItemData.playFabID}");
        InitFish();
        await Awaiters.Seconds(1f);
        StartTime();
        // Not awaited, so EnterMapScene returns before the hunting panel appears.
        ShowCrossbowLow();
    }

    private async void ShowCrossbowLow()
    {
        await Awaiters.Seconds(0.5f);
        GameObject crossbow = await UIManager.Instance.ShowUINotLoading(UITypes.EventFishHuntingPanel);

        eventFishHuntingPanel = crossbow.GetComponent<EventFishHuntingPanel>();
        // Gives the panel a way back to this act for shooting calls.
        eventFishHuntingPanel.shooterFishAct = this;

        // When the guide triggers, the crossbow is aimed at a mutant fish.
        if (GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("EventFishHuntingPanel", "", ""))
        {
            var mutantFish = GetMutantFish();
            aquariumFishController.cameraManager.PlayCrossbow(this, mutantFish);
        }
        else
        {
            aquariumFishController.cameraManager.PlayCrossbow(this);
        }
    }

    private async Task LoadScene()
    {
        // Instantiated from the map's prefab and kept in aquarium so it can be released later.
        aquarium = await Addressables.InstantiateAsync(_tables.TbMapData.DataMap[AM.MapId].AquariumPrefab).Task;
        aquariumFishController = aquarium.GetComponent<AquariumFishController>();
        aquariumFishController.fishManager.MaxLoadTime = 0.5f;
    }

    private void InitFish()
    {
        Debug.Log($"nextOpponent InitFish MapID {AM.serverData.mapId}");
        var AquariumSlot = AM.serverData.slotDatas;
        if (AquariumSlot is null)
        {
            return;
        }
        List<AquariumResultData> Overs = AM.serverData.aquariumResultDatas;
        aquariumFishController.fishManager.fishUnDownloadAlter = fishUnDownloadAlter;
        DateTime Now = ZZTimeHelper.UtcNow();
        for (int i = 0; i < AquariumSlot.Count; i++)
        {
            var AquariumSlotData = AquariumSlot[i];
            // Every slot gets its index, including skipped ones; GetMutantFish later uses it to
            // find the spawned fish.
            AquariumSlotData.index = i;
            DateTime fishmq = AquariumSlotData.FishHatchTime();
            // Spawns only hatched fish whose slot and result entries are both unresolved; Overs is
            // indexed in step with the slots.
            if (fishmq < Now && !AquariumSlotData.IsResult() && !Overs[i].IsResult())
            {
                // Effective growth hours: real hours since hatch plus accelerationGrowth minus
                // allRecoveryTime.
                var time = (float)(Now - fishmq).TotalHours + AquariumSlotData.accelerationGrowth - AquariumSlotData.allRecoveryTime;

                var injuryGrowthTime = AquariumSlotData.injuryGrowthTime;//不健康时长
                int mq = AquariumSlotData.fishMQ;
                // Once growth passes the injury period, the hurt amount in serverData is cleared
                // and the full fishMQ is spawned; otherwise fishLQ is subtracted with a floor of
                // 1, so fishMQ 5 with fishLQ 3 gives 2 and with fishLQ 7 gives 1.
                if (injuryGrowthTime < time)
                {
                    AM.serverData.aquariumHurtDatas[i].fishLQ = 0;
                }
                else
                {
                    mq = mq - AM.serverData.aquariumHurtDatas[i].fishLQ;
                    if (mq <= 0)
                    {
                        mq = 1;
                    }
                }
                AddFish(AquariumSlotData, i, mq);
            }
        }
    }

    private void StartTime()
    {
        var AquariumSlot = AM.serverData.slotDatas;
        List<AquariumResultData> Overs = AM.serverData.aquariumResultDatas;
        for (int i = 0; i < AquariumSlot.Count; i++)
        {
            // Scales each slot whose slot and result entries are both unresolved.
            if (!Overs[i].IsResult() && !AquariumSlot[i].IsResult())
            {
                SetFishScale(AquariumSlot[i], i);
            }
        }
    }
    private void AddFish(AquariumSlotData aquariumSlotData, int index, int count)
    {
        // count is the fish amount worked out in InitFish.
        aquariumFishController.fishManager.AddFish(mutantMaterial, fxLeftEye, fxRightEye, aquariumSlotData, count, index);
    }

    private FishMovement GetMutantFish()
    {
        var AquariumSlot = AM.serverData.slotDatas;
        AquariumSlotData fishMutant = null;
        // Takes the first slot whose mutants value is above zero.
        for (int i = 0; i < AquariumSlot.Count; i++)
        {
            fishMutant = AquariumSlot[i];
            if (fishMutant.mutants > 0)
            {
                break;
            }
        }
        // Relies on the index InitFish stored on the slot.
        return aquariumFishController.fishManager.GetFish(fishMutant.index);
    }

    private void SetFishScale(AquariumSlotData slotData, int index)
    {
        DateTime Now = ZZTimeHelper.UtcNow();
        DateTime fishmq = slotData.FishHatchTime();
        // Growth fraction capped at 1; 6 effective hours with growthTime 12 gives 0.5, and with
        // AquariumMinScale 0.5 and AquariumMaxScale 1.5 the scale becomes 1.0.
        float t = ((float)(Now - fishmq).TotalHours + slotData.accelerationGrowth - slotData.allRecoveryTime) / slotData.growthTime;
        if (t > 1)
        {
            t = 1;
        }
        Item item = _tables.TbItem.GetOrDefault(slotData.fishItemID);
        FishData fishData = _tables.TbFishData.GetOrDefault(item.RedirectID);
        float scale = fishData.AquariumMinScale + (fishData.AquariumMaxScale - fishData.AquariumMinScale) * t;
        // The mutant scale factor is looked up by fish quality minus one.
        aquariumFishController.fishManager.SetFishScale(index, scale, slotData.mutants, _tables.TbFishMutant.AquariumScale[fishData.Quality - 1]);
    }

    public void OnTargetChange(FishMovement fish)
    {
        // The panel is null until ShowCrossbowLow has shown it.
        if (eventFishHuntingPanel != null)
        {
            eventFishHuntingPanel.ChangeTarget(fish);
        }
    }

    public FishMovement Target()
    {
        targetMovement = aquariumFishController.cameraManager.Target();
        return targetMovement != null ? targetMovement : null;
    }

    #region 射击
    [Header("Shoot Settings")]
    public float ShootTime = 1f;
    public float ShootDelay = 0.2f;

    public float timeStartScale = 0.5f;
    public float timeEndScale = 1f;
    public float timeMinScale = 0.4f;
    public AnimationCurve timeScaleCurve = AnimationCurve.Linear(0f, 1f, 1f, 1f);

    /// <summary>
    /// Range for the random distance passed to the fish in OnShoot.
    /// </summary>
    public float reasonableMinDistance = 2f;
    public float reasonableMaxDistance = 5f;

    public void OnShoot(bool isRob)
    {
        // The float overload of Random.Range gives a distance between reasonableMinDistance and
        // reasonableMaxDistance.
        targetMovement.OnShoot(isRob, ShootTime, reasonableCenter, reasonableLocation, UnityEngine.Random.Range(reasonableMinDistance, reasonableMaxDistance));
        aquariumFishController.cameraManager.Shoot(FxScale, fx_hunt_prefab, isRob, ShootTime, ShootDelay);
        AllEscape();
        StartCoroutine(TimeScale());
        // Flocking is retuned so the school scatters: avoidance is multiplied by ten from its
        // current value and the other steering weights are zeroed.
        aquariumFishController.fishManager.avoidance *= 10f;
        aquariumFishController.fishManager.cohesion = 0f;
        aquariumFishController.fishManager.alignment = 0f;
        aquariumFishController.fishManager.areaConstrain = 0f;
    }

    private async void AllEscape()
    {
        // The other fish flee ShootDelay seconds after the shot, the same delay given to the
        // camera's shot.
        await Awaiters.Seconds(ShootDelay);
        aquariumFishController.fishManager.AllEscape();
    }

    private IEnumerator TimeScale()
    {
        // With the defaults, after 0.5 s the time scale drops to timeMinScale 0.4 and eases back
        // to 1 over timeEndScale minus timeStartScale, 0.5 s, shaped by timeScaleCurve.
        yield return new WaitForSeconds(timeStartScale);
        // The getter returns timeMinScale rather than the current Time.timeScale, so the tween
        // starts from the slow-motion value.
        DOTween.To(() =>
        {
            return timeMinScale;
        }, x => { Time.timeScale = x; }, 1f, timeEndScale - timeStartScale).SetEase(timeScaleCurve);
        yield return new WaitForSeconds(timeEndScale);
        // Forces normal speed at the end in case the tween has not finished; WaitForSeconds counts
        // scaled time, so the wait above stretches while slowed.
        Time.timeScale = 1f;
    }

    #endregion

    #region 警告
    [Header("Escape Settings")]
    public AnimationCurve EscapeShockCurve = AnimationCurve.Linear(0f, 1f, 1f, 1f);
    /// <summary>
    /// Escape settings are read by the escape branch of OnShooted.
    /// </summary>
    public float EscapeDelay = 0.5f;
    public float EscapeDistance = 30f;
    public float EscapeDuration = 2f;
    public float SwimSpeed = 3f;
    public float SwimTime = 1.5f;

    /// <summary>
    /// How long OnShooted waits after the escape before returning.
    /// </summary>
    public float escapeRewardUIDelay = 1.25f;
    public float ArrowEscapeTime = 2f;
    #endregion

    #region 捕获
    [Header("Capture Settings")]
    public AnimationCurve CaptureShockCurve = AnimationCurve.Linear(0f, 1f, 1f, 1f);
    /// <summary>
    /// Wait between the capture shock and the capture animation.
    /// </summary>
    public float CaptureDelay = 1.16f;


    public float lineDrawSpeed = 4f; // 线画的速度
    public float lineDrawMinTime = 1.25f;
    public float fishAnimMinSpeed = 1.5f;
    public float fishAnimMaxSpeed = 3f;
    public float addRotation = 15f;
    public float addRotationPeriod = 0.75f;
    public float fishToCameraDistance = 1f;
    public float fishDisappearDelay = 0.4f;

    /// <summary>
    /// true runs the capture sequence, false the escape; the caller can await it to act once the
    /// sequence ends.
    /// </summary>
    public async Task OnShooted(bool isRob)
    {
        targetMovement.OnShooted(isRob);
        if (isRob)
        {
            // The local named Time hides UnityEngine.Time inside this method.
            float Time = CaptureShockTime[targetMovement.slotData.aquariumFishID - 1];
            float Distance = CaptureShockDistance[targetMovement.slotData.aquariumFishID - 1];
            targetMovement.Shock(Distance, Time);

            await Awaiters.Seconds(CaptureDelay);
            targetMovement.Capture(fishAnimMinSpeed, fishAnimMaxSpeed, addRotation, addRotationPeriod);
            // Waits the duration returned by the camera capture plus fishDisappearDelay before
            // hiding the fish.
            await Awaiters.Seconds(aquariumFishController.cameraManager.Capture(fishToCameraDistance, lineDrawMinTime, lineDrawSpeed, targetMovement) + fishDisappearDelay);
            aquariumFishController.cameraManager.Captureed();

            // The fish is deactivated, not destroyed.
            targetMovement.gameObject.SetActive(false);
        }
        else
        {
            float Time = EscapeShockTime[targetMovement.slotData.aquariumFishID - 1];
            float Distance = EscapeShockDistance[targetMovement.slotData.aquariumFishID - 1];
            targetMovement.Shock(Distance, Time);
            await Awaiters.Seconds(EscapeDelay);
            targetMovement.Escape(EscapeDistance, EscapeDuration);
            targetMovement.SetFishSpeed(SwimSpeed, SwimTime);
            aquariumFishController.cameraManager.Escape(ArrowEscapeTime); //切换到追逐镜头
            // Holds OnShooted until the reward UI delay has passed.
            await Awaiters.Seconds(escapeRewardUIDelay);
        }
    }

    #endregion

    #region 生命周期
    public override async Task StopAsync()
    {
        foreach (var item in fx_hunt_prefab)
        {
            // Releases each effect prefab loaded in LoadFX.
            Addressables.Release(item.Value);
        }
        fx_hunt_prefab.Clear();

        if (mutantMaterial != null)
        {
            Addressables.Release(mutantMaterial);
            mutantMaterial = null;
        }
        if (fxLeftEye != null)
        {
            Addressables.Release(fxLeftEye);
            fxLeftEye = null;
        }
        if (fxRightEye != null)
        {
            Addressables.Release(fxRightEye);
            fxRightEye = null;
        }

        if (aquarium != null)
        {
            Addressables.ReleaseInstance(aquarium);
            aquarium = null;
        }
        if (fishUnDownloadAlter != null)
        {
            // Releases each placeholder model loaded in EnterMapScene.
            foreach (var item in fishUnDownloadAlter)
            {
                Addressables.Release(item.Value);
            }
        }

        eventFishHuntingPanel = null;
        UIManager.Instance.DestroyUI(UITypes.EventFishHuntingPanel);
        // Disposing ends the ChangeSmallGameTargetEvent subscription.
        disposables?.Dispose();
        disposables = null;
        
        // Removes this act's manager from the container.
        GContext.container.Unregister<AquariumShooterFishManager>();
        await base.StopAsync();
    }

    /// <summary>
    /// Overridden with an empty body; the act's cleanup happens in StopAsync.
    /// </summary>
    protected override void OnDestroy()
    {
    }
    #endregion
}
