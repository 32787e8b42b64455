/*
 * Keeps the beach digging activity's state: the shovel count, the current stage (ClampId), the
 * passed props and the grid progress. This state is stored under two user-data keys, and each
 * entry carries the activity id, so data from another activity is discarded and reset through
 * SaveNull. ActivityOpen or InitServerData selects the activity and calls DoServerData to restore
 * the state. InitClientData then loads the stage layout JSON from Addressables and merges the
 * saved grid progress into it. Play calls such as UseDig, AddProp and PassClamp change the state
 * in memory, and SaveDigCount, SaveData or NewData write it back.
 */
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using GameCore;
using Newtonsoft.Json;
using Script.RuntimeScript.model.Data;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using System.Collections.Generic;
using Script.RuntimeScript;
using System.Linq;
using game;

public class DiggingGameModel
{
    /// <summary>
    /// Key for the shovel-count JSON (SaveDigCountJson), tagged with the activity id.
    /// </summary>
    const string DigCountKey = "DigCount";
    /// <summary>
    /// Key for the stage-progress JSON (SaveDataJson). SaveNull clears it by writing an empty
    /// string.
    /// </summary>
    const string DigGridDataKey = "DigGridData";
    /// <summary>
    /// Stage layout parsed from the Addressables asset. It stays null until InitClientData
    /// succeeds.
    /// </summary>
    DinggingSceneData _dinggingSceneData;
    SandDigServerData _serverData;
    /// <summary>
    /// Saved grid states restored by DoServerData and applied through AnalysisData when the layout
    /// loads. NewData and ActivityOpen clear them.
    /// </summary>
    List<ServerGridData> _allServerGridData = new List<ServerGridData>();
    int _serverDigCount;
    public int NewAddDigCount;
    /// <summary>
    /// -1 means no prop temp group has been chosen for this stage. SaveData stores the value so the
    /// same group comes back after a reload.
    /// </summary>
    public int TempIndex = -1;

    /// <summary>
    /// 0 means no activity. ActivityOpen compares against this to skip reopening the same event.
    /// </summary>
    int _curActivityId = 0;
    /// <summary>
    /// Shovel count at which the home red point lights. It stays 10 until FishingEventData supplies
    /// a value.
    /// </summary>
    private int redDot = 10;
    /// <summary>
    /// Stage ids in order from the activity's StageList. Fresh progress starts at index 0.
    /// </summary>
    private List<int> _allClamps = new List<int>();
    public List<int> AllClamps => _allClamps;
    public DiggingActivityInit digActivityConfig;
    public string ResourceTopic => digActivityConfig.ResourceTopic;

    /// <summary>
    /// Resets the cached state only when the event id changes, then restores the saved data. An
    /// event with ID 0 or lower still reaches DoServerData, which then resets everything through
    /// SaveNull.
    /// </summary>
    public void ActivityOpen(FishingEvent t)
    {
        if (_curActivityId == t.ID)
        {
            return;
        }
        _curActivityId = t.ID;
        _serverData = null;
        _allServerGridData.Clear();
        TempIndex = -1;
        if (_curActivityId > 0)
        {
            digActivityConfig = GContext.container.Resolve<Tables>().TbDiggingActivityInit.Get(t.RedirectID);
            redDot = GContext.container.Resolve<FishingEventData>().GetRedDot(_curActivityId);
        }
        DiggingGameManager.LogError("沙滩寻宝开启");
        string countJson = PlayFabMgr.Instance.GetLocalData(DigCountKey);
        string digGridDataJson = PlayFabMgr.Instance.GetLocalData(DigGridDataKey);
        // With no saved count at all, SaveNull seeds the count from the activity's welcome gift
        // and clears the stored grid key.
        if (string.IsNullOrEmpty(countJson))
        {
            SaveNull();
        }
        DoServerData(countJson, digGridDataJson);
    }

