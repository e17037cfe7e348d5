// Stand-in for Unity's services: PlayerPrefs, Resources, SceneManager, WWW, Social and the Android interop (Unity engine, not rebuilt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Kept in a file in Application.persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
                return;
            foreach (KeyValuePair<string, string[]> e in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)))
                values[e.Key] = e.Value[0] == "int" ? int.Parse(e.Value[1], CultureInfo.InvariantCulture)
                    : e.Value[0] == "float" ? float.Parse(e.Value[1], CultureInfo.InvariantCulture) : (object)e.Value[1];
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                    Load();
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Dictionary<string, string[]> file = new Dictionary<string, string[]>();
            foreach (KeyValuePair<string, object> e in Values)
                file[e.Key] = new[] { e.Value is int ? "int" : e.Value is float ? "float" : "string", Convert.ToString(e.Value, CultureInfo.InvariantCulture) };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
        }
    }

    public static class Resources
    {
        // A registered prefab; else a TextAsset from the Resources folder beside the game; else a
        // blank placeholder of the asked type (or guessed from the folder: Prefabs/ -> GameObject).
        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Engine.LoadPrefab(path);
            if (!(asset is null))
                return asset;
            foreach (string ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file) && (systemTypeInstance == null || systemTypeInstance.IsAssignableFrom(typeof(TextAsset))))
                    return Keep(path, new TextAsset(File.ReadAllText(file)));
            }
            // When nothing is found at the path, Unity returns null, but this stub makes an empty
            // GameObject, texture or audio clip, so a caller's null check for a missing resource
            // never fires for those types.
            Type t = systemTypeInstance;
            if (t == null || t == typeof(Object))
                t = path.StartsWith("Prefabs/") ? typeof(GameObject) : path.StartsWith("Sound") ? typeof(AudioClip) : typeof(Texture2D);
            if (t == typeof(GameObject))
                return Keep(path, Engine.BuildAsset(() => new GameObject(Path.GetFileName(path))));
            if (t == typeof(Texture) || t == typeof(Texture2D))
                return Keep(path, new Texture2D(0, 0));
            if (t == typeof(AudioClip))
                return Keep(path, new AudioClip());
            return null;
        }

        static Object Keep(string path, Object asset)
        {
            if (asset.name == "")
                asset.name = Path.GetFileName(path);
            Engine.assets[path] = asset;
            return asset;
        }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    // A real request. Network time is not game time: reading the result waits for the answer.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> task;
        string err;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            task = Fetch(url, form);
        }

        async Task<byte[]> Fetch(string url, WWWForm form)
        {
            try
            {
                if (url.StartsWith("file://"))
                    return File.ReadAllBytes(new Uri(url).LocalPath);
                HttpResponseMessage r = form == null
                    ? await client.GetAsync(url).ConfigureAwait(false)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                if (!r.IsSuccessStatusCode)
                    err = (int)r.StatusCode + " " + r.ReasonPhrase;
                return await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                err = e.InnerException?.Message ?? e.Message;
                return new byte[0];
            }
        }

        byte[] Result { get { return task.Result; } }

        /// <summary>
        /// Reading Result waits for the request to finish, so this blocks the caller instead of
        /// reporting progress without waiting as Unity's isDone does.
        /// </summary>
        public bool isDone { get { return Result != null; } }
        public override bool keepWaiting { get { return !isDone; } }
        public byte[] bytes { get { return Result; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(Result); } }

        public string error
        {
            get
            {
                task.Wait();
                return err;
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(0, 0);
                return error == null && t.LoadImage(Result) ? t : null;
            }
        }

        public void Dispose()
        {
        }
    }

    public static class Social
    {
        static readonly SocialPlatforms.LocalUser user = new SocialPlatforms.LocalUser();

        public static SocialPlatforms.ILocalUser localUser { get { return user; } }
    }

    // The device's Java side: it answers only what the device stand-in knows, else null or 0.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        static object Answer(string member)
        {
            switch (member)
            {
                case "currentActivity": return new AndroidJavaObject("android.app.Activity");
                case "getApplicationContext": return new AndroidJavaObject("android.content.Context");
                case "getPackageManager": return new AndroidJavaObject("android.content.pm.PackageManager");
                case "getSystemService": return new AndroidJavaObject("android.telephony.TelephonyManager");
                case "getPackageInfo": return new AndroidJavaObject("android.content.pm.PackageInfo");
                case "getPackageName": return Application.identifier;
                case "getNetworkCountryIso": return (Environment.GetEnvironmentVariable("GAME_COUNTRY") ?? "US").ToLowerInvariant();
                default: return null;
            }
        }

        static T As<T>(object value) { return value is T t ? t : default(T); }

        public T Call<T>(string methodName, params object[] args) { return As<T>(Answer(methodName)); }
        public void Call(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Answer(methodName)); }
        public T Get<T>(string fieldName) { return As<T>(Answer(fieldName)); }
        public T GetStatic<T>(string fieldName) { return As<T>(Answer(fieldName)); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
    }

    // The device's platform user: nobody is signed in to it (the game signs in through EasyMobile).
    internal class LocalUser : ILocalUser
    {
        public string userName { get { return ""; } }
        public string id { get { return ""; } }
        public Texture2D image { get { return null; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName, false); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        // Progress stops at 0.9 until allowSceneActivation; the switch comes at a frame's end.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation { scene = sceneName };
            if (Engine.LoadScene(sceneName, true))
                Engine.loads.Add(op);
            else
            {
                op.progress = 1f;
                op.isDone = true;
            }
            return op;
        }
    }
}

namespace UnityEngine.UI
{
}

namespace UnityEngine.Networking
{
}
