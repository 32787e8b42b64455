/*
 * Keeps a UTC game clock that is corrected toward server time. RequestSvrTime fetches the server
 * time over HTTP behind a waiting block and, on success, stores the difference through AdjustTime.
 * On failure it publishes a failed event and shows a popup whose buttons retry. WathForcusChange
 * adds a refetch each time the app regains focus.
 */
using System;
using System.Threading.Tasks;
using GameCore;
using asap.core;
using UnityEngine;

public class ZZTimeHelper
{
    public static TimeSpan timeDiff = TimeSpan.Zero;

    public static DateTime UtcNow()
    {
        // With an offset of 30 and a stored difference of 2 minutes, the result runs 2.5 minutes
        // ahead of the device clock.
        return DateTime.UtcNow.AddSeconds(LocalTimeOffsetInSec) + timeDiff;
    }

    public static bool isAttachedToFChange = false;

    public static int LocalTimeOffsetInSec = 0;
    
    public static void AdjustTime(DateTime svrTime)
    {
        TimeSpan diff = svrTime - DateTime.UtcNow;
        // A server 45 s ahead keeps timeDiff at zero, while one 90 s ahead stores +90 s.
        if (Mathf.Abs((float)diff.TotalSeconds) < 60f)
        {
            //服务器时间和本地时间相差60s以内 用本地时间
            timeDiff = TimeSpan.Zero;
            return;
        }
        timeDiff = diff;
    }

    public static void WathForcusChange()
    {
        // The flag keeps a second call from adding a second handler.
        if (!isAttachedToFChange)
        {
            Application.focusChanged += (focused) =>
            {
                if (focused)
                {
                    Debug.Log("[ZZTimeHelper] RequestSvrTime");
                    RequestSvrTime();
                }
            };
            isAttachedToFChange = true;
        }
    }

    private static bool isRequesting = false;

    public static async Task RequestSvrTime()
    {
        // A call made while another is in progress returns at once without waiting for it.
        if (isRequesting)
        {
            return;
        }

        GameCore.UIManager.ShowWaitingBlock("RequestSvrTime", null, 1500, 10000);
        isRequesting = true;

        // Null means the request failed, timed out or returned unreadable text.
        DateTime? svrTime = await GetSvrTime();
        
        isRequesting = false;
        GameCore.UIManager.HideWaitingBlock("RequestSvrTime");
        if (svrTime != null)
        {
            AdjustTime(svrTime.Value);
            GContext.Publish(new RequestSvrTimeEvent() { Status = true });
        }
        else
        {
            GContext.Publish(new RequestSvrTimeEvent() { Status = false });
            var panel = await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel);
            var popup = panel.GetComponent<NoticeConfirmPopupPanel>();
            string msg = LocalizationMgr.GetText("UI_FishingReconnectPanel_101003");
            string txtOK = LocalizationMgr.GetText("UI_FishingRewardPanel_101022");
            string title = LocalizationMgr.GetText("UI_FishingReconnectPanel_101002");
            popup.Init(1, title, msg, async () =>
            {
                await RequestSvrTime();
            }, null, async () =>
            {
                await RequestSvrTime();
            }, txtOK);
        }
    }

    private static async Task<DateTime?> GetSvrTime()
    {
        try
        {
            // A 5 s timeout, so a missing reply ends in the catch block below and returns null.
            var client = new System.Net.Http.HttpClient();
            client.Timeout = TimeSpan.FromSeconds(5);
            var url = GContext.container.Resolve<IConfig>().Get<string>("EventApiURL","http://203.0.113.10:5292/") + "account/svrtime";
            var result = await client.GetStringAsync(url);
            // The reply is parsed with DateTime.TryParse, so it must be in a format the current
            // culture accepts.
            if (!string.IsNullOrEmpty(result) && DateTime.TryParse(result, out var resDt))
            {
                return resDt;
            }

            return null;
        }
        catch (Exception)
        {
            Debug.LogWarning("[ZZTimeHelper] RequestSvrTime error");
            return null;
        }
    }
}