    /// <summary>
    /// Startup path: takes the activity id from DiggingGameManager instead of an event, restores
    /// the saved data, then loads the layout with Init handling so a stage that is already cleared
    /// gets advanced.
    /// </summary>
    public async Task InitServerData()
    {
        _curActivityId = GContext.container.Resolve<DiggingGameManager>().GetActivityId();
        DiggingGameManager.LogError("沙滩寻宝数据初始化");
        if (_curActivityId > 0)
        {
            var fishingEvent = GContext.container.Resolve<Tables>().TbFishingEvent.GetOrDefault(_curActivityId);
            digActivityConfig = GContext.container.Resolve<Tables>().TbDiggingActivityInit.Get(fishingEvent.RedirectID);
        }
        string countJson = PlayFabMgr.Instance.GetLocalData(DigCountKey);
        string digGridDataJson = PlayFabMgr.Instance.GetLocalData(DigGridDataKey);
        DoServerData(countJson, digGridDataJson);
        await InitClientData(ClientDataHandleEnum.Init);
    }

    /// <summary>
    /// Restores the count, the stage and the grid progress from the two JSON strings. Any part
    /// whose ActivityId differs from the current activity is dropped through SaveNull.
    /// </summary>
    private void DoServerData(string countJson, string digGridDataJson)
    {
        if (_curActivityId <= 0)
        {
            SaveNull();
            return;
        }
        redDot = GContext.container.Resolve<FishingEventData>().GetRedDot(_curActivityId);
        int redirectID = GContext.container.Resolve<DiggingGameManager>().GetActivityConfig(_curActivityId).RedirectID;
        var config = GContext.container.Resolve<Tables>().TbDiggingActivityInit.Get(redirectID);
        // With no activity config there are no stages, so the saved data is reset instead of
        // restored.
        if (config is null)
        {
            SaveNull();
            return;
        }
        _allClamps = config.StageList;
        if (!string.IsNullOrEmpty(countJson))
        {
            try
            {
                SaveDigCountJson saveDigCountJson = JsonConvert.DeserializeObject<SaveDigCountJson>(countJson);
                // A count saved for another activity is replaced by the welcome-gift count.
                if (saveDigCountJson.ActivityId == _curActivityId)
                {
                    _serverDigCount = saveDigCountJson.DigCount;
                    DiggingGameManager.LogError("玩家铲子个数 :::" + _serverDigCount);
                }
                else
                {
                    SaveNull();
                }
            }
            catch (System.Exception e)
            {
                SaveNull();
                Debug.LogError(e);
            }

        }
        if (!string.IsNullOrEmpty(digGridDataJson))
        {
            SaveDataJson gridData = JsonConvert.DeserializeObject<SaveDataJson>(digGridDataJson);
            // Grid data is used only when it belongs to this activity, together with its ClampId,
            // passed props and TempIndex.
            if (gridData.ActivityId == _curActivityId)
            {
                _serverData = gridData.GetSerializableData();
                _allServerGridData = gridData.GetSerializableGridData().ToList();
                TempIndex = gridData.TempIndex;
            }
            else
            {
                SaveNull();
            }
        }

        // With no usable saved stage data, play starts at the first stage in StageList.
        if (_serverData == null)
        {
            _serverData = new SandDigServerData();
            _serverData.ClampId = _allClamps[0];
        }

        // Refreshed once the count and stage are known, so the home red point matches the restored
        // state.
        SetRedPoint();
    }
    /// <summary>
    /// gm切换管卡
    /// </summary>
    public void GMSetClamp(int index)
    {
        if (_curActivityId <= 0 || _serverData == null)
        {
            return;
        }
        if (index >= _allClamps.Count)
        {
            index = _allClamps.Count - 1;
        }
        if (index < 0)
        {
            _serverData.ClampId = -1;
        }
        else
        {
            _serverData.ClampId = _allClamps[index];
        }
        NewData();
    }
    /// <summary>
    /// 处理管卡数据
    /// </summary>
    public async Task<bool> InitClientData(ClientDataHandleEnum handleType)
    {
        if (_serverData == null || _serverData.ClampId <= 0)
        {
            return false;
        }
        DiggingGameManager.LogError("初始化客户端管卡数据");
        string JsonPath = $"Clamp{_serverData.ClampId}";
        GContext.container.Resolve<DiggingGameManager>().GameState = SandDigGameState.LoadJson;
        AsyncOperationHandle<TextAsset> handle = Addressables.LoadAssetAsync<TextAsset>(JsonPath);
        // Turns the Addressables completion callback into a result that callers can await.
        TaskCompletionSource<bool> taskCompletion = new();

        handle.Completed += obj =>
        {
            if (obj.Status == AsyncOperationStatus.Succeeded)
            {
                DiggingGameManager.LogError("新管卡数据加载完毕");
                _dinggingSceneData = JsonConvert.DeserializeObject<DinggingSceneData>(obj.Result.ToString());
                // Saved grid progress must be applied right after parsing, before anything reads
                // the layout.
                _dinggingSceneData.AnalysisData(_allServerGridData);
                Addressables.Release(handle);
                if (handleType == ClientDataHandleEnum.PassClamp)
                {
                    GContext.container.Resolve<DiggingGameManager>().GameState = SandDigGameState.WaitPassLoading;
                }
                else if (handleType == ClientDataHandleEnum.EnterGame)
                {
                    GContext.container.Resolve<DiggingGameManager>().GameState = SandDigGameState.LoadJsonOver;
                }
                else if (handleType == ClientDataHandleEnum.Init)
                {
                    InitCheckClampPass();
                }
                // The result is set after the state changes above, so awaiting callers see them.
                taskCompletion.SetResult(true);
            }
            else
            {
                taskCompletion.SetResult(false);
                DiggingGameManager.LogError("Failed to load asset: " + JsonPath);
            }
        };

        return await taskCompletion.Task;
    }
    /// <summary>
    /// 互动项列表检查当前关卡是否已通过
    /// </summary>
    public void InitCheckClampPass()
    {
        List<int> allPropIds = new List<int>(GetAllPassIds());
        PropData[] propDatas = GetAllPropData();
        bool isPass = true;
        for (int i = 0; i < propDatas.Length; i++)
        {
            PropData propData = propDatas[i];
            if (!allPropIds.Contains(propData.PropId))
            {
                isPass = false;
                break;
            }
            allPropIds.Remove(propData.PropId);
        }
        if (!isPass)
        {
            isPass = true;
            var gridDatas = GetAllGridData();
            foreach (var data in gridDatas)
            {
                if (!data.IsBorder && !data.IsOpen)
                {
                    isPass = false;
                    break;
                }
            }
        }
        if (isPass)
        {
            DiggingStageReward stageReward = GContext.container.Resolve<Tables>().TbDiggingStageReward.Get(_serverData.ClampId);
            _serverData.ClampId = stageReward.NextTarget;
            NewData();
        }
    }
    /// <summary>
    /// 通关
    /// </summary>
    public void PassClamp()
    {
        GContext.container.Resolve<DiggingGameManager>().ClampIsPass = true;
        DiggingStageReward stageReward = GContext.container.Resolve<Tables>().TbDiggingStageReward.Get(_serverData.ClampId);
        PlayerItemData playerItemData = GContext.container.Resolve<PlayerItemData>();
        DiggingGameManager.LogError("获得的Drop奖励 ：：：" + stageReward.DropID);
        GContext.container.Resolve<DiggingGameManager>().itemDatas = playerItemData.AddItemByDrop(stageReward.DropID, true);
        _serverData.ClampId = stageReward.NextTarget;//下一关ID
        NewData();
    }
    /// <summary>
    /// 重置
    /// </summary>
    public void NewData()
    {
        TempIndex = -1;
        _serverData.ClickCount = 0;
        _serverData.Reset();
        _allServerGridData.Clear();
        _dinggingSceneData?.Reset();
        SaveAll();
    }

