/*
 * Mirrors user data locally in PlayerPrefs and sends writes to PlayFab in batches. CompareDatas
 * must run first for a user: it merges the remote records with the stored local copy and creates
 * the localData and lastUpdateTime maps that UpdateUserDataValue and GetLocalData use. Writes
 * queue in a ring of five dictionaries. Awake starts a loop that every 40 seconds sends the head
 * dictionary and rotates it to the back, and pause or quit each flush one batch. SyncDataImmidiate
 * bypasses the queue for a single key and reports success.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Threading;
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UniRx;

public class PlayFabMgr : MonoBehaviour
{
    /// <summary>
    /// Seconds between background flushes.
    /// </summary>
    private const int USER_DATA_UPDATE_INTERVAL = 40;
    /// <summary>
    /// Number of dictionaries in the write ring; with the 10-key cap per dictionary, at most 50
    /// distinct keys can be queued.
    /// </summary>
    private const int Buffer_Count = 5;
    private const string Last_Update_Time_Key_Prefix = "LastUpdateTime";
    private const string Local_Data_Key_prefix = "LocalData";

    private string Last_Update_Time_Key;
    private string Local_Data_Key;

    private LinkedList<Dictionary<string, string>> dataBuffer;
    /// <summary>
    /// Spare dictionary exchanged with the ring head on each sync; afterwards it holds the batch
    /// just sent.
    /// </summary>
    private Dictionary<string, string> swapData;
    /// <summary>
    /// UTC ticks of the last write per key, persisted next to localData.
    /// </summary>
    private Dictionary<string, long> lastUpdateTime;
    private Dictionary<string, string> localData;

    private CancellationTokenSource tokenSource;

    /// <summary>
    /// Set in Awake; null until a PlayFabMgr has awoken, and a later instance replaces it.
    /// </summary>
    private static PlayFabMgr _instance;
    public static PlayFabMgr Instance
    {
        get
        {
            return _instance;
        }
    }

    public Dictionary<string,string> CompareDatas(Dictionary<string, UserDataRecord> remoteDatas,string userId)
    {
        // Keys include the user id so that different accounts on one device keep separate local
        // copies.
        Last_Update_Time_Key = $"{Last_Update_Time_Key_Prefix}_{userId}";
        Local_Data_Key = $"{Local_Data_Key_prefix}_{userId}";
        string lastTimeKeyString = PlayerPrefs.GetString(Last_Update_Time_Key, string.Empty);
        var currentTime = ZZTimeHelper.UtcNow().Ticks;
        localData = new Dictionary<string, string>();
        lastUpdateTime = new Dictionary<string, long>();
        //false 初始化
        if (string.IsNullOrEmpty(lastTimeKeyString))
        {
            //跳过初始化     从remote到local时appid变化
            if (remoteDatas != null && remoteDatas.Count > 0)
            {
                // With no saved timestamps, the remote records are taken as they are, with their
                // server timestamps; with no remote records either, both maps stay empty.
                lastUpdateTime = remoteDatas.ToDictionary(x => x.Key, x => x.Value.LastUpdated.Ticks);
                localData = remoteDatas.ToDictionary(x => x.Key, x => x.Value.Value);
            }
        }
        else
        {
            if (remoteDatas == null) remoteDatas = new Dictionary<string, UserDataRecord>();
            // Both local maps are parsed from PlayerPrefs; the two keys are written together below
            // and in UpdateUserDataValue.
            var localTime = JsonConvert.DeserializeObject<Dictionary<string, long>>(lastTimeKeyString);
            var localData = JsonConvert.DeserializeObject<Dictionary<string, string>>(PlayerPrefs.GetString(Local_Data_Key));
            // Each key present on either side is resolved once.
            var totalKey = localData.Keys.Concat(remoteDatas.Keys).Distinct();
            foreach (var stubKey in totalKey)
            {
                var localValue = localData.ContainsKey(stubKey) ? localData[stubKey] : null;
                var remoteValue = remoteDatas.ContainsKey(stubKey) ? remoteDatas[stubKey].Value : null;
                var localTick = localTime.ContainsKey(stubKey) ? localTime[stubKey] : 0;
                var remoteTick = remoteDatas.ContainsKey(stubKey) ? remoteDatas[stubKey].LastUpdated.Ticks : 0;
                //local 无值则取remote
                if (localValue == null)
                {
                    // Key only on the server: take the server value and time.
                    this.localData[stubKey] = remoteValue;
                    lastUpdateTime[stubKey] = remoteTick;
                }
                //remote 无值则取local
                else if (remoteValue == null)
                {
                    // Key only local: queue it for upload and stamp it with the current time.
                    UpdateUserDataValue(stubKey, localValue);
                    lastUpdateTime[stubKey] = currentTime;
                    this.localData[stubKey] = localValue;
                }
                else
                {
                    //如果差距超过1分钟
                    if (Math.Abs(localTick - remoteTick)>600000000)
                    {
                        //如果local时间戳大于remote 则采用local数据 并写入服务器
                        if (localTick > remoteTick)
                        {
                            // 600000000 ticks is 60 seconds. When the timestamps are further
                            // apart, the newer side wins, and a newer local value is re-uploaded;
                            // e.g. a local copy 90 s newer than the remote one is pushed.
                            UpdateUserDataValue(stubKey, localValue);
                            lastUpdateTime[stubKey] = currentTime;
                            this.localData[stubKey] = localValue;
                        }
                        else
                        {
                            // Remote newer by more than a minute: adopt it without uploading.
                            lastUpdateTime[stubKey] = remoteTick;
                            this.localData[stubKey] = remoteValue;
                        }
                    }
                    //差距在1分钟内 则采用local的时间戳 以及datavalue
                    else
                    {
                        // Timestamps within a minute: local value and time are kept, and nothing
                        // is uploaded.
                        lastUpdateTime[stubKey] = localTick;
                        this.localData[stubKey] = localValue;
                    }
                }
            }
        }
        //json化存储
        PlayerPrefs.SetString(Last_Update_Time_Key, LitJson.JsonMapper.ToJson(lastUpdateTime));
        //直接返回数据
        PlayerPrefs.SetString(Local_Data_Key, LitJson.JsonMapper.ToJson(this.localData));
        // Returns the same map object that later UpdateUserDataValue calls modify, until
        // CompareDatas runs again.
        return this.localData;
    }

    void Awake()
    {
        _instance = this;
        InitBuffer();
        tokenSource = new CancellationTokenSource();
        // Starts the background flush loop; the async void call returns at its first await.
        UpdateUserDataValue(tokenSource.Token);
    }

    void InitBuffer()
    {
        dataBuffer = new LinkedList<Dictionary<string, string>>();
        // Pre-filling the ring lets SyncData always read dataBuffer.First.
        for (int i = 0; i < Buffer_Count; i++)
        {
            dataBuffer.AddLast(new Dictionary<string, string>());
        }
        swapData = new Dictionary<string, string>();
    }

    void OnApplicationPause(bool is_pause)
    {
        if (is_pause)
        {
            // Cancelling only ends the loop once its current delay finishes; the call below sends
            // one batch right away.
            tokenSource.Cancel();
            tokenSource = null;
            SyncData();
        }
        else
        {
            // Resuming starts a new loop, which flushes at once and then once every interval.
            tokenSource = new CancellationTokenSource();
            UpdateUserDataValue(tokenSource.Token);
        }
    }

    private async void UpdateUserDataValue(CancellationToken token)
    {
        try
        {
            // Each pass sends at most one batch, so several full dictionaries drain at one per 40
            // seconds.
            while (!token.IsCancellationRequested)
            {
                SyncData();
                await Task.Delay(TimeSpan.FromSeconds(USER_DATA_UPDATE_INTERVAL));
            }
        }
        catch (Exception)
        {
        }
    }

    private void OnApplicationQuit()
    {
        // Null-conditional because a pause without a resume leaves tokenSource null.
        tokenSource?.Cancel();
        tokenSource = null;
        SyncData();
    }

    public void UpdateUserDataValue(string key, string data, bool remoteStore = true)
    {
        if (remoteStore)
        {
            // Picks the first dictionary that already holds the key or has fewer than 10 entries,
            // so repeated writes overwrite the queued value. If all five are full and none holds
            // the key, nothing is queued, but the local copy is still updated.
            LinkedListNode<Dictionary<string, string>> node = dataBuffer.First;
            while (node != null)
            {
                Dictionary<string, string> dic = node.Value;
                if (!dic.ContainsKey(key) && dic.Count >= 10)
                {
                    node = node.Next;
                    continue;
                }
                node.Value[key] = data;
                break;
            }
        }
        // Requires CompareDatas to have created localData and lastUpdateTime.
        localData[key] = data;
        lastUpdateTime[key] = ZZTimeHelper.UtcNow().Ticks;
        //json化存储
        PlayerPrefs.SetString(Last_Update_Time_Key, LitJson.JsonMapper.ToJson(lastUpdateTime));
        PlayerPrefs.SetString(Local_Data_Key, LitJson.JsonMapper.ToJson(localData));
    }

    public string GetLocalData(string key)
    {
        if (localData.ContainsKey(key))
            return localData[key];
        return null;
    }

    private void SyncData()
    {
        LinkedListNode<Dictionary<string, string>> bufferNode = dataBuffer.First;
        // Nothing is sent when the head dictionary is empty.
        if (bufferNode.Value.Count == 0) { return; }
        Dictionary<string, string> toSyncData = bufferNode.Value;
        // The cleared spare takes the head's place in the node, and the batch being sent becomes
        // the new spare, so no dictionary is allocated per sync. The node then moves to the back
        // of the ring.
        swapData.Clear();
        bufferNode.Value = swapData;
        swapData = toSyncData;
        dataBuffer.RemoveFirst();
        dataBuffer.AddLast(bufferNode);

        UpdateUserDataRequest req = new UpdateUserDataRequest
        {
            Data = swapData,
            Permission = UserDataPermission.Public,
        };
        // The batch is not kept for retry; the error callback UpdateFaild has an empty body.
        PlayFabClientAPI.UpdateUserData(req, null, UpdateFaild);
    }

    private void UpdateFaild(PlayFabError error)
    {
    }

    public async Task<bool> SyncDataImmidiate(string key,string data)
    {
        // Drops any queued value for the key so that a later batch flush cannot overwrite this
        // write with an older one; localData is not touched here.
        foreach (var item in dataBuffer)
        {
            if (item.ContainsKey(key))
            {
                item.Remove(key);
            }
        }
        UpdateUserDataRequest req = new UpdateUserDataRequest
        {
            Data = new Dictionary<string, string> { { key, data } },
            Permission = UserDataPermission.Public,
        };

        // Turns the callback API into a Task that completes with true on success and false on
        // error.
        TaskCompletionSource<bool> taskSource = new TaskCompletionSource<bool>();
        PlayFabClientAPI.UpdateUserData(req,
            result => { taskSource.SetResult(true); },
            error =>
            {
                taskSource.SetResult(false);
                Debug.LogError("[PlayFabMgr]UpdateUserData Error: " + error);
            });
        return await taskSource.Task;
    }
}
