/*
 * Registers the five local reminders with LocalNotifyServices. Each uses the same localized texts,
 * 19:00 and an id from 1 to 5, matching AllNotifyId.
 */
using SelbeRix.Analytics.GTA;
using SelbeRix.Common;
using SelbeRix.Notification;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
///     Schedules the local reminder notifications and logs launches that came from one.
/// </summary>
public class RambleNotificationMgr : ILocalNotifyDelegate
{
    public int LocalNotifyEnabled
    {
        // Always reports local notifications as enabled.
        get { return 1; }
    }

    public int[] AllNotifyId
    {
        get { return new[] {1, 2, 3, 4, 5}; }
    }

    public const int notifyHour = 19;
    public const int notifyMin = 0;
    public const int maxNum = 30;

    public void AddAllNotifications()
    {
        var title = DictLocalizationMgr.GetText("notification_title");
        var description = DictLocalizationMgr.GetText("notification_content");
        var subContent = DictLocalizationMgr.GetText("notification_sub_content");
        var notificationIosDescription = DictLocalizationMgr.GetText("notification_ios_content");

        // The five calls differ in id, second numeric argument, repeat mode and tag. The first
        // four repeat daily and the fifth repeats weekly.
        LocalNotifyServices.AddNotification(title, description, subContent, notificationIosDescription,
            1, 1, notifyHour, notifyMin, NotifyRepeatMode.EveryDay, "id1");
        LocalNotifyServices.AddNotification(title, description, subContent, notificationIosDescription,
            2, 3, notifyHour, notifyMin, NotifyRepeatMode.EveryDay, "id2");
        LocalNotifyServices.AddNotification(title, description, subContent, notificationIosDescription,
            3, 6, notifyHour, notifyMin, NotifyRepeatMode.EveryDay, "id3");
        LocalNotifyServices.AddNotification(title, description, subContent, notificationIosDescription,
            4, 10, notifyHour, notifyMin, NotifyRepeatMode.EveryDay, "id4");
        LocalNotifyServices.AddNotification(title, description, subContent, notificationIosDescription,
            5, 17, notifyHour, notifyMin, NotifyRepeatMode.Weekly, "id5");
    }

    private bool IsTodayNotified()
    {
        var key = string.Format("{0}_notified", (DateTime.Now).ToString("yyyy-MM-dd"));
        return EventDataMgr.IsEventTriggered(key);
    }

    public void OpenViaNotify(string notifySource, bool isResume)
    {
        // Only launches that have a non-empty source are logged, and they are logged with an empty
        // parameter set.
        if (!string.IsNullOrEmpty(notifySource))
        {
           GameApp.Instance.gtaService.LogEvent("open_via_notify", new Dictionary<ParamKey, string>());
        }
    }
}
