// Stand-in for Unity's UI (UnityEngine.UI / EventSystems / Events): PrefabLoader, which builds a prefab template (an asset) from its data file.
//
// A prefab is <ResourcesRoot>/<path>.prefab, JSON:
// {
//   "name": "HomeScreen", "active": true,
//   "components": [
//     { "type": "HomeScreen", "fields": { "m_btnPlay": {"ref": "Panel/BtnPlay"}, "count": 3, "title": "Play",
//         "items": [ {"ref": "A"}, {"ref": "B"} ], "color": [1,1,1,1], "pos": [0,10],
//         "itemPrefab": {"prefab": "Items/CharButton"}, "icon": {"asset": "Sprites/icon"}, "kind": "Normal",
//         "cell": {"x": 1, "y": 2} } },
//     { "type": "UnityEngine.UI.Button", "fields": { "onClick": [ {"ref": "", "type": "HomeScreen", "method": "OnPlayClick"} ] } }
//   ],
//   "children": [ { "name": "Panel", "children": [ ... ] }, { "prefab": "Items/CharButton", "name": "Btn1", "active": false } ]
// }
// - "type": a Component type, by full or short name, from any loaded assembly (the game's first). A type the object
//   already has (its RectTransform, one added by RequireComponent, one from a nested prefab) is reused, else added.
// - "fields": a field (public or [SerializeField]; else Unity's "m_" + name, e.g. "text" sets m_Text) or a settable
//   property, by name. Values: numbers, bools, strings, enums by name; arrays for Vector2/3/4, Color, Rect and for
//   T[] / List<T>; an object of fields for a plain [Serializable] class or struct;
//   {"ref": "A/B"} the object at that path under the prefab root ("" or "." = the root), as the field's type
//   (GameObject, Transform, or the component of that type on it);
//   {"prefab": "Items/X"} that prefab under Resources/Prefabs, or by its full Resources path (or its component of the
//   field's type);
//   {"asset": "path"} Resources.Load(path, field type) (art loads as a blank placeholder);
//   for a UnityEvent, a list of calls {"ref": path, "type": component, "method": name, "arg": value}: without "type" the
//   first component there with that method (else the GameObject, e.g. SetActive); the method gets "arg" if given,
//   else the event's arguments.
// - A child with "prefab" is a copy of that prefab (its "name", "active" and "components" override).
// - Objects are all built first, then fields are set, so a ref may point forward.
// - A public or [SerializeField] UnityEngine.Object field of a game component in the file that the file leaves
//   unset gets a blank placeholder: a GameObject, or the component on a new inactive child named after the field,
//   or a blank asset of the field's type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class PrefabLoader
    {
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        class Pending { public Component Comp; public JsonElement Fields; public bool Declared; }

        public static GameObject Load(string resourcePath)
        {
            string file = Path.Combine(EngineLoop.ResourcesRoot, resourcePath + ".prefab");
            if (!File.Exists(file)) return null;
            var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (var doc = JsonDocument.Parse(File.ReadAllText(file), options))
            using (EngineLoop.AssetScope())
            {
                var pending = new List<Pending>();
                GameObject root = Build(doc.RootElement, null, pending, resourcePath);
                foreach (var p in pending)
                {
                    var set = new HashSet<string>();
                    if (p.Fields.ValueKind == JsonValueKind.Object)
                        foreach (var f in p.Fields.EnumerateObject())
                        {
                            try { SetMember(p.Comp, f.Name, f.Value, root); set.Add(f.Name); }
                            catch (Exception e) { Debug.LogError("Prefab " + resourcePath + ": " + p.Comp.GetType().Name + "." + f.Name + ": " + e.Message); }
                        }
                    if (p.Declared) AddPlaceholders(p.Comp, set);
                }
                return root;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, List<Pending> pending, string file)
        {
            GameObject go;
            string prefab = Str(e, "prefab");
            if (prefab != null)
            {
                var asset = LoadPrefab(prefab);
                if (asset == null) throw new FileNotFoundException("Prefab " + file + ": no prefab " + prefab);
                go = Object.Instantiate(asset, parent, false);
                go.name = Str(e, "name") ?? asset.name;
            }
            else
            {
                go = new GameObject(Str(e, "name") ?? "GameObject");
                if (parent != null) go.transform.SetParent(parent, false);
            }
            if (e.TryGetProperty("active", out var active) && active.ValueKind == JsonValueKind.False) go.SetActive(false);
            if (e.TryGetProperty("components", out var comps))
                foreach (var c in comps.EnumerateArray())
                {
                    Type t = FindType(Str(c, "type"));
                    if (t == null) { Debug.LogError("Prefab " + file + ": no component type " + Str(c, "type")); continue; }
                    Component comp = go.GetComponents(t).FirstOrDefault(x => x.GetType() == t) ?? go.AddComponent(t);
                    pending.Add(new Pending { Comp = comp, Fields = c.TryGetProperty("fields", out var f) ? f : default, Declared = prefab == null });
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) Build(child, go.transform, pending, file);
            return go;
        }

        /// <summary>A ScriptableObject asset, <path>.asset: JSON like a prefab's component entry, {"type": ..., "fields": {...}};
        /// reference fields it leaves unset get blank placeholders.</summary>
        internal static ScriptableObject LoadAsset(string resourcePath)
        {
            var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(EngineLoop.ResourcesRoot, resourcePath + ".asset")), options))
            using (EngineLoop.AssetScope())
            {
                Type t = FindType(Str(doc.RootElement, "type"));
                if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t)) { Debug.LogError("Asset " + resourcePath + ": no ScriptableObject type " + Str(doc.RootElement, "type")); return null; }
                var asset = ScriptableObject.CreateInstance(t);
                asset.name = Path.GetFileName(resourcePath);
                var set = new HashSet<string>();
                if (doc.RootElement.TryGetProperty("fields", out var fields))
                    foreach (var f in fields.EnumerateObject()) { SetMember(asset, f.Name, f.Value, null); set.Add(f.Name); }
                AddPlaceholders(asset, set);
                return asset;
            }
        }

        // A nested or referenced prefab is named as under Resources/Prefabs ("Items/X"), or by its full Resources path.
        static GameObject LoadPrefab(string path)
        {
            return (Resources.Load("Prefabs/" + path, typeof(GameObject)) ?? Resources.Load(path, typeof(GameObject))) as GameObject;
        }

        static string Str(JsonElement e, string key)
        {
            return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
        }

        // Component (and ScriptableObject) types by full or short name; the game's assembly first, then the engine's.
        static Type FindType(string name)
        {
            if (name == null) return null;
            lock (s_Types)
            {
                if (s_Types.TryGetValue(name, out var t)) return t;
                var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : a == typeof(Object).Assembly ? 1 : 2)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(x => x != null).ToArray(); } })
                    .Where(x => (typeof(Component).IsAssignableFrom(x) || typeof(ScriptableObject).IsAssignableFrom(x)) && !x.IsAbstract);
                t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name);
                if (t != null) s_Types[name] = t;
                return t;
            }
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || f.DeclaringType.Assembly == typeof(Object).Assembly);
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Inst | BindingFlags.DeclaredOnly);
                if (f != null && Serialized(f)) return f;
            }
            return null;
        }

        static void SetMember(object target, string name, JsonElement value, GameObject root)
        {
            Type type = target.GetType();
            FieldInfo f = FindField(type, name) ?? FindField(type, "m_" + char.ToUpperInvariant(name[0]) + name.Substring(1));
            if (f != null) { f.SetValue(target, Convert(value, f.FieldType, root, f.GetValue(target))); return; }
            PropertyInfo p = type.GetProperty(name, Inst);
            if (p == null || !p.CanWrite) throw new MissingMemberException("no such field or settable property");
            p.SetValue(target, Convert(value, p.PropertyType, root, p.CanRead ? p.GetValue(target) : null));
        }

        static object Convert(JsonElement v, Type t, GameObject root, object current)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (typeof(UnityEventBase).IsAssignableFrom(t)) return ToEvent(v, t, root, (UnityEventBase)current);
            if (v.ValueKind == JsonValueKind.Object)
            {
                if (v.TryGetProperty("ref", out var r)) return FromObject(Find(root, r.GetString()), t);
                if (v.TryGetProperty("prefab", out var p))
                {
                    var asset = LoadPrefab(p.GetString());
                    if (asset == null) throw new FileNotFoundException("no prefab " + p.GetString());
                    return FromObject(asset, t);
                }
                if (v.TryGetProperty("asset", out var a)) return Resources.Load(a.GetString(), t);
                object obj = current ?? Activator.CreateInstance(t, true);
                foreach (var f in v.EnumerateObject()) SetMember(obj, f.Name, f.Value, root);
                return obj;
            }
            if (v.ValueKind == JsonValueKind.Array)
            {
                var items = v.EnumerateArray().ToArray();
                if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    var arr = Array.CreateInstance(et, items.Length);
                    for (int i = 0; i < items.Length; i++) arr.SetValue(Convert(items[i], et, root, null), i);
                    if (t.IsArray) return arr;
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (var x in arr) list.Add(x);
                    return list;
                }
                // Vector2/3/4, Color, Rect, Quaternion...: the constructor taking that many floats.
                var ctor = t.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == items.Length && c.GetParameters().All(p => p.ParameterType == typeof(float)));
                if (ctor == null) throw new InvalidCastException("can't make " + t.Name + " from " + items.Length + " numbers");
                return ctor.Invoke(items.Select(x => (object)x.GetSingle()).ToArray());
            }
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (v.ValueKind == JsonValueKind.String) return System.Convert.ChangeType(v.GetString(), t, CultureInfo.InvariantCulture);
            if (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) return v.GetBoolean();
            return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
        }

        static GameObject Find(GameObject root, string path)
        {
            if (string.IsNullOrEmpty(path) || path == ".") return root;
            Transform t = root.transform.Find(path);
            if (t == null) throw new ArgumentException("no object at " + path);
            return t.gameObject;
        }

        static object FromObject(GameObject go, Type t)
        {
            if (t.IsAssignableFrom(typeof(GameObject))) return go;
            object c = go.GetComponent(t);
            if (c == null) throw new ArgumentException(go.name + " has no " + t.Name);
            return c;
        }

        static UnityEventBase ToEvent(JsonElement v, Type t, GameObject root, UnityEventBase ev)
        {
            ev = ev ?? (UnityEventBase)Activator.CreateInstance(t, true);
            foreach (var call in v.EnumerateArray())
            {
                GameObject go = Find(root, Str(call, "ref"));
                string method = Str(call, "method"), type = Str(call, "type");
                Object target = type != null ? go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == type || c.GetType().FullName == type)
                    : (Object)go.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetMethods(Inst).Any(m => m.Name == method)) ?? go;
                if (target == null) throw new ArgumentException(go.name + " has no " + type);
                string arg = call.TryGetProperty("arg", out var a) ? (a.ValueKind == JsonValueKind.String ? a.GetString() : a.GetRawText()) : null;
                ev.m_PersistentCalls.Add(new PersistentCall { target = target, methodName = method, argument = arg });
            }
            return ev;
        }

        /// <summary>A component dropped in a scene: the fields of `fields` (a JSON object, as a prefab's "fields") that it
        /// has, then blank stand-ins for its unset Object references.</summary>
        public static void SetFields(Component comp, string fields)
        {
            var set = new HashSet<string>();
            using (var doc = JsonDocument.Parse(fields))
                foreach (var f in doc.RootElement.EnumerateObject())
                {
                    try { SetMember(comp, f.Name, f.Value, comp.gameObject); set.Add(f.Name); }
                    catch (MissingMemberException) { }
                    catch (Exception e) { Debug.LogError(comp.GetType().Name + "." + f.Name + ": " + e.Message); }
                }
            AddPlaceholders(comp, set);
        }

        // Blank stand-ins for the Object references a game component's (or asset's) file left unset.
        static void AddPlaceholders(Object comp, HashSet<string> set)
        {
            for (Type t = comp.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(Inst | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (!Serialized(f) || !typeof(Object).IsAssignableFrom(ft) || ft.IsAbstract || (Object)f.GetValue(comp) != null) continue;
                    string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
                    if (set.Contains(f.Name) || set.Contains(name) || set.Contains(char.ToLowerInvariant(name[0]) + name.Substring(1))) continue;
                    f.SetValue(comp, Placeholder(comp, f.Name, ft));
                }
        }

        static Object Placeholder(Object owner, string name, Type t)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var go = new GameObject(name);
                if (owner is Component oc) go.transform.SetParent(oc.transform, false);
                go.SetActive(false);
                if (t == typeof(GameObject)) return go;
                return typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t);
            }
            var asset = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }
    }
}