    public void NewClampInit()
    {
        GContext.Publish(new EventSandDigNewClamp(_serverData.ClampId));
        if (_serverData.ClampId <= 0)
        {
            DiggingGameManager.LogError("通关所有关卡!!!!!!!");
            return;
        }
        InitClientData(ClientDataHandleEnum.PassClamp);
    }
    /// <summary>
    /// 使用铲子
    /// </summary>
    public void UseDig()
    {
        _serverDigCount--;
        _serverData.ClickCount++;
        SaveDigCount();
        GContext.Publish<EventSandDigPropUpdate>(new());
    }
    /// <summary>
    /// 增加铲子
    /// </summary>
    public void AddDigCount(int count)
    {
        _serverDigCount += count;
        SaveDigCount();
    }
    /// <summary>
    /// 增加已通过的互动项
    /// </summary>
    public void AddProp(int id)
    {
        _serverData.PassPropIds.Add(id);
    }
    public List<int> GetAllPassIds()
    {
        return _serverData.PassPropIds;
    }
    /// <summary>
    /// 获取BroadData
    /// </summary>
    public DinggingSceneData GetBroadData()
    {
        return _dinggingSceneData;
    }
    /// <summary>
    /// These getters forward to the loaded layout, so they require a successful InitClientData.
    /// </summary>
    public BroadData[] GetAllBroadData()
    {
        return _dinggingSceneData.GetAllBroadData();
    }
    public GridData[] GetAllGridData()
    {
        return _dinggingSceneData.GetAllGridData();
    }
    public GridData GetGridData(int row, int col)
    {
        return _dinggingSceneData.GetGridData(row, col);
    }
    public PropData[] GetAllPropData()
    {
        return _dinggingSceneData.GetAllPropData();
    }
    /// <summary>
    /// 获取一组互动项临时数据
    /// </summary>
    public List<PropTempData> GetOnePropTempData()
    {
        if (TempIndex < 0)
        {
            TempIndex = _dinggingSceneData.GetOnePropTempDataIndex();
        }
        return _dinggingSceneData.GetAllPropTempData(TempIndex);
    }
    /// <summary>
    /// 获取TaskPos
    /// </summary>
    public Vector3 GetTaskPosPositon()
    {
        return _dinggingSceneData.GetTaskPosPositon();
    }
    public int GetDigCount()
    {
        return _serverDigCount;
    }
    public SandDigServerData GetServerData()
    {
        return _serverData;
    }
    public int GetCurClampId()
    {
        return _serverData.ClampId;
    }
    public int GetClickCount()
    {
        return _serverData.ClickCount;
    }
    /// <summary>
    /// 存储铲子个数
    /// </summary>
    public void SaveDigCount()
    {
        SetRedPoint();
        SaveDigCountJson digCountJson = new SaveDigCountJson();
        digCountJson.ActivityId = _curActivityId;
        digCountJson.DigCount = _serverDigCount;
        string json = JsonConvert.SerializeObject(digCountJson);
        PlayFabMgr.Instance.UpdateUserDataValue(DigCountKey, json);

        GContext.container.Resolve<FishingEventData>().SaveTransitionData(digCountJson.ActivityId, digCountJson.DigCount);
    }

