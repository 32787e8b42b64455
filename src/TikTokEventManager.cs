/*
 * Sends attribution game events for level milestones reached within 24 hours of account creation,
 * and for club joins. Init disposes any existing instance's subscriptions, then subscribes a new
 * instance to level-change and club-join events. Dispose ends both subscriptions and clears the
 * cached creation time. Level events fire only at levels 10 to 60 in steps of ten, and level 20
 * also reports tutorial completion.
 */
using System;
using asap.core;
using cfg;
using game;
using UniRx;
using UnityEngine;

public class TikTokEventManager : IDisposable
{
    private static TikTokEventManager _instance;
    
    private CompositeDisposable disposable;
    private static DateTime? createTime;

    private TikTokEventManager()
    {
    }

    public static void Init()
    {
        if (_instance != null)
        {
            _instance.Dispose();
            _instance = null;
        }

        _instance = new TikTokEventManager();
        _instance.disposable = new CompositeDisposable();
        _instance.Subscribe();
        Debug.Log($"[TikTokEventManager]Init");
    }

    public void Dispose()
    {
        disposable?.Dispose();
        disposable = null;
        // createTime is static, so clearing it makes the next IsFirstDay call read the creation
        // time from the user service again.
        createTime = null;
    }

    void Subscribe()
    {
        GContext.OnEvent<OnLvChangeEvent>().Subscribe(OnLvChange).AddTo(disposable);
        GContext.OnEvent<ClubStateChangeEvent>().Where((a)=> a.joinClub).Subscribe(OnJoinClub).AddTo(disposable);
    }

    private void OnLvChange(OnLvChangeEvent evt)
    {
        if (!IsFirstDay())
        {
            return;
        }

        var lv = evt.lvl;
        switch (lv)
        {
            case 10:
                using (GEvent.GameEvent("af_d0_charalevel_10", true)) { }
                break;
            case 20:
                using (GEvent.GameEvent("af_d0_charalevel_20", true)) { }
                using (GEvent.GameEvent("af_d0_completetutorial", true)) { }
                break;
            case 30:
                using (GEvent.GameEvent("af_d0_charalevel_30", true)) { }
                break;
            case 40:
                using (GEvent.GameEvent("af_d0_charalevel_40", true)) { }
                break;
            case 50:
                using (GEvent.GameEvent("af_d0_charalevel_50", true)) { }
                break;
            case 60:
                using (GEvent.GameEvent("af_d0_charalevel_60", true)) { }
                break;
        }
    }

    /// <summary>
    /// Club joins are reported at any time, without the first-day check that level events use.
    /// </summary>
    private void OnJoinClub(ClubStateChangeEvent evt)
    {
        using (GEvent.GameEvent("af_joinclub", true)) { }
    }
    
    public static bool IsFirstDay()
    {
        if (!createTime.HasValue)
        {
            createTime = GContext.container.Resolve<IUserService>().CreateTime;
        }

        // If createTime is null, the lifted subtraction gives null and the comparison is false, so
        // no first-day events fire.
        return (ZZTimeHelper.UtcNow() - createTime) < TimeSpan.FromHours(24);
    }
}
