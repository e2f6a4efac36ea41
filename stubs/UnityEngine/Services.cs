// A stand-in for the Unity engine: time, prefs, input, the application, screen, assets, scenes
// and the attributes the scripts name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's step times timeScale.</summary>
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float fixedUnscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            fixedUnscaledTime += step;
        }

        internal static void Reset()
        {
            deltaTime = time = timeSinceLevelLoad = fixedUnscaledTime = 0;
            timeScale = 1;
        }
    }

    /// <summary>Kept in memory: int, float and string values by key.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        /// <summary>
        /// Save writes nothing here, since the values live only in memory; Unity's PlayerPrefs.Save
        /// writes the modified preferences to disk.
        /// </summary>
        public static void Save() { }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    /// <summary>Answers from the state the host sets on Engine.</summary>
    public static class Input
    {
        public static bool GetButton(string buttonName) => Engine.HeldButtons.Contains(buttonName);
        public static float GetAxis(string axisName) => Engine.Axes.TryGetValue(axisName, out float v) ? v : 0;
        /// <summary>
        /// Only button 0 can read as pressed in this stub; Unity also reports the right and middle
        /// buttons, 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.MouseClicked;
        public static Vector3 mousePosition => Engine.MousePosition;
        public static Touch[] touches => Engine.Touches.ToArray();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { WindowsPlayer = 2, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>The host may set it, e.g. to Android.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        public static void Quit() => Engine.QuitRequested = true;
    }

    /// <summary>A resolution or fullscreen switch takes effect when the frame ends, as the engine documents.</summary>
    public static class Screen
    {
        static (int width, int height, bool fullScreen) pending;
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen) => pending = (width, height, fullscreen);

        internal static void Apply() => (width, height, fullScreen) = pending;

        internal static void Reset()
        {
            SetResolution(1920, 1080, true);
            Apply();
        }
        static Screen() => Reset();
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    /// <summary>Finds the asset the host registered with Engine.AddAsset under that path.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Engine.assets.TryGetValue(path, out Object asset) ? asset : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponentAttribute : Attribute
    {
        /// <summary>
        /// The type is ignored here; in Unity this attribute makes the engine add the required
        /// component alongside the class it marks.
        /// </summary>
        public RequireComponentAttribute(Type requiredComponent) { }
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The seconds are discarded in this stub; in Unity, yielding this from a coroutine
        /// suspends it for that much scaled time.
        /// </summary>
        public WaitForSeconds(float seconds) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// Loads at the end of the frame: every object not kept by DontDestroyOnLoad is destroyed, then
    /// sceneLoaded lets the host build the scene's objects. Build indexes follow the order scenes are
    /// first loaded.
    /// </summary>
    public static class SceneManager
    {
        static readonly List<string> buildOrder = new List<string>();
        static Scene active = new Scene { name = "", buildIndex = -1 };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = buildOrder[sceneBuildIndex];
        /// <summary>
        /// Queues the load just as LoadScene does and returns nothing, whereas Unity's
        /// LoadSceneAsync returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);

        internal static void Load()
        {
            string name = Engine.pendingScene;
            Engine.pendingScene = null;
            foreach (GameObject g in Engine.Live())
                if (g.transform.parent == null && !g.kept) Engine.DestroyNow(g);
            if (!buildOrder.Contains(name)) buildOrder.Add(name);
            active = new Scene { name = name, buildIndex = buildOrder.IndexOf(name) };
            Time.timeSinceLevelLoad = 0;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            buildOrder.Clear();
            active = new Scene { name = "", buildIndex = -1 };
            sceneLoaded = null;
        }
    }
}
