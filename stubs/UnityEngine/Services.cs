// Stand-in for Unity's Debug, PlayerPrefs, JsonUtility, Application, SystemLanguage and inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    /// <summary>
    /// Logging, saved settings, JSON and application facts are served inside the process, with the
    /// language taken from the current UI culture.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Writes to standard error instead of Unity's console and log file.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message == null ? "Null" : message.ToString());
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only; nothing is saved to disk, unlike Unity's PlayerPrefs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static string GetString(string key) => strings.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => strings[key] = value ?? "";
        public static void DeleteAll() { ints.Clear(); strings.Clear(); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { Fields } },
        };

        // Public instance fields only; a null array or List is written as [].
        static void Fields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            if (!info.Type.IsValueType && !info.Type.IsAbstract) info.CreateObject = () => Activator.CreateInstance(info.Type, true);
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                var p = info.Properties[i];
                if (p.AttributeProvider is not FieldInfo) { info.Properties.RemoveAt(i); continue; }
                var t = p.PropertyType;
                var get = p.Get;
                if (get != null && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                    p.Get = o => get(o) ?? (t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
            }
        }

        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory.Replace('\\', '/').TrimEnd('/') + "/Assets";
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";

        public static SystemLanguage systemLanguage
        {
            get
            {
                var n = CultureInfo.CurrentUICulture.Name.ToLowerInvariant();
                if (n == "ja" || n.StartsWith("ja-")) return SystemLanguage.Japanese;
                if (n != "zh" && !n.StartsWith("zh-")) return SystemLanguage.English;
                return n.Contains("hant") || n is "zh-tw" or "zh-hk" or "zh-mo" ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
        }

        /// <summary>
        /// Only logs the address; no browser opens.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
