/*
 * Runs the aquarium game act. On start it replaces the container's fishing and aquarium
 * registrations, syncs aquarium data, subscribes to aquarium events and loads the shared mutant
 * material and eye effects. If the saved data is at home or has no slots, it loads the tank with
 * the detect panel. Otherwise it rebuilds the tank from slot data as eggs or fish, then opens the
 * aquarium panel, whose presence keeps a per-tick growth coroutine running. LoadFish builds one
 * separate preview fish for the report view, and StopAsync releases the Addressables assets and
 * instances the act holds, disposes subscriptions and unregisters the manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class FishingAquariumAct : AGameAct
{
    #region Field

    /// <summary>
    /// Static, so it can be read without a reference to the act; it is set to 5 just before the
    /// cloud panel is shown when leaving the map.
    /// </summary>
    public static int CloudType;
    private AquariumManager AM;
    /// <summary>
    /// Keyed by item quality minus one, with one fallback fish model per quality. It is filled in
    /// EnterMapScene, handed to the fish manager in InitFish and released in StopAsync.
    /// </summary>
    private Dictionary<int, GameObject> fishUnDownloadAlter = new Dictionary<int, GameObject>(); //魚類可能下載不完

    /// <summary>
    /// Holds every event subscription. It is null after StopAsync, and LoadScene checks for null to
    /// see that the act stopped during its awaited instantiate.
    /// </summary>
    private CompositeDisposable disposables;
    private GameObject
        aquarium; //当前水族箱物体

    private GameObject _light;

    private AquariumFishController aquariumFishController;

    private Tables _tables;
    private AquariumInit aquariumInit;
    private Material mutantMaterial;

    //变异光效材质
    private GameObject fxLeftEye;

    private GameObject fxRightEye;

    private AquariumPanel aquariumPanel;

    /// <summary>
    /// Static and recreated on each StartAsync, then set to null in StopAsync, so subscribers from
    /// an earlier run do not carry over.
    /// </summary>
    public static EventAggregator eventAggregator;

    /// <summary>
    /// The single preview instance made by LoadFish; reportIndex holds the most recently requested
    /// slot, so an older load still in flight can tell it was superseded.
    /// </summary>
    private GameObject reportPrefab;
    private int reportIndex;

    #endregion

    public override async Task<bool> StartAsync()
    {
        // Created before the subscriptions below, since they attach to this instance.
        eventAggregator = new EventAggregator();
        _tables = GContext.container.Resolve<Tables>();
        aquariumInit = _tables.TbAquariumInit.DataList[0];

        disposables = new CompositeDisposable();

        // Earlier registrations are removed first so fresh instances replace any left from a
        // previous run of the act.
        GContext.container.Unregister<AquariumManager>();
        GContext.container.Unregister<FishingData>();
        var fishingData = new FishingData();
        GContext.container.RegisterInstance(fishingData);

        AM = new AquariumManager();
        // Registration happens only after the sync completes, so anything resolving the manager
        // afterwards gets synced data.
        await AM.Synchrodata();
        GContext.container.RegisterInstance(AM);

        // 订阅水族箱事件
        eventAggregator.GetEvent<AquariumEnterMapScene>().Subscribe(OnEnterMapScene).AddTo(disposables);
        eventAggregator.GetEvent<ChangeFishEvent>().Subscribe(OnChangeFishEvent).AddTo(disposables);
        GContext.OnEvent<InGradeAquariumEvent>().Subscribe(OnInAquariumEnevt).AddTo(disposables);
        GContext.Publish(new HideHomePanelEvent());
        // Loaded once and reused for every fish added to the tank and for the report preview.
        mutantMaterial = await Addressables.LoadAssetAsync<Material>(_tables.TbFishMutant.Material).Task;
        fxLeftEye = await Addressables.LoadAssetAsync<GameObject>(_tables.TbFishMutant.FxLeftEye).Task;
        fxRightEye = await Addressables.LoadAssetAsync<GameObject>(_tables.TbFishMutant.FxRightEye).Task;
        // OnEnterMapScene uses the same test to choose between the start scene and the map scene.
        if (AM.data.isHome || AM.data.slotDatas == null)
        {
            await EnterStartScene();
        }
        else
        {
            // 恢复运行
            await EnterMapScene();
            await Awaiters.Seconds(1f);
            ShowAquariumPanel();
        }
        return await base.StartAsync();
    }

    /// <summary>
    /// Declared async void, so callers do not wait for it. The panel field is set before StartTime
    /// starts, because that coroutine only loops while the panel is non-null.
    /// </summary>
    private async void ShowAquariumPanel()
    {
        aquariumPanel = (await GameCore.UIManager.Instance.ShowUILoad(UITypes.AquariumPanel)).GetComponent<AquariumPanel>();
        aquariumPanel.Init(this);
        StartCoroutine(StartTime());
        aquariumFishController.cameraManager.MoveCamera();
    }

    private async Task EnterStartScene()
    {
        await LoadScene();
        await GameCore.UIManager.Instance.ShowUILoad(UITypes.AquariumDetectPanel);
    }

    private async Task EnterMapScene()
    {
        var slotDatas = AM.data.slotDatas;
        // Only the first AM.data.slot entries are visited. A fallback is loaded once per quality:
        // for example, three quality 2 fish cause a single load stored under key 1.
        for (int i = 0; i < AM.data.slot; i++)
        {
            AquariumSlotData aquariumSlotData = slotDatas[i];
            cfg.Item item = _tables.TbItem.GetOrDefault(aquariumSlotData.fishItemID);
            if (!fishUnDownloadAlter.ContainsKey(item.Quality - 1))
            {
                // Quality minus one indexes the configured fallback list, so quality 1 reads entry
                // 0.
                int redirectId = _tables.GetItemData(_tables.TbGlobalConfig.FishUnDownloadAlter[item.Quality - 1]).RedirectID;
                FishData fishData = _tables.TbFishData.GetOrDefault(redirectId);
                fishUnDownloadAlter[item.Quality - 1] = await Addressables.LoadAssetAsync<GameObject>(fishData.Fbx).Task;
            }
        }
        // Fallbacks are loaded before the scene, so InitFish hands the fish manager a complete
        // dictionary.
        await LoadScene();
        InitFish();
    }

    private async Task LoadScene()
    {
        // Any previous tank is released before a new one is made, so the act holds at most one
        // tank instance.
        ReleaseAquarium();
        var handle = await Addressables.InstantiateAsync(_tables.TbMapData.DataMap[AM.MapId].AquariumPrefab).Task;
        aquarium = handle;
        // 释放资源
        if (disposables == null)
        {
            ReleaseAquarium();
            return;
        }

        aquariumFishController = aquarium.GetComponent<AquariumFishController>();
        aquariumFishController.fishManager.MaxLoadTime = 50f;
        aquariumFishController.cameraManager.PlayAquarium(this);
    }

    private async void OnEnterMapScene(AquariumEnterMapScene aem)
    {
        // With isShowUI set, only the panel opens; the scene is not reloaded.
        if (aem.isShowUI)
        {
            ShowAquariumPanel();
            return;
        }

        if (AM.data.isHome || AM.data.slotDatas == null)
        {
            CloudType = 5;
            await GameCore.UIManager.Instance.ShowUINotLoading(UITypes.AquariumCloudPanel);
            await Awaiters.Seconds(0.75f);
            // Cleared before the tank is released so the growth coroutine stops on its next
            // tick.
            aquariumPanel = null;
            await EnterStartScene();
            // The panels are destroyed only after the start scene has loaded, so the cloud panel
            // covers the change.
            GameCore.UIManager.Instance.DestroyUI(UITypes.AquariumReportPopupPanel);
            GameCore.UIManager.Instance.DestroyUI(UITypes.AquariumPanel);
            GContext.Publish(new EndTransition());
        }
        else
        {
            await EnterMapScene();
            // EnterMaped is published only after the tank is loaded and the fish are placed.
            eventAggregator.Publish(new EnterMaped());
        }
    }

    /// <summary>
    /// Removals run before additions. Both lists hold slot indices into AM.data.slotDatas.
    /// </summary>
    private void OnChangeFishEvent(ChangeFishEvent e)
    {
        List<int> removeFish = e.removeFish;
        if (removeFish != null && removeFish.Count > 0)
        {
            for (int i = 0; i < removeFish.Count; i++)
            {
                aquariumFishController.fishManager.RemoveFish(removeFish[i]);
            }
        }

        List<int> addFish = e.addFish;
        if (addFish != null && addFish.Count > 0)
        {
            List<AquariumSlotData> slotDatas = AM.data.slotDatas;
            List<AquariumResultData> aquariumResultDatas = AM.data.aquariumResultDatas;
            for (int i = 0; i < addFish.Count; i++)
            {
                int index = addFish[i];
                AquariumSlotData aquariumSlotData = slotDatas[index];
                var date = ZZTimeHelper.UtcNow();
                // Only slots whose hatch time has passed and that have no result in either the
                // slot or the result data become fish. A slot with a future hatch time keeps its
                // egg.
                if (aquariumSlotData.FishHatchTime() < date && !aquariumSlotData.IsResult() && !aquariumResultDatas[index].IsResult())
                {
                    EggToFish(aquariumSlotData, index);
                }
            }
        }
    }

    private void EggToFish(AquariumSlotData slotData, int index)
    {
        // The egg at the same index is removed before the fish is added, so the slot is never
        // shown both ways.
        aquariumFishController.fishEggManager.RemoveEgg(index);
        AddFish(slotData, index, slotData.fishMQ);
    }

    private void OnInAquariumEnevt(InGradeAquariumEvent e)
    {
        Debug.Log("OnInAquariumEnevt");
        if (aquarium != null)
        {
            // A type of 1 shows the tank; any other value hides it.
            aquarium.SetActive(e.type == 1);
        }
    }


    private void InitFish()
    {
        List<AquariumSlotData> item = AM.data.slotDatas;
        if (item == null)
        {
            return;
        }

        // The same dictionary reference is assigned, so the fish manager sees the fallbacks loaded
        // in EnterMapScene.
        aquariumFishController.fishManager.fishUnDownloadAlter = fishUnDownloadAlter;
        var date = ZZTimeHelper.UtcNow();
        List<AquariumResultData> aquariumResultDatas = AM.data.aquariumResultDatas;
        for (int i = 0; i < AM.data.slot; i++)
        {
            AquariumSlotData aquariumSlotData = item[i];
            // The index stored here is what FollowFishCamera later uses to look up the egg or
            // fish.
            aquariumSlotData.index = i;
            DateTime fishHatchTime = aquariumSlotData.FishHatchTime();
            if (fishHatchTime < date)
            {
                if (!aquariumSlotData.IsResult() && !aquariumResultDatas[i].IsResult())
                {
                    // Effective growth in hours: for example, 10 hours since hatching plus 2 of
                    // acceleration minus 1 of recovery gives 11.
                    float showTime = (float)(date - fishHatchTime).TotalHours
                                     + aquariumSlotData.accelerationGrowth - aquariumSlotData.allRecoveryTime;
                    float injuryTime = aquariumSlotData.injuryGrowthTime;
                    int fishCount = aquariumSlotData.fishMQ;
                    // If the injury time is below the effective growth time, the injury is over:
                    // the lost count is reset and the full fishMQ is shown. Otherwise the lost
                    // count is subtracted, keeping at least one fish; fishMQ 5 with fishLQ 7 gives
                    // -2, which is raised to 1.
                    if (injuryTime < showTime)
                    {
                        // Writes into the manager's shared data, not a local copy of the count.
                        AM.data.aquariumHurtDatas[i].fishLQ = 0;
                    }
                    else
                    {
                        fishCount -= AM.data.aquariumHurtDatas[i].fishLQ;
                        if (fishCount <= 0)
                        {
                            fishCount = 1;
                        }
                    }

                    AddFish(aquariumSlotData, i, fishCount);
                }
            }
            else
            {
                // Not hatched yet, so the slot is shown as an egg.
                aquariumFishController.fishEggManager.AddEgg(aquariumSlotData);
            }
        }
    }

    private void SetFishScale(AquariumSlotData slotData, int index)
    {
        DateTime date = ZZTimeHelper.UtcNow();
        DateTime fishHatchTime = slotData.FishHatchTime();
        // Growth fraction from the same effective hours as InitFish. For example, 11 hours over a
        // growthTime of 20 gives 0.55, and anything above 1 is capped.
        float percent = ((float)(date - fishHatchTime).TotalHours + slotData.accelerationGrowth - slotData.allRecoveryTime) / slotData.growthTime;
        if (percent > 1)
        {
            percent = 1;
        }

        cfg.Item item = _tables.TbItem.GetOrDefault(slotData.fishItemID);
        FishData fishData = _tables.TbFishData.GetOrDefault(item.RedirectID);

        // Linear blend between the configured sizes: min 0.5, max 1.5 and 0.55 gives 1.05.
        float maxScale = fishData.AquariumMinScale + (fishData.AquariumMaxScale - fishData.AquariumMinScale) * percent;
        // The mutant count and the quality-indexed mutant scale are passed along, so the fish
        // manager can adjust mutant fish.
        aquariumFishController.fishManager.SetFishScale(index, maxScale, slotData.mutants, _tables.TbFishMutant.AquariumScale[fishData.Quality - 1]);
    }

    private void ReleaseAquarium()
    {
        if (aquarium != null)
        {
            Addressables.ReleaseInstance(aquarium);
            aquarium = null;
        }
    }

    /// <summary>
    /// 开始倒计时
    /// 倒计时之前计算多久后什么时候成长结束
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartTime()
    {
        // The first pass sizes every slot without a result, including fully grown fish, so they
        // start at their final size. The loop below then only rescales fish whose growth end is
        // still ahead.
        var slotDatas = AM.data.slotDatas;
        List<AquariumResultData> aquariumResultDatas = AM.data.aquariumResultDatas;
        for (int i = 0; i < AM.Slot; i++)
        {
            if (!aquariumResultDatas[i].IsResult() && !slotDatas[i].IsResult())
            {
                SetFishScale(slotDatas[i], i);
            }
        }

        // The loop stops once aquariumPanel is set to null, as OnEnterMapScene and StopAsync do.
        while (aquariumPanel != null)
        {
            var date = ZZTimeHelper.UtcNow();
            aquariumPanel.OnUpdate(date);
            for (int i = 0; i < AM.Slot; i++)
            {
                if (!aquariumResultDatas[i].IsResult()
                    && !slotDatas[i].IsResult()
                    && slotDatas[i].FishGrowthTime() > date)
                {
                    SetFishScale(slotDatas[i], i);
                }
            }

            yield return Awaiters.Seconds(1f);
        }
    }

    private void AddFish(AquariumSlotData aquariumSlotData, int index, int count)
    {
        // The count can be lower than fishMQ when InitFish has subtracted injured fish.
        aquariumFishController.fishManager.AddFish(mutantMaterial, fxLeftEye, fxRightEye, aquariumSlotData, count, index);
    }

    public async Task<GameObject> LoadFish(int index, Transform fishParent)
    {
        // Set before the await, so a later call for another index makes this one discard its
        // result.
        reportIndex = index;
        AquariumSlotData slotData = AM.data.slotDatas[index];
        cfg.Item item = _tables.TbItem.GetOrDefault(slotData.fishItemID);
        FishData fishData = _tables.TbFishData.GetOrDefault(item.RedirectID);
        if (reportPrefab != null)
        {
            Addressables.ReleaseInstance(reportPrefab); //释放前端，防止多次重复生成
            reportPrefab = null;
        }

        var handle = await Addressables.InstantiateAsync(fishData.Fbx, fishParent).Task;
        // After the await, a destroyed parent or a newer request causes the new instance to be
        // released, and null is returned.
        if (fishParent == null || reportIndex != index) //父节点销毁，或生成中途准备生成，则释放资源返回
        {
            Addressables.ReleaseInstance(handle);
            handle = null;
            return null;
        }

        if (handle != null)
        {
            reportPrefab = handle;
            Fish fish = reportPrefab.GetComponent<Fish>();
            fish.animator.transform.localPosition = Vector3.zero;
            fish.EnableCollider();
            // Each preview starts Swim01 at a random normalized time between 0 and 0.8, so
            // previews do not start on the same frame.
            fish.animator.Play("Swim01", 0, Random.Range(0f, 0.8f));
            fish.animator.transform.localPosition = Vector3.zero;

            reportPrefab.transform.localPosition = Vector3.zero;
            reportPrefab.transform.localScale = Vector3.one * fishData.TankScale;
            List<float> rotation = fishData.TankRotation;
            // TankRotation must hold at least three values, used as x, y and z Euler angles.
            reportPrefab.transform.localRotation = Quaternion.Euler(rotation[0], rotation[1], rotation[2]);

            // Non-mutant fish, or a missing mutant material, get the plain model.
            if (slotData.mutants <= 0 || mutantMaterial == null)
            {
                return reportPrefab;
            }

            float fxScale = _tables.TbFishMutant.FxAquariumScale[fishData.Quality - 1];
            if (fish.LeftEye != null && fxLeftEye != null)
            {
                // Plain Instantiate is used, and the effect is parented under the fish's eye, so
                // it lives in the preview's hierarchy.
                GameObject leftEye = GameObject.Instantiate(fxLeftEye);
                leftEye.transform.localScale = Vector3.one * fxScale;
                leftEye.transform.parent = fish.LeftEye;
                leftEye.transform.localPosition = Vector3.zero;
                leftEye.transform.localRotation = Quaternion.identity;
            }

            if (fish.RightEye != null && fxRightEye != null)
            {
                GameObject rightEye = GameObject.Instantiate(fxRightEye);
                rightEye.transform.localScale = Vector3.one * fxScale;
                rightEye.transform.parent = fish.RightEye;
                rightEye.transform.localPosition = Vector3.zero;
                rightEye.transform.localRotation = Quaternion.identity;
            }

            //紋理贴图复制
            Renderer[] renderer = reportPrefab.GetComponentsInChildren<Renderer>();
            if (renderer != null && renderer.Length > 0)
            {
                Renderer _renderer = renderer[0];
                Material[] materials = _renderer.materials;
                for (int i = 0; i < materials.Length; i++)
                {
                    var mat = materials[i];
                    var newMat = new Material(mutantMaterial);
                    newMat.SetTexture("_BaseMap", mat.GetTexture("_BaseMap"));
                    newMat.SetTexture("_BumpMap", mat.GetTexture("_BumpMap"));
                    materials[i] = newMat;
                }

                // The array from materials is written back through the setter; editing the array
                // alone does not change the renderer.
                _renderer.materials = materials;
            }
        }

        return reportPrefab;
    }

    public void OnClickFish(int index)
    {
        aquariumPanel.OnClickFish(index);
    }

    /// <summary>
    /// Returns false while no panel is open.
    /// </summary>
    public bool CanDragMove()
    {
        return aquariumPanel != null && aquariumPanel.CanDragMove;
    }

    /// <summary>
    /// Eggs and fish are both found by slotData.index, which InitFish assigns.
    /// </summary>
    public void FollowFishCamera(AquariumSlotData slotData, bool isEgg)
    {
        if (isEgg)
        {
            var egg = aquariumFishController.fishEggManager.GetEgg(slotData.index);
            aquariumFishController.cameraManager.FollowFishCamera(egg);
        }
        else
        {
            var fish = aquariumFishController.fishManager.GetFish(slotData.index);
            aquariumFishController.cameraManager.FollowFishCamera(fish);
        }
    }

    public void StopFollowFishCamera()
    {
        aquariumFishController.cameraManager.StopFollowFishCamera();
    }

    /// <summary>
    /// Releases the preview and shared assets, the tank and the fallbacks, then disposes the
    /// subscriptions. Setting aquariumPanel to null ends the growth coroutine.
    /// </summary>
    public override async Task StopAsync()
    {
        if (reportPrefab != null)
        {
            Addressables.ReleaseInstance(reportPrefab); //销毁时释放前端
            reportPrefab = null;
        }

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

        eventAggregator = null;
        ReleaseAquarium();
        if (fishUnDownloadAlter != null)
        {
            foreach (var pair in fishUnDownloadAlter)
            {
                Addressables.Release(pair.Value);
            }
        }

        disposables?.Dispose();
        // Setting this to null is what an in-flight LoadScene checks to learn that the act has
        // stopped.
        disposables = null;
        aquariumPanel = null;
        GameCore.UIManager.Instance.DestroyUI(UITypes.AquariumDetectPanel);
        GameCore.UIManager.Instance.DestroyUI(UITypes.AquariumPanel);
        GContext.container.Unregister<AquariumManager>();
        await base.StopAsync();
    }

    /// <summary>
    /// An empty override, so the base OnDestroy is not invoked.
    /// </summary>
    protected override void OnDestroy()
    {
    }
}
