/*
 * Downloads Addressables content ahead of use and reports how far each download has got. Loading
 * awaits its download inline and drives the LoadingScreen sub-progress bar. Load(string) and Loads
 * start a background download through the private Load overload, which publishes
 * LoadProgressEvent, while Load(List<string>) feeds a one-at-a-time key queue drained by LoadKey.
 * loadResourceDatas is the shared record of running downloads, keyed by the first label of a
 * request, so a repeat request for that label joins or re-targets the running download instead of
 * starting another. curName decides which background download may publish progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using DG.Tweening;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;

public class LoadResourceService : ILoadResourceService
{
    /// <summary>
    /// Maps a request key to its running download handle; entries are added when a download starts
    /// and removed when it ends, so ContainsKey means the download is still in flight.
    /// </summary>
    private Dictionary<string, AsyncOperationHandle> loadResourceDatas = new Dictionary<string, AsyncOperationHandle>();

    //下载队列
    private LinkedList<string> loadQueue = new LinkedList<string>();

    /// <summary>
    /// Divisor that turns a byte count into megabytes, e.g. 3145728 / byte2mb = 3.0.
    /// </summary>
    private const float byte2mb = 1024 * 1024f;

    /// <summary>
    /// 当前下载文件名
    /// </summary>
    public string curName { get; private set; }

    /// <summary>
    /// Last label passed to Load(string) or the first label of Loads, set even when the call then
    /// throws or finds nothing to download.
    /// </summary>
    public string oldName { get; private set; }

    /// <summary>
    /// 提前下载，不起加载效果
    /// </summary>
    /// <param name="assetName"></param>
    /// <param name="progress"></param>
    public async Task Loading(List<string> assetName, Action<float> progress)
    {
        // Only the first name is used as the key, so an empty list throws here; if a download
        // under that key is already running, this waits on it and mirrors its percent instead of
        // starting a second one.
        if (loadResourceDatas.ContainsKey(assetName[0]))
        {
            var handle = loadResourceDatas[assetName[0]];
            while (!handle.IsDone)
            {
                progress?.Invoke(handle.GetDownloadStatus().Percent);
                await Awaiters.NextFrame;
            }
            handle = new AsyncOperationHandle();
        }
        else
        {
            var locationsOp = Addressables.LoadResourceLocationsAsync(assetName, Addressables.MergeMode.Union);
            var locations = await locationsOp.Task;
            var size = await Addressables.GetDownloadSizeAsync(locations).Task;
            // A download is only started above 1024 bytes; smaller or zero sizes skip straight to
            // reporting 1.
            if (size > 1024)
            {
                LoadingScreen.SetLoadingInfo("");
                var bar = 0f;
                // Retries with no limit until a download finishes without failure and reports a
                // nonzero byte total or leaves nothing to download. A persistent failure keeps this
                // loop running.
                do
                {
                    var handle = Addressables.DownloadDependenciesAsync(locations.Select(a=> a.PrimaryKey), Addressables.MergeMode.Union, false);
                    // Registering the handle lets Load, Loads and other Loading calls with the
                    // same first name see this download as in flight.
                    loadResourceDatas[assetName[0]] = handle;
                    
                    LoadingScreen.SetSubProgress(0f, "");
                    LoadingScreen.ShowSubProgressBar();
                    while (!handle.IsDone && handle.Status != AsyncOperationStatus.Failed)
                    {
                        var status = handle.GetDownloadStatus();
                        // bar keeps the highest percent seen, so the reported progress never moves
                        // backwards within one attempt.
                        if(status.Percent > bar)
                        {
                            bar = status.Percent;
                        }
                        progress?.Invoke(bar);
                        LoadingScreen.SetSubProgress(bar, $"{GetSizeByBytes(status.TotalBytes, bar)}");
                        await Awaiters.NextFrame;
                    }

                    LoadingScreen.HideSubProgressBar();
                    loadResourceDatas.Remove(assetName[0]);
                    if(handle.Status != AsyncOperationStatus.Failed && handle.OperationException == null && (handle.GetDownloadStatus().TotalBytes > 0 || await Addressables.GetDownloadSizeAsync(locations).Task == 0))
                    {
                        Addressables.Release(handle);
                        break;
                    }
                    else
                    {
                        // Resetting bar lets the next attempt report from zero instead of the
                        // previous attempt's high mark.
                        bar = 0;
                        Addressables.Release(handle);
                        handle = new AsyncOperationHandle();
                    }

                }while(true);
            }
            Addressables.Release(locationsOp);
            locationsOp = new AsyncOperationHandle<IList<IResourceLocation>>();
            locations = null;
        }
        // Reached on each path that does not throw, including the joined and skipped ones, so the
        // caller sees a final 1.
        progress?.Invoke(1f);
    }

    /// <summary>
    /// Shows downloaded and total megabytes, e.g. total 52428800 bytes at percent 0.5 gives
    /// "25.0MB/50.0MB".
    /// </summary>
    string GetSizeByBytes(long total, float percent)
    {
        return (percent * total / byte2mb).ToString("0.0") + "MB" + "/" + (total / byte2mb).ToString("0.0") + "MB";
    }

    /// <summary>
    /// Two-decimal variant, e.g. 1572864 bytes gives "1.50MB".
    /// </summary>
    string GetSizeByBytes(long total)
    {
        return (total / byte2mb).ToString("0.00") + "MB";
    }

    /// <summary>
    /// 加载结果
    /// true: 表示不需要加载
    /// false: 等待加载
    /// </summary>
    /// <returns></returns>
    public async Task<bool> Load(string label)
    {
        try
        {
            oldName = label;
            // A label that is already downloading returns false at once and becomes curName, so
            // its running download starts publishing progress events again.
            if (loadResourceDatas.ContainsKey(label))
            {
                curName = label;
                return false;
            }
            var locationsOp = Addressables.LoadResourceLocationsAsync(label);
            // The waiting block covers the location and size queries; the catch hides it again if
            // either query throws.
            UIManager.ShowWaitingBlock("LoadResourceService::Load", null, 1500, 10000);
            var locations = await locationsOp.Task;
            var size = await Addressables.GetDownloadSizeAsync(locations).Task;
            UIManager.HideWaitingBlock("LoadResourceService::Load");
            // Sizes of 0 or 1 byte count as nothing to download and return true; larger sizes
            // start a background download that is not awaited, and false tells the caller to wait
            // for LoadProgressEvent.
            if (size > 1)
            {
                Load(label, size, locations.Select(a => a.PrimaryKey));
                return false;
            }
            Addressables.Release(locationsOp);
            return true;
        }
        catch (Exception e)
        {
            UIManager.HideWaitingBlock("LoadResourceService::Load");
            Debug.LogError(e);
        }
        // An exception also ends in false, even though no download was started.
        return false;
    }

    /// <summary>
    /// Same flow as Load(string), but locations for all labels are merged as a union and the
    /// download is keyed by labels[0], so an empty list throws and is only logged.
    /// </summary>
    public async Task<bool> Loads(List<string> labels)
    {
        try
        {
            oldName = labels[0];
            if (loadResourceDatas.ContainsKey(labels[0]))
            {
                curName = labels[0];
                return false;
            }
            var locationsOp = Addressables.LoadResourceLocationsAsync(labels, Addressables.MergeMode.Union);
            UIManager.ShowWaitingBlock("LoadResourceService::Loads", null, 1500, 10000);
            var locations = await locationsOp.Task;
            var size = await Addressables.GetDownloadSizeAsync(locations).Task;
            UIManager.HideWaitingBlock("LoadResourceService::Loads");
            if (size > 1)
            {
                Load(labels[0], size, locations.Select(a => a.PrimaryKey));
                return false;
            }
            Addressables.Release(locationsOp);

            return true;
        }
        catch (Exception e)
        {
            UIManager.HideWaitingBlock("LoadResourceService::Loads");
            Debug.LogError(e);
        }
        return false;
    }

    /// <summary>
    /// Fire-and-forget, so callers cannot await it. Each primary key not already queued goes on
    /// loadQueue, and only the add that brings the length to 1 starts LoadKey, because LoadKey
    /// keeps the current key at the front until its download finishes.
    /// </summary>
    public async void Load(List<string> label)
    {
        var locationsOp = Addressables.LoadResourceLocationsAsync(label, Addressables.MergeMode.Union);
        var locations = await locationsOp.Task;
        var size = await Addressables.GetDownloadSizeAsync(locations).Task;
        if (size > 0)
        {
            for (int i = 0; locations.Count > i; i++)
            {
                if (!loadQueue.Contains(locations[i].PrimaryKey))
                {
                    loadQueue.AddLast(locations[i].PrimaryKey);
                    if (loadQueue.Count == 1)
                        LoadKey();
                }
            }
        }
        Addressables.Release(locationsOp);
    }

    /// <summary>
    /// Runs unawaited; setting curName first means a newer call takes over progress publishing from
    /// any older background download.
    /// </summary>
    private async void Load(string name, float totalDownloadSize, IEnumerable keys)
    {
        try
        {
            curName = name;
            var handle = Addressables.DownloadDependenciesAsync(keys, Addressables.MergeMode.Union, false);
            loadResourceDatas[name] = handle;
            LoadProgressEvent progressEvent = new LoadProgressEvent() { name = name, progress = handle.GetDownloadStatus().Percent, totalDownloadSize = totalDownloadSize };

            while (!handle.IsDone && handle.Status != AsyncOperationStatus.Failed)
            {

                // Polls every 0.2 seconds and publishes only while this download is the current
                // one; other running downloads continue without events.
                if (name == curName)
                {
                    progressEvent.progress = handle.GetDownloadStatus().Percent;
                    progressEvent.totalDownloadSize = totalDownloadSize;
                    GContext.Publish(progressEvent);
                }
                await Awaiters.Seconds(0.2f);
            }

            // The final event carries either isSucceeded or isFailed, and again only reaches
            // listeners for the current download.
            if (name == curName)
            {
                if (handle.Status != AsyncOperationStatus.Failed)
                {
                    progressEvent.progress = 1.0001f;
                    progressEvent.isSucceeded = true;
                }
                else
                {
                    progressEvent.isFailed = true;
                }
                progressEvent.totalDownloadSize = totalDownloadSize;
                GContext.Publish(progressEvent);
            }

            Addressables.Release(handle);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        // Placed outside the try so the entry is removed even after an exception, letting the same
        // name be requested again.
        loadResourceDatas.Remove(name);
    }

    /// <summary>
    /// Drains loadQueue one key at a time; a key is removed only after its download ends and one
    /// frame passes, which keeps it visible to the Contains check in Load(List&lt;string&gt;) and
    /// stops a second drain loop from starting.
    /// </summary>
    async void LoadKey()
    {
        while (loadQueue.Count > 0)
        {
            var key = loadQueue.First.Value;
            var handle = Addressables.DownloadDependenciesAsync(key, false);
            await handle.Task;
            Addressables.Release(handle);
            await Awaiters.NextFrame;
            loadQueue.RemoveFirst();
            handle = new AsyncOperationHandle();
        }
    }
}
