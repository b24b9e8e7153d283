// Stand-in for the Unity engine (Application, PlayerPrefs, WWW, WWWForm, Debug, Input, QualitySettings, GUIUtility): desktop values, file store, in-process server, a touch from Engine.Tap.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>$PERSISTENT_DATA_PATH, else $HOME/.local/share/baseball-club (created if missing).</summary>
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "", ".local/share/baseball-club");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string streamingAssetsPath { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets"); } }
        /// <summary>
        /// This stub always reports LinuxPlayer, while Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// This stub always reports a LAN connection, while Unity reports the device's real network
        /// state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>
        /// The value is only stored here, and frames advance by Engine.frameTime, whereas Unity
        /// caps the frame rate with it.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        public static bool isEditor { get { return false; } }
        /// <summary>Logs and writes an empty file at persistentDataPath/filename.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Debug.Log("Application.CaptureScreenshot: " + filename);
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]);
        }
        /// <summary>
        /// OpenURL only logs here, while Unity opens the URL in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        /// <summary>
        /// Quit only logs here and the program keeps running, while Unity ends the application.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    /// <summary>Kept in persistentDataPath/prefs.txt: one "type TAB key TAB value" line each, \ \t \n \r escaped.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static string file { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }
        static Dictionary<string, object> d { get { if (data == null) Load(); return data; } }

        internal static void Load()
        {
            data = new Dictionary<string, object>();
            if (!File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file, Encoding.UTF8))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string k = unesc(p[1]), v = unesc(p[2]);
                data[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in d)
            {
                var v = kv.Value;
                string t = v is int ? "i" : v is float ? "f" : "s";
                string s = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
                sb.Append(t).Append('\t').Append(esc(kv.Key)).Append('\t').Append(esc(s)).Append('\n');
            }
            File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
        }

        static string esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string unesc(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
                sb.Append(c);
            }
            return sb.ToString();
        }

        static T get<T>(string key, T def) { object v; return d.TryGetValue(key, out v) && v is T ? (T)v : def; }
        public static int GetInt(string key, int defaultValue = 0) { return get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return get(key, defaultValue); }
        public static void SetInt(string key, int value) { d[key] = value; }
        public static void SetFloat(string key, float value) { d[key] = value; }
        public static void SetString(string key, string value) { d[key] = value; }
        public static bool HasKey(string key) { return d.ContainsKey(key); }
        public static void DeleteKey(string key) { d.Remove(key); }
        public static void DeleteAll() { d.Clear(); }
    }

    public class WWWForm
    {
        public Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
        public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(CultureInfo.InvariantCulture); }
    }

    /// <summary>Asks GameServer at once (done when built); a thrown exception becomes error.</summary>
    public class WWW
    {
        public string text { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            try { text = global::GameServer.Respond(url, form != null ? form.fields : new Dictionary<string, string>()) ?? ""; }
            catch (Exception e) { error = e.Message; text = ""; }
            bytes = Encoding.UTF8.GetBytes(text);
        }
    }

    /// <summary>Writes to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("ERROR: " + message); }
    }

    /// <summary>Only Engine.Tap's touch (button 0 down), for one frame: the player stand-in calls the UI handlers directly.</summary>
    public static class Input
    {
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.tapped; }
        /// <summary>
        /// Release is never reported here, while Unity returns true on the frame a button is
        /// released.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return false; }
        public static int touchCount { get { return Engine.tapped ? 1 : 0; } }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// The value is only stored here, while Unity applies it to vertical sync.
        /// </summary>
        public static int vSyncCount { get; set; }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; }
    }
}
