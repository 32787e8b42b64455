/*
 * Queues pop-ups from three sources and shows them one at a time. Gift packs come before
 * configured event pop-ups, and event pop-ups come before custom UIs. The Add methods filter
 * entries by per-user, per-day PlayerPrefs keys and by caps from TbGlobalConfig before queueing
 * them. ShowFaceUI picks the head entry and ShowUI opens it. NextFaceUI then waits until the
 * opened GameObject is destroyed or deactivated, and calls ShowFaceUI with that UI's name so the
 * finished entry is removed and the next one opens. The isFace flag and the ConfirmTask field are
 * shared by these async void methods so that only one pop-up is open at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using game;
using GameCore;
using UnityEngine;

public class FaceUIService : IFaceUIService
{
    /// <summary>
    /// Holds the redirect ID of the entry being opened. It is reset to zero one frame after ShowUI
    /// is started, or at once when an event entry has no UI type.
    /// </summary>
    public int curRedirectID { get; set; }
    private List<FaceUIData>      faceUIDatas      = new List<FaceUIData>();
    private List<FaceGiftUIData>  FaceGiftUIDatas  = new List<FaceGiftUIData>();
    private Queue<FaceCustomUIData> faceCustomUIDatas = new Queue<FaceCustomUIData>();
    public int GetFaceUICount() { return faceUIDatas.Count + FaceGiftUIDatas.Count + faceCustomUIDatas.Count; }

    /// <summary>
    /// Searches the custom queue head first, then the gift list, then the event list, and stops at
    /// the first source that matches. Custom and gift entries match on faceUI.Name. Event entries
    /// match on the config Prefab, and every event with that prefab is removed. Custom entries
    /// behind the queue head are never checked.
    /// </summary>
    private void RemoveFace(string uiName)
    {
        if (faceCustomUIDatas.Count > 0 && faceCustomUIDatas.Peek().faceUI.Name == uiName)
        {
            faceCustomUIDatas.Dequeue();
            return;
        }
        if (FaceGiftUIDatas.Count > 0)
        {
            int flag = 0;
            for (int i = 0; i < FaceGiftUIDatas.Count; i++)
            {
                if (FaceGiftUIDatas[i].faceUI.Name == uiName)
                {
                    FaceGiftUIDatas.RemoveAt(i);
                    flag = 1;
                    break;
                }
            }
            if (flag > 0) return;
        }
        if (faceUIDatas.Count > 0)
        {
            faceUIDatas.RemoveAll((FaceUIData x) => x.faceUI.Prefab == uiName);
            return;
        }
    }

    public async void ShowFaceUI(string uiName = "")
    {
        var _ =new  CurRewardQCount();
        // A non-empty name means that UI has closed, so the count query is published and then that
        // entry is removed. With an empty name the query is not published.
        if (!string.IsNullOrEmpty(uiName))
        {
            GContext.Publish(_);
            RemoveFace(uiName);
        }
        // While a pop-up is open nothing new is shown; NextFaceUI calls back here after it closes.
        if (isFace) return;

        // A nonzero count blocks all three queues and falls through to the close event below.
        // Example: with one gift and two events queued and a count of 0, the gift is shown first
        // and the events wait until it closes.
        if (FaceGiftUIDatas.Count > 0 && _.count==0)
        {
            var data = FaceGiftUIDatas[0];
            var type = data.faceUI;
            curRedirectID = data.redirectID;
            ShowUI(data.faceUI,type.Name);
            // ShowUI is async void, so it returns at its first await and this method goes on to
            // clear the ID a frame later.
            await Awaiters.NextFrame;
            curRedirectID = 0;
        }
        else if (faceUIDatas.Count > 0&& _.count==0)
        {
            var data = faceUIDatas[0];
            var type = data.faceUI;
            curRedirectID = data.redirectID;
            // An event whose prefab has no UI type is not shown; it is dropped and the next one is tried.
            if (UITypes.GetUIType(type.Prefab) != null)
            {
                ShowUI(UITypes.GetUIType(type.Prefab), type.Prefab);
                await Awaiters.NextFrame;
                curRedirectID = 0;
            }
            else
            {
                curRedirectID = 0;
                faceUIDatas.RemoveAt(0);
                // Calling again with an empty name tries the next event, or falls to the custom
                // queue or the close event.
                ShowFaceUI();
            }
        }
        else if (faceCustomUIDatas.Count > 0 && _.count==0)
        {
            // Custom entries are peeked, not dequeued; RemoveFace dequeues the head once it
            // closes.
            var data = faceCustomUIDatas.Peek();
            ShowUI(data.faceUI, data.faceUI.Name);
        }
        else
        {
            // Also reached when entries are queued but the count was nonzero.
            GContext.Publish(new FaceUICloseEvent());
        }
    }
    /// <summary>
    /// Set from the start of ShowUI until the shown object closes, the open fails, or StopFaceUI
    /// runs.
    /// </summary>
    bool isFace = false;
    private async void ShowUI(UIType ui_type,string uiname)
    {
        isFace=true;
        var go=await UIManager.Instance.ShowUIPack(ui_type);
        // When the UI could not be opened, passing its name removes the failed entry and tries the
        // next one.
        if(go==null){
            isFace=false;
            ShowFaceUI(uiname);
            return;
        }
        NextFaceUI(go,uiname);
    }
    /// <summary>
    /// Completion source for the pop-up currently open, or null when none is waiting.
    /// AwaitConfirmTask completes it and StopFaceUI cancels it.
    /// </summary>
    System.Threading.Tasks.TaskCompletionSource<bool> ConfirmTask;
    private async void NextFaceUI(GameObject go,string uiname)
    {
        var task = new System.Threading.Tasks.TaskCompletionSource<bool>();
        try
        {
            ConfirmTask=task;
            // Starts the polling without awaiting it; the polling completes task when go closes.
            AwaitConfirmTask(go);
            await task.Task;
            ConfirmTask = null;
            isFace = false;
            ShowFaceUI(uiname);
        }
        catch (OperationCanceledException e)
        {
            Debug.Log($"<color=yellow> Manual Stop Face => {uiname}</color>");
            // A stopped pop-up is removed, but the next one is not shown until ShowFaceUI is
            // called again.
            RemoveFace(uiname);
        }
        finally
        {
            // Resets state only if no newer pop-up has replaced ConfirmTask in the meantime.
            if(ConfirmTask == task){isFace=false;ConfirmTask.Task?.Dispose();ConfirmTask=null;}
        }
    }
    private async void AwaitConfirmTask(GameObject go)
    {
        // Captured so that, if a newer pop-up or StopFaceUI replaced ConfirmTask during the wait,
        // this waiter exits without touching it.
        var task = ConfirmTask;
        await Awaiters.Until(() => (go == null || !go.activeSelf));
        if (ConfirmTask != task) return;
        isFace=false;
        if(ConfirmTask != null&&!ConfirmTask.Task.IsCompleted)ConfirmTask.SetResult(true);
    }

    /// <summary>
    /// Cancelling makes the await in NextFaceUI throw, so its catch removes the current entry. With
    /// nothing waiting, only isFace is cleared.
    /// </summary>
    public void StopFaceUI()
    {
        isFace=false;
        if(ConfirmTask != null)ConfirmTask.SetCanceled();
    }
    /// <summary>
    /// Queues a custom UI at most once per day of the year per user, with the last day stored under
    /// "{Name}_{userId}". Example: stored 40, today 41, so the key becomes 41 and the UI is queued.
    /// A second call on day 41 is ignored unless forceAdd is set.
    /// </summary>
    public void AddFaceCustomUIData(GameCore.UIType faceUI, bool forceAdd = false)
    {
        var flag = false;
        var day = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
        var userId = GContext.container.Resolve<IUserService>().UserId;
        if (UnityEngine.PlayerPrefs.GetInt($"{faceUI.Name}_{userId}", 0) != day)
        {
            UnityEngine.PlayerPrefs.SetInt($"{faceUI.Name}_{userId}", day);
            flag = true;
        }
        if (flag || forceAdd)
        {
            var t = new FaceCustomUIData(faceUI);
            faceCustomUIDatas.Enqueue(t);
        }
    }

    /// <summary>
    /// Without forceAdd, a gift is rejected when ShowPopupPack entries are already queued or the
    /// same UI type is present, and is otherwise queued once per day per id. forceAdd skips all of
    /// these checks.
    /// </summary>
    public void AddGiftFaceUI(int id,GameCore.UIType faceUI, int PackType,bool forceAdd = false)
    {
        var flag = false;
        if (!forceAdd)
        {
            var config = GContext.container.Resolve<Tables>().TbGlobalConfig;
            if (FaceGiftUIDatas.Count >= config.ShowPopupPack || FaceGiftUIDatas.Where(a => a.faceUI == faceUI).Count() > 0) return;

            var day = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
            var userId = GContext.container.Resolve<IUserService>().UserId;
            if (UnityEngine.PlayerPrefs.GetInt($"{id}_{userId}", 0) != day)
            {
                UnityEngine.PlayerPrefs.SetInt($"{id}_{userId}", day);
                flag = true;
            }

        }

        if (flag || forceAdd)
        {
            // Holds for both paths: a second gift with the same id is never queued. Without
            // forceAdd, the day has already been recorded before this check.
            if (FaceGiftUIDatas.Where(a => a.redirectID == id).Count() > 0) return;
            FaceGiftUIData t = new FaceGiftUIData(faceUI,id,PackType);
            FaceGiftUIDatas.Add(t);
            // Lower PackType values are shown first.
            FaceGiftUIDatas.Sort((a, b) => a.PackType.CompareTo(b.PackType));
        }
    }

    public void AddFaceUIData(int id, int redirectID,int NoticeType)
    {
        var config = GContext.container.Resolve<Tables>().TbGlobalConfig;
        var faceUIConfig = GContext.container.Resolve<Tables>().TbFaceUI.GetOrDefault(id);

        // Ids with no TbFaceUI entry are ignored.
        if(faceUIConfig == null)return;

        // The cap counts and applies to ServerType 0 events only. The outer total test is a
        // shortcut, since the filtered count cannot reach the cap unless the total does.
        if (faceUIDatas.Count >= config.ShowPopupEvent && faceUIConfig.ServerType == 0)
        {
            if (faceUIDatas.Where(x => x.faceUI.ServerType == 0).Count() >= config.ShowPopupEvent) return;
        }

        var flag = false;
        if (faceUIConfig.NoticeType == NoticeType)
        {
            var day = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
            var userId = GContext.container.Resolve<IUserService>().UserId;
            // The first call for this id on a new day resets the per-prefab counter. The counter
            // then allows NoticeParam additions that day. Example: with NoticeParam 2, two calls
            // queue the event and the third is ignored until the day changes. Events that share a
            // Prefab share this counter.
            if (UnityEngine.PlayerPrefs.GetInt($"{id}_{userId}", 0) != day)
            {
                UnityEngine.PlayerPrefs.SetInt($"{id}_{userId}", day);
                UnityEngine.PlayerPrefs.SetInt($"{faceUIConfig.Prefab}_{userId}", 0);
            }
            var num = UnityEngine.PlayerPrefs.GetInt($"{faceUIConfig.Prefab}_{userId}", 0);
            if (num < faceUIConfig.NoticeParam)
            {
                UnityEngine.PlayerPrefs.SetInt($"{faceUIConfig.Prefab}_{userId}", num + 1);
                flag = true;
            }
        }

        // ServerType 1 with NoticeType 2 is queued without the daily counter.
        if (flag || (faceUIConfig.ServerType==1 && NoticeType==2))
        {
            FaceUIData t = new FaceUIData(faceUIConfig,redirectID);
            faceUIDatas.Add(t);
            // Lower FaceOrder values are shown first.
            faceUIDatas.Sort((a, b) => a.faceUI.FaceOrder.CompareTo(b.faceUI.FaceOrder));
        }
    }
}
