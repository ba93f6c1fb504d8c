// Stand-in for the OS local-notification plugin (SelbeRix.Notification): nothing reaches the OS;
// the scheduled notifications are kept in a list that a later call or a test reads back, and logged.
using System.Collections.Generic;
using SelbeRix.Utils;
using UnityEngine;

namespace SelbeRix.Notification
{
    public enum NotifyRepeatMode
    {
        EveryDay,
        Weekly,
    }

    public interface ILocalNotifyDelegate
    {
        int LocalNotifyEnabled { get; }
        void AddAllNotifications();
    }

    public class LocalNotification
    {
        public string Title;
        public string Description;
        public string SubContent;
        public string IosDescription;
        public int Id;
        public int Days;
        public int Hour;
        public int Minute;
        public NotifyRepeatMode RepeatMode;
        public string Tag;
    }

    public static class LocalNotifyServices
    {
        /// <summary>The notifications scheduled now.</summary>
        public static readonly List<LocalNotification> Notifications = new List<LocalNotification>();

        private const string EnabledKey = "local_notify_enabled";
        private static ILocalNotifyDelegate s_delegate;
        private static bool s_enabled;

        public static void Init(ILocalNotifyDelegate notifyDelegate)
        {
            s_delegate = notifyDelegate;
            // Set on the first frame, not here: the game loads the texts the notifications show after Init.
            Object.DontDestroyOnLoad(new GameObject("LocalNotifyServices", typeof(FirstFrame)));
        }

        private class FirstFrame : MonoBehaviour
        {
            private void Start()
            {
                // The switch is kept across runs, as the OS keeps it; the delegate gives the first value.
                SetEnable(PlayerPrefs.GetInt(EnabledKey, s_delegate.LocalNotifyEnabled));
            }
        }

        /// <summary>Above zero schedules the delegate's notifications afresh; else clears them all.</summary>
        public static void SetEnable(int enable)
        {
            s_enabled = enable > 0;
            PlayerPrefs.SetInt(EnabledKey, enable);
            Debugger.LogD("notify", "SetEnable " + enable);
            Notifications.Clear();
            if (s_enabled && s_delegate != null)
            {
                s_delegate.AddAllNotifications();
            }
        }

        /// <summary>A notification with the same id replaces the earlier one.</summary>
        public static void AddNotification(string title, string description, string subContent, string iosDescription,
            int id, int days, int hour, int minute, NotifyRepeatMode repeatMode, string tag)
        {
            if (!s_enabled)
            {
                return;
            }
            Notifications.RemoveAll(n => n.Id == id);
            Notifications.Add(new LocalNotification
            {
                Title = title, Description = description, SubContent = subContent, IosDescription = iosDescription,
                Id = id, Days = days, Hour = hour, Minute = minute, RepeatMode = repeatMode, Tag = tag,
            });
            Debugger.LogD("notify", string.Format("AddNotification {0} \"{1}\" in {2} days at {3:00}:{4:00}, {5}, {6}", id, title, days, hour, minute, repeatMode, tag));
        }
    }
}
