// Stand-in for Unity's engine API: PlayerPrefs, scene loading, Application, Debug and Handheld.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    // Kept in memory, read from FilePath at first use and written there by Save.
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, object> data;

        public static string FilePath
        {
            get => path ?? (path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.prefs");
            set { path = value; data = null; }
        }

        static Dictionary<string, object> Data => data ?? (data = !File.Exists(FilePath) ? new Dictionary<string, object>()
            : JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                .ToDictionary(p => p.Key, p => p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString()));

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = value;
        public static void SetString(string key, string value) => Data[key] = value;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteAll() => Data.Clear();
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
    }

    public static class Application
    {
        /// <summary>
        /// This stub only adds the URL to Host.OpenedUrls, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Debug
    {
        /// <summary>
        /// Unity always writes the message to its log, but this stub prints it to the console and
        /// prints nothing while Host.Silent is set.
        /// </summary>
        public static void Log(object message) { if (!Host.Silent) Console.WriteLine(message); }
    }

    public static class Handheld
    {
        /// <summary>
        /// This stub only counts the call in Host.Vibrations, where Unity vibrates the device.
        /// </summary>
        public static void Vibrate() => Host.Vibrations++;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }

    // A load is carried out at the end of the frame: the scene's objects go, then Host.SceneLoader builds the new ones.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.Load(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Host.scene };
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}
