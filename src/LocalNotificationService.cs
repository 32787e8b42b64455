/*
 * Schedules local notifications from the notification config table: repeating daily ones at
 * startup, and a one-time rank-event one on the first EventRankData. Init sets up the default
 * channel and awaits the permission request before scheduling, because every scheduling path
 * returns early unless posting is allowed. Times in the table are read as UTC and converted to
 * local time before scheduling. Each notification uses its table ID as its identifier, so
 * rescheduling replaces the earlier one instead of adding a duplicate.
 */
using GameCore;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using Unity.Notifications;
using Unity.Notifications.Android;
using UnityEngine;
using asap.core;
using System.Linq;
using cfg;
using UniRx;

public class LocalNotificationService : ILocalNotificationService
{
    private List<cfg.Notification> _notificationList;
    private bool rankNotifyScheduled = false;
    public bool IsNoticeOpen
    {
        // The status comes from the Android notification center, so scheduling is gated on that
        // platform's post permission.
        get => AndroidNotificationCenter.UserPermissionToPost == PermissionStatus.Allowed;
    }

    public LocalNotificationService()
    {
        // Tables must be registered in the container before this service is constructed.
        _notificationList = GContext.container.Resolve<Tables>().TbNotification.DataList;
    }

    public async Task Init()
    {
        Debug.Log($"[LocalNotificationService::Init]");
        var c = NotificationCenterArgs.Default;
        c.AndroidChannelId = "default";
        c.AndroidChannelName = "Notifications";
        c.AndroidChannelDescription = "Main notifications";
        NotificationCenter.Initialize(c);
        Debug.Log("[LocalNotificationService::Init] Channel Inited");
        await NotificationCenter.RequestPermission();
        ScheduleDefaultNotification();
        GContext.OnEvent<EventRankData>().Subscribe(ScheduleRankNotification);
    }

    public void ClearAllNotification()
    {
        // Resetting the flag lets the next EventRankData schedule the rank notification again.
        rankNotifyScheduled = false;
        NotificationCenter.CancelAllScheduledNotifications();
        NotificationCenter.CancelAllDeliveredNotifications();
    }

    public void ClearNotification(int notificationID)
    {
        if (!IsNoticeOpen)
        {
            return;
        }
        NotificationCenter.CancelScheduledNotification(notificationID);
        NotificationCenter.CancelDeliveredNotification(notificationID);
    }

    public void OpenSettings()
    {
        NotificationCenter.OpenNotificationSettings(NotificationSettingsSection.Application);
    }

    public void ScheduleDailyNotification(int notificationID, DateTime fireTime, string title, string text)
    {
        if (!IsNoticeOpen)
        {
            Debug.Log("[LocalNotificationService::ScheduleDailyNotification]  Not Open");
            return;
        }

        // Cancelling both the scheduled and the delivered entry with the same ID first means a
        // repeated call replaces the earlier notification.
        NotificationCenter.CancelScheduledNotification(notificationID);
        NotificationCenter.CancelDeliveredNotification(notificationID);
        var not = new NotificationDateTimeSchedule(fireTime, NotificationRepeatInterval.Daily);
        NotificationCenter.ScheduleNotification(
            new Unity.Notifications.Notification()
            {
                Title = title,
                Text = text,
                Identifier = notificationID
            }, not);
    }

    public void ScheduleOneTimeNotification(int notificationID, DateTime fireTime, string title, string text)
    {
        if (!IsNoticeOpen)
        {
            return;
        }
        NotificationCenter.CancelScheduledNotification(notificationID);
        NotificationCenter.CancelDeliveredNotification(notificationID);
        NotificationCenter.ScheduleNotification(
            new Unity.Notifications.Notification()
            {
                Title = title,
                Text = text,
                Identifier = notificationID
            },
            new NotificationDateTimeSchedule(fireTime, NotificationRepeatInterval.OneTime));
    }

    public void ScheduleDefaultNotification()
    {
        if (!IsNoticeOpen)
        {
            return;
        }
        Debug.Log("[LocalNotificationService::SendNotification]  Daily");

        // Each Daily row is scheduled under its own ID; rows of other types are handled elsewhere,
        // such as the rank path below.
        var list = _notificationList.Where(x => x.Type == ENotifyType.Daily);
        foreach (var item in list)
        {
            // If NotTime holds only a time of day, Parse supplies today's date. SpecifyKind then
            // marks the value as UTC without shifting the clock, so 12:00 stays 12:00 UTC until
            // ToLocalTime converts it.
            var fireTime = DateTime.Parse(item.NotTime);
            fireTime = DateTime.SpecifyKind(fireTime, DateTimeKind.Utc);
            ScheduleDailyNotification(item.ID, fireTime.ToLocalTime(), LocalizationMgr.GetText(item.Title_l10n_key), LocalizationMgr.GetText(item.Content_l10n_key));
        }
        Debug.Log("[LocalNotificationService::SendNotification]  Daily Done");
    }

    void ScheduleRankNotification(EventRankData evt)
    {
        // The flag allows only one rank notification to be scheduled until ClearAllNotification
        // resets it.
        if (rankNotifyScheduled || !IsNoticeOpen)
        {
            return;
        }
        Debug.Log("[LocalNotificationService::SendNotification]  RankEvent");
        // Only the first RankEvent row is used.
        var item = _notificationList.FirstOrDefault(x => x.Type == ENotifyType.RankEvent);
        if (item == null)
        {
            return;
        }
        var now = ZZTimeHelper.UtcNow();
        var fireTime = DateTime.Parse(item.NotTime);
        fireTime = DateTime.SpecifyKind(fireTime, DateTimeKind.Utc);
        // For example, a NotTime of 20:00 with the UTC time now at 21:00 moves the fire time to
        // 20:00 UTC tomorrow; at 19:00 it stays today.
        fireTime = fireTime.AddDays(now <= fireTime ? 0 : 1); // fire tomorrow if it's over fireTime
        Debug.Log($"<color=#00d6b9>Try schedule Rank Notification at {fireTime}.</color>");
        ScheduleOneTimeNotification(item.ID, fireTime.ToLocalTime(), LocalizationMgr.GetText(item.Title_l10n_key), LocalizationMgr.GetText(item.Content_l10n_key));
        rankNotifyScheduled = true;
        Debug.Log("[LocalNotificationService::SendRankEventNotification] ");
    }
}
