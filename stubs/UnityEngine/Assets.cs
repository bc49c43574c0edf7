// Stand-in for Unity's assets and devices: Resources, Sprite, Font, AudioClip, AudioSource, Animator and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    /// <summary>
    /// Assets come from a dictionary the host fills, or from a Sprite made from a PNG file's name
    /// only, with no pixel data; sound and animation only log, and WWW reads files or HTTP.
    /// </summary>
    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static GameObject holder;

        // Host's part: a GameObject added here waits under one inactive holder, outside the scene.
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject g)
            {
                holder ??= new GameObject("Resources", false) { active = false };
                g.transform.SetParent(holder.transform);
            }
        }

        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var a) && a is T t) return t;
            if (typeof(T).IsAssignableFrom(typeof(Sprite)) && File.Exists(Application.dataPath + "/Resources/" + path + ".png"))
                return (T)(Object)new Sprite { name = Path.GetFileName(path) };
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var pre = path + "/";
            var r = assets.Where(kv => kv.Key.StartsWith(pre) && kv.Value is T).Select(kv => (T)kv.Value).ToList();
            var dir = Application.dataPath + "/Resources/" + path;
            if (typeof(T).IsAssignableFrom(typeof(Sprite)) && Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir, "*.png").OrderBy(f => f, StringComparer.Ordinal))
                {
                    var n = Path.GetFileNameWithoutExtension(f);
                    if (!assets.ContainsKey(pre + n)) r.Add((T)(Object)new Sprite { name = n });
                }
            return r.ToArray();
        }

        /// <summary>
        /// Does nothing and returns void, where Unity's returns an AsyncOperation and frees
        /// unreferenced assets.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Debug.Log("AudioSource Play");
        public void Pause() => Debug.Log("AudioSource Pause");
        public void PlayDelayed(float delay) => Debug.Log("AudioSource PlayDelayed " + delay.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        /// <summary>
        /// volumeScale is ignored and no sound plays.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("AudioSource PlayOneShot " + (clip != null ? clip.name : "null"));
    }

    public class Animator : Behaviour
    {
        public string currentState { get; private set; }

        public void Play(string stateName)
        {
            currentState = stateName;
            Debug.Log("Animator Play " + stateName);
        }
    }

    // Done at once: http(s) through HttpClient (default proxy settings apply), else a file read from disk.
    public class WWW : YieldInstruction
    {
        public string text { get; } = "";
        public string error { get; }

        /// <summary>
        /// Blocks the calling thread for up to ten seconds per request, whereas Unity's WWW
        /// downloads in the background.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                    using var r = http.GetAsync(url).GetAwaiter().GetResult();
                    text = r.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                else
                {
                    var path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                    if (File.Exists(path)) text = File.ReadAllText(path);
                    else error = "Cannot open file: " + path;
                }
            }
            catch (Exception x)
            {
                error = x.Message;
            }
        }
    }
}
