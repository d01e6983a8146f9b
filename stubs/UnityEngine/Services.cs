// Stand-in for the Unity engine's services: Debug (prints a line), Application (data folder,
// OpenURL prints the address, Quit ends the host loop), Screen, Input (what the host was told),
// PlayerPrefs (kept in a file), Resources (blank assets) and Social (the sign-in stand-in).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { StandIn.Host.Print(Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogWarning(object message) { StandIn.Host.Print("Warning: " + message); }
        public static void LogError(object message)
        {
            StandIn.Host.Errors++;
            StandIn.Host.Print("Error: " + message);
        }
        public static void LogException(Exception e)
        {
            StandIn.Host.Errors++;
            StandIn.Host.Print("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>Saved data lives here; the variable UNITY_PERSISTENT_DATA_PATH moves it.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>The player settings are the host's; this stand-in is given none.</summary>
        public static string identifier { get { return ""; } }
        public static string bundleIdentifier { get { return identifier; } }
        /// <summary>
        /// Always Android in this stub, whatever system the host runs on; Unity reports the
        /// platform the player is actually running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }
        public static event Action quitting;
        public static void OpenURL(string url) { StandIn.Host.Print("Open URL: " + url); }
        public static void Quit() { StandIn.Host.QuitRequested = true; }
        internal static void RaiseQuitting() { if (quitting != null) quitting(); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1280 by 720 and can be assigned here; Unity's Screen.width and
        /// Screen.height are read-only and follow the real window.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public enum KeyCode { None, Space, Escape, Return, LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        internal static Vector3 tilt = new Vector3(0, -1, 0);
        public static Vector3 acceleration { get { return tilt; } }
        /// <summary>
        /// In this stub axes always read 0 and keys never count as held, pressed or released, so of
        /// all Input only acceleration carries anything; Unity reports the live state of axes and
        /// keys.
        /// </summary>
        public static float GetAxis(string axisName) { return 0; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKey(KeyCode key) { return false; }
    }

    /// <summary>Keys and values kept in a text file under Application.persistentDataPath,
    /// written on Save and when the application quits.</summary>
    internal sealed class PrefsFile
    {
        readonly string fileName;
        Dictionary<string, string> values;

        public PrefsFile(string fileName) { this.fileName = fileName; }

        string Path { get { return System.IO.Path.Combine(Application.persistentDataPath, fileName); } }

        Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(Path))
                {
                    foreach (string line in File.ReadAllLines(Path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                }
                Application.quitting += Save;
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        public bool Has(string key) { return Values.ContainsKey(key); }
        public string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }
        public void Set(string key, string value) { Values[key] = value; }
        public void Delete(string key) { Values.Remove(key); }
        public void Clear() { Values.Clear(); }

        public int GetInt(string key, int def)
        {
            int v;
            return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def;
        }
        public float GetFloat(string key, float def)
        {
            float v;
            return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : def;
        }
        public void SetInt(string key, int v) { Set(key, v.ToString(CultureInfo.InvariantCulture)); }
        public void SetFloat(string key, float v) { Set(key, v.ToString("R", CultureInfo.InvariantCulture)); }

        public void Save()
        {
            if (values == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
            File.WriteAllLines(Path, lines);
        }
    }

    public static class PlayerPrefs
    {
        static PrefsFile file = new PrefsFile("playerprefs.txt");
        public static int GetInt(string key, int defaultValue = 0) { return file.GetInt(key, defaultValue); }
        public static void SetInt(string key, int value) { file.SetInt(key, value); }
        public static float GetFloat(string key, float defaultValue = 0) { return file.GetFloat(key, defaultValue); }
        public static void SetFloat(string key, float value) { file.SetFloat(key, value); }
        public static string GetString(string key, string defaultValue = "") { return file.Get(key) ?? defaultValue; }
        public static void SetString(string key, string value) { file.Set(key, value); }
        public static bool HasKey(string key) { return file.Has(key); }
        public static void DeleteKey(string key) { file.Delete(key); }
        public static void DeleteAll() { file.Clear(); }
        public static void Save() { file.Save(); }
    }

    public static class Resources
    {
        /// <summary>
        /// Any path gives a new blank asset named after the path; Unity's Resources.Load returns
        /// null when no asset of that type lies at the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            T asset = new T();
            asset.name = path;
            return asset;
        }
        /// <summary>
        /// The returned operation is already finished, while Unity unloads the assets
        /// asynchronously and completes the operation later.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
    }

    /// <summary>The sign-in stand-in: the local user signs in; scores and progress are kept and
    /// the two boards print them.</summary>
    public static class Social
    {
        static LocalUser user = new LocalUser();
        static Dictionary<string, long> scores = new Dictionary<string, long>();
        static Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            if (callback != null) callback(user.authenticated);
        }

        public static void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            progress[achievementID] = value;
            if (callback != null) callback(user.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            StandIn.Host.Print("Leaderboard:");
            foreach (KeyValuePair<string, long> s in scores) StandIn.Host.Print("  " + s.Key + ": " + user.userName + " " + s.Value);
        }

        public static void ShowAchievementsUI()
        {
            StandIn.Host.Print("Achievements:");
            foreach (KeyValuePair<string, double> p in progress) StandIn.Host.Print("  " + p.Key + ": " + p.Value.ToString(CultureInfo.InvariantCulture));
        }

        sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string userName { get { return "Player"; } }
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                if (callback != null) callback(true);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(System.Action<bool> callback);
    }
}
