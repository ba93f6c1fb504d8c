using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace SelbeRix.Utils
{
    /// <summary>
    /// The save store: string values by key, one JSON file a category in
    /// Application.persistentDataPath. A category is read from its file on first use and kept,
    /// keyed by the file's full path, so a store in another persistent folder starts from its own
    /// files.
    /// </summary>
    public static class DataStorage
    {
        private static readonly Dictionary<string, Dictionary<string, string>> s_categories =
            new Dictionary<string, Dictionary<string, string>>();

        public static void SetEncrypt(bool encrypt)
        {
        }

        public static string GetString(string category, string key, string defaultValue = "")
        {
            string value;
            return GetCategory(category).TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>A value that is missing or not a whole number reads as defaultValue.</summary>
        public static int GetInt(string category, string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetString(category, key, null), out value) ? value : defaultValue;
        }

        /// <summary>
        /// With flushNow the category's file is written at once; otherwise the value is kept in
        /// memory until the category's next flushed write.
        /// </summary>
        public static void SetString(string category, string key, string value, bool flushNow)
        {
            Dictionary<string, string> values = GetCategory(category);
            values[key] = value;
            if (flushNow)
            {
                File.WriteAllText(GetFilePath(category), JsonSerializer.Serialize(values));
            }
        }

        private static string GetFilePath(string category)
        {
            return Path.Combine(Application.persistentDataPath, category + ".json");
        }

        private static Dictionary<string, string> GetCategory(string category)
        {
            string path = GetFilePath(category);
            Dictionary<string, string> values;
            if (!s_categories.TryGetValue(path, out values))
            {
                values = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
                s_categories[path] = values;
            }
            return values;
        }
    }
}
