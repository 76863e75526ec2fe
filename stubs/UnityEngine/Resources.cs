// Stand-in for Unity's Resources, JsonUtility, TextAsset and the serializer behind prefabs and
// Instantiate. Resources.Load reads PATH.json under the output's Resources folder: a prefab is a
// JSON object whose keys are component type names, each with that component's fields, plus
// "children" (prefabs, each with an optional "name" and "active"); a ScriptableObject file holds the asset's
// fields. In a field of a UnityEngine.Object type a string is a resource path and an object is
// made in place. A missing file gives a blank prefab or asset, and every serialized Component or
// GameObject field still null gets a blank child named after the field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>
        /// Unity's untyped Load returns the asset of whatever type is stored at the path, but this
        /// stub always builds the file as a prefab.
        /// </summary>
        public static Object Load(string path) => Load(path, typeof(GameObject));

        public static Object Load(string path, Type type)
        {
            var file = Path.Combine(Root, path + ".json");
            bool prefab = type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type);
            if (!cache.TryGetValue(path, out var asset))
            {
                // Unity's Resources.Load returns null when nothing exists at the path, but this
                // stub goes on to build a blank prefab or asset from no text.
                var text = File.Exists(file) ? File.ReadAllText(file) : null;
                var name = Path.GetFileName(path);
                if (type == typeof(TextAsset)) asset = new TextAsset { name = name, text = text };
                else if (prefab) asset = Serializer.BuildPrefab(text == null ? new JsonObject() : JsonNode.Parse(text).AsObject(), name);
                else
                {
                    asset = (Object)Activator.CreateInstance(type);
                    asset.name = name;
                    if (text != null) Serializer.ReadInto(asset, JsonNode.Parse(text).AsObject(), null);
                    Serializer.FillBlanks(asset, null, 0);
                }
                cache[path] = asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
                return go.GetComponent(type) ?? (File.Exists(file) ? null : Serializer.AddBlank(go, type, 0));
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(f))).Where(a => a != null).ToArray();
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => obj == null ? "" : Serializer.Write(obj).ToJsonString();
        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : (T)Serializer.Read(JsonNode.Parse(json), typeof(T), null, null);
    }

    public static class Serializer
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static Type TypeByName(string name)
        {
            if (!types.ContainsKey(name))
                foreach (var t in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()))
                    if (typeof(Component).IsAssignableFrom(t)) { types.TryAdd(t.Name, t); types.TryAdd(t.FullName, t); }
            return types.TryGetValue(name, out var type) ? type : throw new ArgumentException("no component type " + name);
        }

        static bool IsSerializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || ElementOf(t) != null
            || (t.IsSerializable && !(t.Namespace ?? "").StartsWith("System"));

        static Type ElementOf(Type t) =>
            t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        /// <summary>The fields Unity serializes: public or [SerializeField], of a serializable type.</summary>
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType))
                        yield return f;
        }

        public static GameObject BuildPrefab(JsonObject json, string name)
        {
            var go = new GameObject(json["name"]?.GetValue<string>() ?? name, false);
            foreach (var pair in json)
            {
                if (pair.Key == "name") continue;
                if (pair.Key == "active") { go.active = pair.Value.GetValue<bool>(); continue; }
                if (pair.Key == "children")
                {
                    foreach (var child in pair.Value.AsArray())
                        BuildPrefab(child.AsObject(), "GameObject").transform.SetParent(go.transform, false);
                    continue;
                }
                var type = TypeByName(pair.Key);
                ReadInto(go.GetComponent(type) ?? go.AddComponent(type), pair.Value.AsObject(), go);
            }
            foreach (var c in go.components.ToList()) FillBlanks(c, () => go, 0);
            return go;
        }

        public static void ReadInto(object target, JsonObject json, GameObject owner)
        {
            foreach (var f in Fields(target.GetType()))
                if (json.TryGetPropertyValue(f.Name, out var value))
                    f.SetValue(target, Read(value, f.FieldType, owner, f.Name));
        }

        public static object Read(JsonNode n, Type t, GameObject owner, string name)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
            if (t.IsEnum) return n.GetValueKind() == JsonValueKind.String ? Enum.Parse(t, n.GetValue<string>()) : Enum.ToObject(t, n.GetValue<long>());
            if (t == typeof(bool)) return n.GetValue<bool>();
            if (t.IsPrimitive) return Convert.ChangeType(n.GetValue<double>(), t, CultureInfo.InvariantCulture);
            if (n is JsonValue && t.GetMethods().FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == t && m.GetParameters()[0].ParameterType.IsPrimitive) is MethodInfo op)
                return op.Invoke(null, new[] { Read(n, op.GetParameters()[0].ParameterType, owner, name) });
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (n is JsonValue) return Resources.Load(n.GetValue<string>(), t);
                if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                {
                    var child = BuildPrefab(n.AsObject(), name);
                    if (owner != null) child.transform.SetParent(owner.transform, false);
                    return t == typeof(GameObject) ? child : child.GetComponent(t) ?? AddBlank(child, t, 0);
                }
                var asset = (Object)Activator.CreateInstance(t);
                asset.name = name;
                ReadInto(asset, n.AsObject(), null);
                return asset;
            }
            var element = ElementOf(t);
            if (element != null)
            {
                var items = n.AsArray().Select((item, i) => Read(item, element, owner, name + "[" + i + "]")).ToList();
                return ToList(t, element, items);
            }
            var instance = New(t);
            ReadInto(instance, n.AsObject(), owner);
            return instance;
        }

        static object New(Type t) => t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null
            ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        static object ToList(Type t, Type element, List<object> items)
        {
            if (t.IsArray)
            {
                var array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            var list = (IList)Activator.CreateInstance(t);
            items.ForEach(i => list.Add(i));
            return list;
        }

        internal static Component AddBlank(GameObject go, Type type, int depth)
        {
            var c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
            FillBlanks(c, () => go, depth + 1);
            return c;
        }

        /// <summary>Stands for what a prefab's inspector wires: each serialized Component or
        /// GameObject field still null gets a blank child named after the field; those inside a
        /// [Serializable] field's value go under a child named after that field.</summary>
        public static void FillBlanks(object target, Func<GameObject> owner, int depth)
        {
            if (depth > 6) return;
            foreach (var f in Fields(target.GetType()))
            {
                var t = f.FieldType;
                var value = f.GetValue(target);
                // Unity leaves an unassigned serialized reference as null, but here it gets a
                // blank child. Filling stops once depth passes 6, because each blank component
                // raises the depth by one, so blanks whose own fields need blanks stop nesting
                // there.
                if (value == null && owner != null && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && !t.IsAbstract)
                {
                    var child = Child(owner(), f.Name);
                    f.SetValue(target, t == typeof(GameObject) ? child : AddBlank(child, t, depth));
                }
                else if (value == null && t != typeof(string) && !typeof(Object).IsAssignableFrom(t))
                {
                    value = ElementOf(t) != null ? ToList(t, ElementOf(t), new List<object>()) : New(t);
                    f.SetValue(target, value);
                }
                if (value is IList list) { foreach (var item in list) if (item != null && !(item is Object) && !item.GetType().IsValueType && !(item is string)) FillBlanks(item, owner, depth); }
                else if (value != null && !t.IsValueType && !(value is Object) && !(value is string))
                {
                    GameObject holder = null;
                    var name = f.Name;
                    FillBlanks(value, owner == null ? null : () => holder ??= Child(owner(), name), depth + 1);
                }
            }
        }

        static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name, false);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        /// <summary>Instantiate's deep copy: references inside the copy point to the copies.</summary>
        internal static GameObject Clone(GameObject src)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, pair.Value, map);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { active = src.active, layer = src.layer, isStatic = src.isStatic };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var t = v.GetType();
            if (v is IList list) return ToList(t, ElementOf(t), list.Cast<object>().Select(i => Copy(i, map)).ToList());
            var copy = New(t);
            CopyFields(v, copy, map);
            return copy;
        }

        internal static JsonNode Write(object v)
        {
            // A UnityEngine.Object value is written as JSON null here, whereas Unity's JsonUtility
            // writes such a reference as an object holding its instanceID.
            if (v == null || v is Object) return null;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return JsonSerializer.SerializeToNode(v, t);
            if (v is IList list) return new JsonArray(list.Cast<object>().Select(Write).ToArray());
            var obj = new JsonObject();
            foreach (var f in Fields(t)) obj[f.Name] = Write(f.GetValue(v));
            return obj;
        }
    }
}