    private void SetRedPoint()
    {
        RedPointManager.Instance.SetRedPointState("Home.Digging", _serverData != null && _serverData.ClampId > 0 && _serverDigCount >= redDot);
    }
    /// <summary>
    /// 存储挖掘数据
    /// </summary>
    public void SaveData()
    {
        SaveDataJson saveDataJson = new SaveDataJson();
        saveDataJson.ActivityId = _curActivityId;
        saveDataJson.SandDigServerData = _serverData.ToJson();
        saveDataJson.TempIndex = TempIndex;
        GridData[] allGridDatas = _dinggingSceneData?.GetAllGridData() ?? new GridData[0];
        string jsonStr = allGridDatas.Length > 0 ? "[" : string.Empty;
        for (int i = 0; i < allGridDatas.Length; i++)
        {
            if (i == allGridDatas.Length - 1)
            {
                jsonStr += allGridDatas[i].ToJson() + "]";
            }
            else
            {
                jsonStr += allGridDatas[i].ToJson() + ",";
            }
        }
        saveDataJson.AllGridJson = jsonStr;
        string json = JsonConvert.SerializeObject(saveDataJson);
        PlayFabMgr.Instance.UpdateUserDataValue(DigGridDataKey, json);
    }
    public void SaveAll()
    {
        SaveDigCount();
        SaveData();
    }

    private void SaveNull()
    {
        _serverDigCount = GContext.container.Resolve<FishingEventData>().GetInitWelcomeGift(_curActivityId);
        SaveDigCount();
        PlayFabMgr.Instance.UpdateUserDataValue(DigGridDataKey, string.Empty);
    }
}
