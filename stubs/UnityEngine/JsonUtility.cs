// Stand-in for the Unity engine (UnityEngine): JsonUtility with Unity's field rules (public/[SerializeField] fields of [Serializable] types, lists, arrays, enums as ints).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            if (obj.GetType().IsArray || obj is IList || obj.GetType().IsPrimitive || obj is string)
                throw new ArgumentException("JSON must represent an object type.");
            using (var ms = new MemoryStream())
            {
                using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    WriteObject(w, obj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object obj = Create(type);
            FromJsonOverwrite(json, ref obj);
            return obj;
        }
        /// <summary>
        /// This method is private and takes the object by ref, whereas Unity offers
        /// FromJsonOverwrite(string, object) as a public method, so code using this stub cannot
        /// overwrite an existing object from JSON.
        /// </summary>
        static void FromJsonOverwrite(string json, ref object obj)
        {
            if (string.IsNullOrEmpty(json)) return;
            var node = JsonNode.Parse(json, documentOptions: new JsonDocumentOptions { AllowTrailingCommas = true });
            if (!(node is JsonObject o)) throw new ArgumentException("JSON must represent an object type.");
            ReadObject(o, ref obj);
        }

        // ---- field rules ----
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(Fields))
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))
                        yield return f;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t == typeof(decimal)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Object).Assembly && t.IsValueType;
        }
        static bool IsElement(Type t)
        {
            return !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(t);
        }

        static object Create(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
        }

        // ---- writing ----
        static void WriteObject(Utf8JsonWriter w, object obj)
        {
            w.WriteStartObject();
            foreach (var f in SerializedFields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType, 0);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type type, int depth)
        {
            if (type == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
            if (type == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
            if (type.IsEnum) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            if (type == typeof(float)) { w.WriteNumberValue((float)v); return; }
            if (type == typeof(double)) { w.WriteNumberValue((double)v); return; }
            if (type == typeof(char)) { w.WriteNumberValue((char)v); return; }
            if (type == typeof(ulong)) { w.WriteNumberValue((ulong)v); return; }
            if (type.IsPrimitive) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            if (typeof(Object).IsAssignableFrom(type))
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", v is Object uo && uo ? uo.GetInstanceID() : 0);
                w.WriteEndObject();
                return;
            }
            if (type.IsArray || type.IsGenericType)
            {
                Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v != null) foreach (var item in (IEnumerable)v) WriteValue(w, item, et, depth + 1);
                w.WriteEndArray();
                return;
            }
            if (depth > 10) { w.WriteStartObject(); w.WriteEndObject(); return; }
            WriteObject(w, v ?? Create(type));
        }

        // ---- reading ----
        static void ReadObject(JsonObject o, ref object obj)
        {
            foreach (var f in SerializedFields(obj.GetType()))
            {
                if (!o.TryGetPropertyValue(f.Name, out var node)) continue;
                try { f.SetValue(obj, ReadValue(node, f.FieldType, f.GetValue(obj))); }
                catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is OverflowException) { }
            }
        }

        static object ReadValue(JsonNode node, Type type, object current)
        {
            if (type == typeof(string)) return node is JsonValue sv && sv.TryGetValue(out string s) ? s : node?.ToJsonString() ?? current;
            if (node == null) return current;
            if (type == typeof(bool))
                return node is JsonValue bv && bv.TryGetValue(out bool b) ? b : Convert.ToDouble(node.ToJsonString(), System.Globalization.CultureInfo.InvariantCulture) != 0;
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(Number(node)));
            if (type.IsPrimitive) return Convert.ChangeType(type == typeof(float) || type == typeof(double) ? Number(node) : Math.Round(Number(node)), type);
            if (typeof(Object).IsAssignableFrom(type)) return current;
            if (type.IsArray || type.IsGenericType)
            {
                if (!(node is JsonArray arr)) return current;
                Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (var item in arr) list.Add(ReadValue(item, et, et.IsValueType ? Activator.CreateInstance(et) : null));
                if (!type.IsArray) return list;
                var result = Array.CreateInstance(et, list.Count);
                list.CopyTo(result, 0);
                return result;
            }
            if (!(node is JsonObject o)) return current;
            object obj = current ?? Create(type);
            ReadObject(o, ref obj);
            return obj;
        }

        static double Number(JsonNode node)
        {
            var v = (JsonValue)node;
            if (v.TryGetValue(out double d)) return d;
            if (v.TryGetValue(out string s)) return double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
            if (v.TryGetValue(out bool b)) return b ? 1 : 0;
            return 0;
        }
    }
}
