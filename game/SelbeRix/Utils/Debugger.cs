using System.Collections.Generic;
using UnityEngine;

namespace SelbeRix.Utils
{
    /// <summary>
    /// Tagged logging through UnityEngine.Debug, in the manner of Android's Log.d(tag, message).
    /// A tag switched off with SetLogEnable stays silent; a tag never set logs. The one-argument
    /// forms log under the "default" tag.
    /// </summary>
    public static class Debugger
    {
        private const string DefaultTag = "default";

        private static readonly Dictionary<string, bool> s_tagEnabled = new Dictionary<string, bool>();

        public static void SetLogEnable(string tag, bool enable)
        {
            s_tagEnabled[tag] = enable;
        }

        public static void LogD(string message)
        {
            LogD(DefaultTag, message);
        }

        public static void LogD(string tag, string message)
        {
            if (IsLogEnabled(tag))
            {
                Debug.Log("[" + tag + "] " + message);
            }
        }

        public static void LogDError(string message)
        {
            LogDError(DefaultTag, message);
        }

        public static void LogDError(string tag, string message)
        {
            if (IsLogEnabled(tag))
            {
                Debug.LogError("[" + tag + "] " + message);
            }
        }

        private static bool IsLogEnabled(string tag)
        {
            bool enabled;
            return !s_tagEnabled.TryGetValue(tag, out enabled) || enabled;
        }
    }
}
