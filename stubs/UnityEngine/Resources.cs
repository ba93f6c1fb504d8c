// Stand-in for the Unity engine (UnityEngine): Resources (prefabs, ScriptableObject assets, text files, blank art placeholders), TextAsset, ScriptableObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            // Only the constructor runs here, while Unity's CreateInstance also calls Awake and
            // OnEnable.
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            return so;
        }
    }

    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".json", ".csv", ".bytes", ".xml", ".html", ".htm", ".yaml" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>Prefabs through PrefabLoader, ScriptableObject assets (.asset) through PrefabLoader.LoadAsset, text files as TextAsset, art and audio as blank placeholders named after the file.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = type.FullName + "|" + path;
            if (s_Cache.TryGetValue(key, out var cached) && cached != null) return cached;
            Object result = LoadUncached(path, type);
            if (result != null) s_Cache[key] = result;
            return result;
        }

        static Object LoadUncached(string path, Type type)
        {
            string file = Path.Combine(EngineLoop.ResourcesRoot, path);
            bool wantsPrefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsPrefab && File.Exists(file + ".prefab"))
            {
                if (type != typeof(GameObject))
                {
                    var prefab = Load(path, typeof(GameObject)) as GameObject;
                    return prefab == null || type == typeof(Object) ? prefab : prefab.GetComponent(type);
                }
                GameObject go = PrefabLoader.Load(path);
                if (go != null) go.name = Path.GetFileName(path);
                return go;
            }
            if ((type == typeof(Object) || typeof(ScriptableObject).IsAssignableFrom(type)) && File.Exists(file + ".asset"))
            {
                var asset = PrefabLoader.LoadAsset(path);
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string text = TextExtensions.Select(e => file + e).FirstOrDefault(File.Exists);
                if (text != null) return new TextAsset(File.ReadAllBytes(text)) { name = Path.GetFileName(path) };
                return null;
            }
            if (type == typeof(GameObject) || type.IsAbstract || typeof(Component).IsAssignableFrom(type)) return null;
            // Other types, such as textures or audio clips, get a blank object named after the
            // path even when no file exists, where Unity returns null.
            var blank = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
            blank.name = Path.GetFileName(path);
            return blank;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(EngineLoop.ResourcesRoot, path);
            if (!Directory.Exists(dir)) return new Object[0];
            var result = new List<Object>();
            foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                string rel = Path.GetRelativePath(EngineLoop.ResourcesRoot, f).Replace('\\', '/');
                string ext = Path.GetExtension(rel);
                // .asset files are skipped, so ScriptableObjects never come back here, unlike
                // Unity's LoadAll.
                if (ext != ".prefab" && !TextExtensions.Contains(ext)) continue;
                var o = Load(rel.Substring(0, rel.Length - ext.Length), systemTypeInstance);
                if (o != null && systemTypeInstance.IsInstanceOfType(o) && !result.Contains(o)) result.Add(o);
            }
            return result.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            // Completes at once and unloads nothing, while Unity frees assets no longer
            // referenced.
            op.Complete();
            return op;
        }
    }
}
