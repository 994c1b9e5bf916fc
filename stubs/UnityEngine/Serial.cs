// Stand-in for the Unity engine: Unity's serializer as the scripts meet it. Serialized fields are the
// public and [SerializeField] ones; it fills new components, copies them for Instantiate, reads the
// JSON prefabs and tables under Resources, and backs JsonUtility.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serial
    {
        static readonly ConcurrentDictionary<Type, FieldInfo[]> cache = new ConcurrentDictionary<Type, FieldInfo[]>();

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
        static bool IsPlain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color);
        // Unity does not serialize dictionaries, though .NET marks Dictionary<,> [Serializable].
        static bool IsClass(Type t) => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !IsList(t)
            && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>));

        public static bool Serializable(Type t)
        {
            if (IsPlain(t) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray || IsList(t)) { var e = Element(t); return !e.IsArray && !IsList(e) && Serializable(e); }
            return IsClass(t) || (t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false));
        }

        public static FieldInfo[] Fields(Type type) => cache.GetOrAdd(type, t =>
        {
            var list = new List<FieldInfo>();
            for (var b = t; b != null && b != typeof(object); b = b.BaseType)
                list.InsertRange(0, b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType)));
            return list.ToArray();
        });

        // Unity's serializer makes objects of classes that have no parameterless constructor too.
        internal static object New(Type t) => t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        // Null serializable fields get empty instances, as a scene-loaded object has in Unity.
        public static void Fill(object o, int depth = 0)
        {
            // Filling stops below seven levels of nesting, whereas Unity's serializer goes ten
            // levels deep.
            if (depth > 6) return;
            foreach (var f in Fields(o.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(Element(t), 0);
                    else if (IsList(t) || IsClass(t) || typeof(UnityEventBase).IsAssignableFrom(t)) v = New(t);
                    else continue;
                    f.SetValue(o, v);
                }
                if (IsClass(t)) Fill(v, depth + 1);
                else if (IsList(t) || t.IsArray) foreach (var e in (IList)v) if (e != null && IsClass(e.GetType())) Fill(e, depth + 1);
            }
        }

        // Deep copy of serialized values; references into the copied hierarchy go through map.
        public static object Copy(object v, Type t, Dictionary<Object, Object> map)
        {
            if (v == null || IsPlain(t)) return v;
            if (v is Object u) return map.TryGetValue(u, out var m) ? m : u;
            if (v is PersistentCall pc)
                return new PersistentCall { target = (Object)Copy(pc.target, typeof(Object), map), method = pc.method, argument = pc.argument is Object a ? Copy(a, typeof(Object), map) : pc.argument, hasArgument = pc.hasArgument };
            if (t.IsArray || IsList(t))
            {
                var src = (IList)v;
                Type e = Element(t);
                IList dst = t.IsArray ? Array.CreateInstance(e, src.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < src.Count; i++) { var c = Copy(src[i], src[i]?.GetType() ?? e, map); if (t.IsArray) dst[i] = c; else dst.Add(c); }
                return dst;
            }
            object o = New(v.GetType());
            CopyFields(v, o, map);
            return o;
        }

        public static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map));
        }

        // ---- JSON read: prefabs, tables, JsonUtility.FromJson ----
        // Scene references (GameObject, components) are paths resolved by 'resolve'; other Unity
        // objects are Resources paths, or JsonUtility's instance ids.
        public static object Read(JsonElement j, Type t, object current, Func<string, Type, Object> resolve)
        {
            switch (j.ValueKind)
            {
                case JsonValueKind.Null: return null;
                case JsonValueKind.String when t.IsEnum: return Enum.Parse(t, j.GetString());
                case JsonValueKind.String when t == typeof(string): return j.GetString();
                case JsonValueKind.True: case JsonValueKind.False: return j.GetBoolean();
                case JsonValueKind.Number when t.IsEnum: return Enum.ToObject(t, j.GetInt32());
                case JsonValueKind.Number: return Convert.ChangeType(j.GetDouble(), t == typeof(object) ? typeof(double) : t);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (j.ValueKind == JsonValueKind.Object) return j.TryGetProperty("instanceID", out var id) && Object.ById.TryGetValue(id.GetInt32(), out var o) && !o.destroyed && t.IsInstanceOfType(o) ? o : null;
                string path = j.GetString();
                return path == "" ? null : resolve(path, t);
            }
            if (j.ValueKind == JsonValueKind.Array && (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color) || t == typeof(Quaternion)))
            {
                float[] a = j.EnumerateArray().Select(e => e.GetSingle()).ToArray();
                if (t == typeof(Vector2)) return new Vector2(a[0], a[1]);
                if (t == typeof(Vector3)) return new Vector3(a[0], a[1], a[2]);
                if (t == typeof(Quaternion)) return Quaternion.Euler(a[0], a[1], a[2]);
                return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1);
            }
            if (typeof(UnityEventBase).IsAssignableFrom(t) && j.ValueKind == JsonValueKind.Array)
            {
                var ev = (UnityEventBase)(current ?? Activator.CreateInstance(t));
                foreach (var c in j.EnumerateArray())
                {
                    var call = new PersistentCall { target = resolve(c.GetProperty("target").GetString(), typeof(GameObject)), method = c.GetProperty("method").GetString() };
                    if (c.TryGetProperty("arg", out var arg))
                    {
                        call.hasArgument = true;
                        call.argument = arg.ValueKind switch
                        {
                            JsonValueKind.String => arg.GetString(),
                            JsonValueKind.Number => arg.GetSingle(),
                            JsonValueKind.Object => resolve(arg.GetProperty("ref").GetString(), typeof(GameObject)),
                            _ => arg.GetBoolean(),
                        };
                    }
                    ev.persistent.Add(call);
                }
                return ev;
            }
            if (t.IsArray || IsList(t))
            {
                Type e = Element(t);
                var items = j.EnumerateArray().Select(x => Read(x, e, null, resolve)).ToList();
                IList list = t.IsArray ? Array.CreateInstance(e, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++) if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
                return list;
            }
            object obj = current ?? New(t);
            Apply(j, obj, resolve);
            return obj;
        }

        [ThreadStatic] public static bool Lenient;

        public static void Apply(JsonElement j, object obj, Func<string, Type, Object> resolve)
        {
            var fields = Fields(obj.GetType());
            foreach (var p in j.EnumerateObject())
            {
                var f = fields.FirstOrDefault(x => x.Name == p.Name);
                if (f == null && Lenient) continue;
                if (f == null) throw new InvalidDataException(obj.GetType().Name + " has no serialized field " + p.Name);
                f.SetValue(obj, Read(p.Value, f.FieldType, f.FieldType.IsValueType || typeof(Object).IsAssignableFrom(f.FieldType) ? null : f.GetValue(obj), resolve));
            }
        }

        // ---- JSON write: JsonUtility.ToJson ----
        public static void Write(Utf8JsonWriter w, object v, Type t)
        {
            switch (v)
            {
                case null when typeof(Object).IsAssignableFrom(t): w.WriteStartObject(); w.WriteNumber("instanceID", 0); w.WriteEndObject(); return;
                case null when t == typeof(string): w.WriteStringValue(""); return;
                case null: w.WriteNullValue(); return;
                case Object u: w.WriteStartObject(); w.WriteNumber("instanceID", u.GetInstanceID()); w.WriteEndObject(); return;
                case string s: w.WriteStringValue(s); return;
                case bool b: w.WriteBooleanValue(b); return;
                case Enum e: w.WriteNumberValue(Convert.ToInt32(e)); return;
                case float f: w.WriteNumberValue(f); return;
                case double d: w.WriteNumberValue(d); return;
                case Vector3 p: w.WriteStartObject(); w.WriteNumber("x", p.x); w.WriteNumber("y", p.y); w.WriteNumber("z", p.z); w.WriteEndObject(); return;
                case IList list:
                    w.WriteStartArray();
                    foreach (var e in list) Write(w, e, Element(t));
                    w.WriteEndArray();
                    return;
            }
            if (t.IsPrimitive) { w.WriteNumberValue(Convert.ToInt64(v)); return; }
            w.WriteStartObject();
            foreach (var f in Fields(v.GetType())) { w.WritePropertyName(f.Name); Write(w, f.GetValue(v), f.FieldType); }
            w.WriteEndObject();
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// A Unity object passed in is written as an instanceID reference, whereas Unity's ToJson
        /// writes the fields of a MonoBehaviour or ScriptableObject.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            if (obj == null) return "";
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Serial.Write(w, obj, obj.GetType());
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        public static T FromJson<T>(string json)
        {
            using var doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
            Serial.Lenient = true;
            try { return (T)Serial.Read(doc.RootElement, typeof(T), Activator.CreateInstance<T>(), (p, t) => null); }
            finally { Serial.Lenient = false; }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        internal static void Clear() => loaded.Clear();
        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        // The same instance each time for a path. GameObject: a .prefab (JSON); ScriptableObject: an
        // .asset (JSON); Sprite, Material, AudioClip: a blank .png, .mat or .wav placeholder.
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            string ext = type == typeof(GameObject) ? ".prefab" : typeof(ScriptableObject).IsAssignableFrom(type) ? ".asset"
                : type == typeof(Sprite) ? ".png" : type == typeof(Material) ? ".mat" : type == typeof(AudioClip) ? ".wav" : null;
            // Any other type, TextAsset included, gives null here, whereas Unity loads the asset
            // of that type at the path whatever its file type.
            if (ext == null) return null;
            string key = path + ext;
            if (loaded.TryGetValue(key, out var o)) return o;
            string file = Path.Combine(Root, key);
            if (!File.Exists(file)) return null;
            if (ext == ".prefab") o = Stage.LoadPrefab(file);
            else if (ext == ".asset")
            {
                o = (Object)Activator.CreateInstance(type);
                using var doc = JsonDocument.Parse(File.ReadAllText(file));
                Serial.Fill(o);
                Serial.Apply(doc.RootElement, o, (p, t) => Load(p, t));
            }
            else o = (Object)Activator.CreateInstance(type);
            o.name = Path.GetFileNameWithoutExtension(path);
            loaded[key] = o;
            return o;
        }
    }
}
