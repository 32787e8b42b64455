// Stand-in for Unity: Mobile Notifications (Unity.Notifications, Unity.Notifications.Android): scheduled notifications are kept in a list and never shown (nothing is ever delivered); this machine has no one to grant the permission to post, so it reads NotRequested until asked and Denied after.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications
{
    /// <summary>The settings NotificationCenter.Initialize takes (the Android channel the notifications go to).</summary>
    public struct NotificationCenterArgs
    {
        public string AndroidChannelId;
        public string AndroidChannelName;
        public string AndroidChannelDescription;

        public static NotificationCenterArgs Default => new NotificationCenterArgs();
    }

    public enum NotificationSettingsSection
    {
        Application,
    }

    public enum NotificationRepeatInterval
    {
        OneTime,
        Daily,
    }

    public struct Notification
    {
        public string Title;
        public string Text;
        public int? Identifier;
    }

    /// <summary>A notification's time: fireTime (local), again every day for Daily.</summary>
    public struct NotificationDateTimeSchedule
    {
        public DateTime FireTime;
        public NotificationRepeatInterval RepeatInterval;

        public NotificationDateTimeSchedule(DateTime fireTime, NotificationRepeatInterval repeatInterval)
        {
            FireTime = fireTime;
            RepeatInterval = repeatInterval;
        }
    }

    /// <summary>The answer to a permission request, as a yield instruction; answered at once here.</summary>
    public class PermissionRequest : CustomYieldInstruction
    {
        public override bool keepWaiting => false;
    }

    public static class NotificationCenter
    {
        private struct Scheduled
        {
            public Notification Notification;
            public NotificationDateTimeSchedule Schedule;
        }

        private static readonly List<Scheduled> scheduled = new List<Scheduled>();
        private static NotificationCenterArgs settings;
        private static int nextId = 1;

        public static void Initialize(NotificationCenterArgs args)
        {
            settings = args;
        }

        /// <summary>Asks to post notifications; nobody is here to allow it, so the answer is Denied.</summary>
        public static PermissionRequest RequestPermission()
        {
            Android.AndroidNotificationCenter.UserPermissionToPost = Android.PermissionStatus.Denied;
            return new PermissionRequest();
        }

        /// <summary>Keeps the notification with its schedule; returns its identifier (a new one when it has none).</summary>
        public static int ScheduleNotification(Notification notification, NotificationDateTimeSchedule schedule)
        {
            int id = notification.Identifier ?? nextId++;
            notification.Identifier = id;
            lock (scheduled)
            {
                scheduled.RemoveAll(s => s.Notification.Identifier == id);
                scheduled.Add(new Scheduled { Notification = notification, Schedule = schedule });
            }
            return id;
        }

        public static void CancelScheduledNotification(int id)
        {
            lock (scheduled)
                scheduled.RemoveAll(s => s.Notification.Identifier == id);
        }

        public static void CancelAllScheduledNotifications()
        {
            lock (scheduled)
                scheduled.Clear();
        }

        /// <summary>Nothing is ever delivered here, so there is nothing to take down.</summary>
        public static void CancelDeliveredNotification(int id)
        {
        }

        public static void CancelAllDeliveredNotifications()
        {
        }

        /// <summary>There is no system settings screen here: the call is logged.</summary>
        public static void OpenNotificationSettings(NotificationSettingsSection section)
        {
            Debug.Log($"[Notifications] settings ({section}) of channel '{settings.AndroidChannelId}' asked for: no settings screen here");
        }
    }
}

namespace Unity.Notifications.Android
{
    public enum PermissionStatus
    {
        NotRequested,
        Allowed,
        Denied,
    }

    public static class AndroidNotificationCenter
    {
        /// <summary>Whether the app may post notifications: NotRequested until NotificationCenter.RequestPermission, then Denied.</summary>
        public static PermissionStatus UserPermissionToPost { get; internal set; } = PermissionStatus.NotRequested;
    }
}
