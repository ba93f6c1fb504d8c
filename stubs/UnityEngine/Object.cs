// Stand-in for the Unity engine (UnityEngine): Object, the base of engine objects (null-on-destroy, Instantiate, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        int m_InstanceID = ++s_NextId;
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public int GetInstanceID() { return m_InstanceID; }
        public override int GetHashCode() { return m_InstanceID; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.QueueDestroy(obj, t);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        // ---- Find ----
        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in EngineLoop.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.m_Components)
                    if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null, null); }

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // Only a shallow copy is made here, so arrays, lists and other reference-type
                // fields are shared between original and copy, and private fields without
                // [SerializeField] are copied too. Unity instead builds the copy through its
                // serializer, which gives the copy its own instances and leaves non-serialized
                // fields at their initial values.
                var copy = (Object)original.MemberwiseClone();
                copy.m_InstanceID = ++s_NextId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            using (EngineLoop.AssetScope())
            {
                clone = CloneTree(srcGo, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component sc && !(sc is Transform))
                        ObjectCopier.CopyFields(sc, (Component)pair.Value, map);
            }
            clone.name = srcGo.name + "(Clone)";
            Transform t = clone.transform, st = srcGo.transform;
            if (position.HasValue)
            {
                t.SetParent(parent, false);
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent == null || worldStays)
            {
                t.localPosition = st.position; t.localRotation = st.rotation; t.localScale = st.lossyScale;
                t.SetParent(parent, true);
            }
            else t.SetParent(parent, false);
            if (!EngineLoop.InAssetScope) EngineLoop.MakeLive(clone);
            return map[original] as Object;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src.name);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.CopyFrom(src.transform);
            foreach (var c in src.m_Components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = dst;
                dst.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform)
                CloneTree(child.gameObject, map).transform.SetParent(dst.transform, false);
            return dst;
        }
    }

    // Copies a component's serialized state into its clone, Unity-style: values by value, UnityEngine.Object
    // references into the cloned hierarchy remapped, others kept.
    static class ObjectCopier
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        public static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            CopyObjectFields(src, dst, map);
        }

        // Engine-assembly types copy every field (their state lives in plain fields and auto-properties);
        // game types follow Unity's rule: public or [SerializeField], not static/readonly/[NonSerialized].
        static FieldInfo[] FieldsOf(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out var cached)) return cached;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                     && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    bool engine = t.Assembly == Engine;
                    foreach (var f in t.GetFields(Fields))
                    {
                        if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
                        list.Add(f);
                    }
                }
                return s_Fields[type] = list.ToArray();
            }
        }

        static void CopyObjectFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in FieldsOf(src.GetType()))
            {
                bool engine = f.DeclaringType.Assembly == Engine;
                if (TryCopy(f.GetValue(src), f.FieldType, engine, map, out object v)) f.SetValue(dst, v);
            }
        }

        // Unity's serializer gives a game component's fields of a [Serializable] class (a UnityEvent, ...) an instance.
        public static void CreateSerializableFields(Component c)
        {
            foreach (var f in FieldsOf(c.GetType()))
            {
                Type t = f.FieldType;
                if (f.DeclaringType.Assembly == Engine || f.GetValue(c) != null || !t.IsClass || t.IsAbstract || typeof(Object).IsAssignableFrom(t)
                    || !t.IsDefined(typeof(SerializableAttribute), false) || (t.Namespace != null && t.Namespace.StartsWith("System"))) continue;
                try { f.SetValue(c, Activator.CreateInstance(t, true)); }
                catch (MissingMethodException) { }
            }
        }

        static bool Serializable(Type t, bool engine)
        {
            return engine || t.Assembly == Engine || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool TryCopy(object value, Type declared, bool engine, Dictionary<object, object> map, out object result)
        {
            result = value;
            if (typeof(Object).IsAssignableFrom(declared))
            {
                if (value != null && map.TryGetValue(value, out var mapped)) result = mapped;
                return true;
            }
            if (declared.IsValueType || declared == typeof(string)) return true;
            if (typeof(Delegate).IsAssignableFrom(declared))
            {
                if (!engine) return false;
                result = RemapDelegate((Delegate)value, map);
                return true;
            }
            if (value == null) return engine;
            if (value is Object) { if (map.TryGetValue(value, out var m)) result = m; return true; }
            // An object already met during this clone gives back the same copy, so two fields
            // sharing one plain object still share one copy in the clone, and cycles stop. Unity's
            // serializer gives each field its own copy and stops nesting at a fixed depth instead.
            if (map.TryGetValue(value, out var seen)) { result = seen; return true; }
            // The copy takes the runtime type of the value, so a derived object held in a
            // base-class or interface field keeps its derived type. Unity serializes by the
            // declared field type unless [SerializeReference] is used, which skips interface
            // fields and cuts a derived value back to the base class.
            Type type = value.GetType();
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                var src = (Array)value;
                var arr = Array.CreateInstance(et, src.Length);
                map[value] = arr;
                for (int i = 0; i < src.Length; i++)
                {
                    if (!TryCopy(src.GetValue(i), et, engine, map, out var e)) return false;
                    arr.SetValue(e, i);
                }
                result = arr;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                map[value] = list;
                foreach (var item in (IList)value)
                {
                    if (!TryCopy(item, et, engine, map, out var e)) return false;
                    list.Add(e);
                }
                result = list;
                return true;
            }
            if (type.Namespace != null && type.Namespace.StartsWith("System")) return false;
            if (!Serializable(type, engine)) return false;
            object copy;
            try { copy = Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
            map[value] = copy;
            CopyObjectFields(value, copy, map);
            result = copy;
            return true;
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            if (d == null) return null;
            Delegate result = null;
            foreach (var one in d.GetInvocationList())
            {
                Delegate nd = one;
                if (one.Target != null && map.TryGetValue(one.Target, out var target))
                    nd = Delegate.CreateDelegate(one.GetType(), target, one.Method);
                result = Delegate.Combine(result, nd);
            }
            return result;
        }
    }
}
