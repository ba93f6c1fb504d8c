// Stand-in for the analytics SDK (SelbeRix.Analytics, its GTA tracker SelbeRix.Analytics.GTA):
// nothing is sent; each event is logged (Debugger, tag "gta") and they are kept in
// GTAService.Events for a later call or a test to read back.
using System.Collections.Generic;
using SelbeRix.Common;
using SelbeRix.Utils;

namespace SelbeRix.Analytics
{
    public interface ITrackService
    {
        void LogEvent(string eventName, Dictionary<ParamKey, string> values);
    }

    public interface IDeviceService
    {
    }

    /// <summary>The SDK's own track data, for a game that has none: nothing known.</summary>
    public class GameTrackData : IGameTrackData
    {
        public int CurLevel { get { return 0; } }
        public int MaxLevel { get { return 0; } }
        public string FacebookId { get { return string.Empty; } }
        public string CurrentScreen { get { return string.Empty; } }
        public string PreviousScreen { get { return string.Empty; } }
        public string ViewFrom { get { return string.Empty; } }
        public string ItemInfo { get { return string.Empty; } }
        public string TokenCoinInfo { get { return string.Empty; } }
    }

    public static class GameAnalytics
    {
        public static ITrackService TrackService { get; private set; }
        public static IGameTrackData GameTrackData { get; private set; }

        public static void Init(ITrackService trackService, IGameTrackData gameTrackData)
        {
            TrackService = trackService;
            GameTrackData = gameTrackData;
        }
    }
}

namespace SelbeRix.Analytics.GTA
{
    public enum GTAEventType
    {
        feedback,
    }

    public class TrackedEvent
    {
        public string Name;
        public Dictionary<ParamKey, string> Values;
    }

    public class GTAService : ITrackService
    {
        /// <summary>The events logged, oldest first.</summary>
        public static readonly List<TrackedEvent> Events = new List<TrackedEvent>();

        public void LogEvent(string eventName, Dictionary<ParamKey, string> values)
        {
            var copy = new Dictionary<ParamKey, string>(values);
            Events.Add(new TrackedEvent { Name = eventName, Values = copy });

            var parts = new List<string>();
            foreach (var pair in copy)
            {
                parts.Add(pair.Key + "=" + pair.Value);
            }
            Debugger.LogD("gta", eventName + " {" + string.Join(", ", parts) + "}");
        }

        public void LogEvent(GTAEventType eventType, Dictionary<ParamKey, string> values)
        {
            LogEvent(eventType.ToString(), values);
        }
    }
}
