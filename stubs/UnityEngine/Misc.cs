// Stand-in for the rest of the Unity engine that the game calls: Debug (prints), Application,
// QualitySettings, PlayerPrefs (a JSON file in the working folder, written on Save), the
// serialization attributes, colliders, Canvas, AudioSource, Animator (keeps its parameters),
// MeshRenderer, Material, Sprite, and AndroidJavaClass/AndroidJavaObject: a device stand-in that
// prints each call it is asked to make.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>The platform the player runs on; a test may set it.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class QualitySettings
    {
        public static float shadowDistance { get; set; }
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, JsonElement> prefs;

        static Dictionary<string, JsonElement> Prefs => prefs ??= File.Exists(FileName)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FileName))
            : new Dictionary<string, JsonElement>();

        internal static void Reload() => prefs = null;
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) ? v.GetInt32() : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = JsonSerializer.SerializeToElement(value);
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) ? v.GetString() : defaultValue;
        public static void SetString(string key, string value) => Prefs[key] = JsonSerializer.SerializeToElement(value);
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        /// <summary>
        /// Nothing reaches the file until Save is called; Unity also writes its prefs when the
        /// application quits, which Quit here does not.
        /// </summary>
        public static void Save() => File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour { }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        /// <summary>
        /// The trigger stays true once set, as nothing here consumes it, whereas in Unity a
        /// transition that uses it resets it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class AndroidJavaObject
    {
        readonly string name;
        public AndroidJavaObject(string name) { this.name = name; }

        public T GetStatic<T>(string field) => Device<T>(name + "." + field);
        public T Call<T>(string method, params object[] args) => Device<T>(name + "." + method + "(" + string.Join(", ", args) + ")");
        public void Call(string method, params object[] args) => Device<object>(name + "." + method + "(" + string.Join(", ", args) + ")");

        /// <summary>
        /// Every call returns default (0, null or false) unless the result type is
        /// AndroidJavaObject, where the real class returns what the Java side gives.
        /// </summary>
        static T Device<T>(string call)
        {
            Console.WriteLine("ANDROID: " + call);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call) : default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
