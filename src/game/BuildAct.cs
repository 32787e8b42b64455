/*
 * Loads every camp building prefab through Addressables, indexes the instances by name and replays
 * each building's timeline progress from CampData. In normal play CurrentBuilding then keeps one
 * building visible. Upgrade, fix, aquarium and BGM events arrive through GContext subscriptions
 * collected in one CompositeDisposable. An upgrade that moves to a different building is held
 * until a Sysytem event, which plays a fade-to-black swap. StopAsync disposes the subscriptions,
 * destroys the instances, releases the handles and removes the camp UI.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using cfg;
using Game;
using GameCore;
using UniRx;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace game
{
public class BuildAct :AGameAct
{
    [SerializeField] Image _transitionImage;

    /// <summary>
    /// A new name hides the previous instance, shows the new one and calls its Show with campData.
    /// Assigning the same name does nothing, and null or empty shows no building. Any other name
    /// must be loaded, or the dictionary lookup throws.
    /// </summary>
    private string CurrentBuilding
    {
        get=>_currentBuilding;
        set
        {
            if (_currentBuilding != value)
            {
                if (!String.IsNullOrEmpty(_currentBuilding))
                {
                    _buildingObjs[_currentBuilding].SetActive(false);
                }
                _currentBuilding = value;
                if (!String.IsNullOrEmpty(_currentBuilding))
                {
                    _buildingObjs[_currentBuilding].SetActive(true);
                    _buildings[_currentBuilding].Show(campData);
                }
            }
        }
    }
    /// <summary>
    /// Both maps are keyed by the instance name with "(Clone)" removed, which must match the prefab
    /// names CampData uses.
    /// </summary>
    private Dictionary<string,Building> _buildings;
    private Dictionary<string,GameObject> _buildingObjs;

    /// <summary>
    /// Kept so StopAsync can release every instantiation.
    /// </summary>
    private List<AsyncOperationHandle<GameObject>> handles;
    
    private CampData campData ;

    private string _currentBuilding;

    private UniRx.CompositeDisposable disposables=new CompositeDisposable();


    /// <summary>
    /// Opaque black and fully transparent black, the two ends of the overlay fade in
    /// SwitchBuilding.
    /// </summary>
    private Color blockColor = new Color(0, 0, 0, 1);
    private Color transColor = new Color(0, 0, 0, 0);
    
    /// <summary>
    /// Set by a Next upgrade that targets another building and cleared when SwitchBuilding
    /// finishes. While it is set, only Sysytem upgrades are handled.
    /// </summary>
    private bool _switchBuilding;
 
    public override async Task<bool> StartAsync()
    {
        Debug.Log("[BuildAct]StartAsync");
        campData = GContext.container.Resolve<CampData>();
        _buildings = new Dictionary<string, Building>();
        _buildingObjs = new Dictionary<string, GameObject>();
        handles = new List<AsyncOperationHandle<GameObject>>();
        List<Task> tasks = new List<Task>();
        // All prefabs are instantiated in parallel and awaited together.
        foreach (var prefabName in campData.AllPrefabs)
        {
            var handle = Addressables.InstantiateAsync(prefabName, null);
            handles.Add(handle);
            tasks.Add(handle.Task);
        }

        await Task.WhenAll(tasks);
        
        foreach (var handle in handles)
        {
            var go = handle.Result;
            // For example, an instance named "X(Clone)" is registered as "X". Two prefabs with the
            // same name would make Add throw.
            var goName = go.name.Replace("(Clone)", "");
            var building = go.GetComponentInChildren<Building>();
            go.name = goName;
            _buildingObjs.Add(goName, go);
            _buildings.Add(goName,building);
        }

        // Timelines are set up while every instance is still active, and only afterwards are all
        // hidden.
        await InitTimeline();
        
        foreach (var o in _buildingObjs.Values)
        {
            o.SetActive(false);
        }

        // In fix mode the base prefab is shown directly with ShowFix, bypassing CurrentBuilding,
        // so _currentBuilding stays null until OnFix's callback sets it.
        if (campData.IsFix)
        {
            _buildingObjs[campData.BasePrefab].SetActive(true);
            _buildings[campData.BasePrefab].ShowFix();
        }
        else
        {
            CurrentBuilding = campData.CurrentPrefab;
        }

        GContext.Publish(new EventBGMSound(campData.BGM));
        // GetUI is not awaited, so the camp panel appears about 500 ms later.
        GetUI();
        GContext.OnEvent<InGradeAquariumEvent>().Subscribe(OnInAquariumEnevt).AddTo(disposables);
        GContext.OnEvent<EventMainBGM>().Subscribe(OnEventMainBGM).AddTo(disposables);
        GContext.OnEvent<OnUpgradeBuildingData>().Subscribe(OnUpgradeBuilding).AddTo(disposables);
        GContext.OnEvent<OnUpgradeBuildingFix>().Subscribe(OnFix).AddTo(disposables);

        return await base.StartAsync();
    }

    private void OnInAquariumEnevt(InGradeAquariumEvent e)
    {
        Debug.Log("OnInAquariumEnevt");
        // Type 1 activates every loaded instance, not only the current one, and any other value
        // deactivates all of them. The null check skips the event once the map has been dropped.
        if (_buildingObjs != null)
        {
            foreach (var kv in _buildingObjs)
            {
                kv.Value.SetActive(e.type == 1);
            }
        }
     
    }

    private void OnEventMainBGM(EventMainBGM e)
    {
                    //背景音乐
            GContext.Publish(new EventBGMSound(campData.BGM));
    }

    async void GetUI()
    {
        await Task.Delay(500);
        await UIManager.Instance.ShowUI(UITypes.CampPanel);
        
    }

    
    public override async Task StopAsync()
    {
        // Disposing the subscriptions first stops further events from reaching handlers that index
        // the maps cleared below.
        disposables?.Dispose();
        disposables = null;
        _buildings.Clear();
        _buildings = null;
        if (_buildingObjs != null)
        {
            foreach (var kv in _buildingObjs)
            {
                Destroy(kv.Value);
            }
            _buildingObjs.Clear();
            _buildingObjs = null;
        }

        foreach (var handle in handles)
        {
            // Only handles that are still valid are released.
            if (handle.IsValid())
            {
                Debug.Log("BuildAct  Release");
                Addressables.Release(handle);
            }
        }
        UIManager.Instance.DestroyUI(UITypes.CampPanel);
        await Awaiters.NextFrame;
    }

    /// <summary>
    /// Only drops the instance map; instances and handles are released in StopAsync.
    /// </summary>
    protected override void OnDestroy()
    {
        _buildingObjs = null;
    }
    /// <summary>
    /// With AreaIndex at or past the area count, every area's timeline is marked done. Otherwise
    /// areas before AreaIndex are marked done and the area at AreaIndex resumes from StepInfo's
    /// start and play times. For example, AreaIndex 2 of 5 areas marks areas 0 and 1 done and
    /// resumes area 2. Every building then evaluates its directors.
    /// </summary>
    private async Task InitTimeline()
    {   
        var index = campData.AreaIndex;
        var indexMax = campData.AreaList.Count;
        await Awaiters.NextFrame;
        if (index >= indexMax)
        {
            //代表建造完成全部设置完成
            for (int i = 0; i < indexMax; i++)
            {
                var area = campData.GetAreaByIndex(i);
                _buildings[area.BuildingPrefeb].SetTimelineDone(area.TimelineID);
            }
        }
        else
        {
            if (index > 0)
            {
                for (int i = 0; i < index; i++)
                {
                   var area = campData.GetAreaByIndex(i);
                   _buildings[area.BuildingPrefeb].SetTimelineDone(area.TimelineID); 
                }
            }
            var startTime = campData.StepInfo.StartTime;
            var playTime = campData.StepInfo.PlayTime;
            var area1 = campData.GetAreaByIndex(index);
            var currentBuilding = _buildings[area1.BuildingPrefeb];
            await Awaiters.NextFrame;
            currentBuilding.SetCurrentTimeLine(area1.TimelineID, startTime, playTime, true);
        }
        foreach (var building in _buildings)
        {
            building.Value.EvaluateAllDrictors();
        }
        await Awaiters.NextFrame;
    }
 
    void OnUpgradeBuilding(OnUpgradeBuildingData onUpgradeBuildingData)
    {
        // Read from campData when the event arrives. Example: while A is shown and CurrentPrefab
        // is now B, a Next event sets _switchBuilding and upgrades B while A stays visible. The
        // next Sysytem event runs SwitchBuilding, which brings B on screen. Other event types are
        // ignored while the switch is pending.
        var nextBuilding = campData.CurrentPrefab;
        var type = onUpgradeBuildingData.type;
        if (_switchBuilding)
        {
            if (type == EBuildingType.Sysytem)
            {
                SwitchBuilding(onUpgradeBuildingData);
            }
        }
        else
        {
            if (type == EBuildingType.Next)
            {
                if (nextBuilding != CurrentBuilding)
                {
                    _switchBuilding = true;
                }
                _buildings[nextBuilding].OnUpgradeBuilding(onUpgradeBuildingData);
            }
            else if (type == EBuildingType.Sysytem)
            {
                CurrentBuilding = nextBuilding;
                _buildings[nextBuilding].OnUpgradeBuilding(onUpgradeBuildingData);
            }
            else
            {
                // Same handling as Sysytem: show nextBuilding, then forward the event.
                CurrentBuilding = nextBuilding;
                _buildings[nextBuilding].OnUpgradeBuilding(onUpgradeBuildingData);
            }
        }
    }

    /// <summary>
    /// Plays the current building's own fade if it has one. It then darkens the overlay to black
    /// over 0.5 s and swaps buildings while black. After a 0.2 s wait it lightens over 1 s. Only
    /// then does it forward the upgrade and clear _switchBuilding.
    /// </summary>
    [ContextMenu("SwitchBuilding")]
    async void SwitchBuilding(OnUpgradeBuildingData onUpgradeBuildingData)
    {
        //淡出
        Building building = _buildings[CurrentBuilding];
        if (building.fade != null)
        {
            var fadeTime = building.Fade();
            if (fadeTime > 0)
            {
                await Awaiters.Seconds((float) fadeTime);
            }
        }
        _transitionImage.color = transColor;
        var startTime = Time.time;
        var currentTime = 0f;
        while (currentTime <= 0.5f)
        {
            // Progress is elapsed Time.time over 0.5 s: 0.25 s in gives 0.5, a half-dark overlay.
            // The loop can exit before reaching 1, so the final colour is set afterwards.
            var value = currentTime / (0.5f);
            _transitionImage.color = Color.Lerp(transColor, blockColor, value);
            await Awaiters.NextFrame;
            currentTime = Time.time - startTime;
        }
        _transitionImage.color = blockColor;
        // CurrentPrefab is read again here, after the fade-out, rather than when the event
        // arrived.
        var currentBuilding = campData.CurrentPrefab; 
        CurrentBuilding = currentBuilding;
        building = _buildings[currentBuilding];  
        await Awaiters.Seconds( 0.2f);
        startTime = Time.time;
        currentTime = 0f;
        while (currentTime <= 1f)
        {
            var value = currentTime / (1f);
            _transitionImage.color = Color.Lerp(blockColor,transColor, value);
            await Awaiters.NextFrame;
            currentTime = Time.time - startTime;
        }
        _transitionImage.color = transColor;
        building.OnUpgradeBuilding(onUpgradeBuildingData);
        _switchBuilding = false;
    }

    /// <summary>
    /// The base building runs its fix and later invokes the callback. The callback hides the base
    /// instance and moves CurrentBuilding to campData's current prefab, ending the fix view set up
    /// in StartAsync.
    /// </summary>
    void OnFix(OnUpgradeBuildingFix onUpgradeBuildingFix)
    {
        var basePrefab = campData.BasePrefab;
        _buildings[basePrefab].OnFix(onUpgradeBuildingFix, () =>
        {
            _buildingObjs[campData.BasePrefab].SetActive(false);
            CurrentBuilding = campData.CurrentPrefab;
        });
    
    }

}
}
