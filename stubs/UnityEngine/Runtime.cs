// Stand-in for the Unity engine's player loop and services (UnityEngine, UnityEngine.SceneManagement):
// scenes, frames, input, screen, time, resources, language. Host is the stand-in's own: the calls
// that the host program makes where the engine would act by itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The stand-in's own calls for the host: scenes, frames, mouse and screen.</summary>
    public static class Host
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly Dictionary<string, MethodInfo> lifeCycle = new Dictionary<string, MethodInfo>();
        static bool building;
        static string pendingScene;
        static AsyncOperation pendingOperation;

        /// <summary>Host call: how many exceptions the scripts have thrown (each one is logged).</summary>
        public static int Exceptions { get; private set; }

        /// <summary>Host call: the name of the scene that runs.</summary>
        public static string CurrentScene { get; private set; }

        /// <summary>Host call: a builder that makes a scene's objects and sets their fields.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Host call: runs one frame with the given delta time.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (Component c in Live()) if (!c.started && c.awoken) { c.started = true; Call(c, "Start"); }
            foreach (Component c in Live()) if (c.started) Call(c, "Update");
            foreach (var co in coroutines.ToList())
            {
                if (co.Key.destroyed) coroutines.Remove(co);
                else if (co.Key.gameObject.activeInHierarchy && !Step(co.Value)) coroutines.Remove(co);
            }
            foreach (Component c in Live()) if (c.started) Call(c, "LateUpdate");
            Input.down = Input.up = false;
            foreach (Object o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
                pendingOperation.isDone = true;
            }
        }

        /// <summary>Host call: the mouse is pressed at a screen point (pixels from the bottom left).</summary>
        public static void PressMouse(Vector2 point)
        {
            Input.mousePosition = point;
            Input.down = Input.held = true;
        }

        /// <summary>Host call: the pressed mouse is held at a screen point.</summary>
        public static void HoldMouse(Vector2 point) => Input.mousePosition = point;

        /// <summary>Host call: the mouse is released at a screen point.</summary>
        public static void ReleaseMouse(Vector2 point)
        {
            Input.mousePosition = point;
            Input.held = false;
            Input.up = true;
        }

        /// <summary>Host call: the screen takes a new size; rects that hang on it change with it.</summary>
        public static void SetScreen(int width, int height)
        {
            if (Screen.width == width && Screen.height == height) return;
            Screen.width = width;
            Screen.height = height;
            foreach (Component c in Live()) if (c.awoken) Call(c, "OnRectTransformDimensionsChange");
        }

        internal static void Load(string name)
        {
            foreach (GameObject go in objects.ToList()) MarkDestroyed(go);
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            CurrentScene = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) Wake(go);
        }

        internal static void LoadAtEndOfFrame(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
        }

        /// <summary>Awake (the first time) and OnEnable of every active component under go.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Wake(c);
            foreach (Transform child in go.transform) Wake(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (building || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            Call(c, "OnEnable");
        }

        static IEnumerable<Component> Live()
        {
            foreach (GameObject go in objects.ToList())
                foreach (Component c in go.components.ToList())
                    if (!c.destroyed && !go.destroyed && go.activeInHierarchy)
                        yield return c;
        }

        static bool Step(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Exceptions++; Debug.Log(e); return false; }
        }

        // The most derived declaration of a life-cycle method, private ones of base classes included.
        static void Call(Component c, string method)
        {
            string key = c.GetType().FullName + "." + method;
            if (!lifeCycle.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                lifeCycle[key] = m;
            }
            if (m == null) return;
            // As in the engine, an exception is logged and the frame goes on.
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Exceptions++; Debug.Log(c.GetType().Name + "." + method + ": " + e.InnerException); }
        }

        static void Remove(Object o)
        {
            if (o is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (!ReferenceEquals(o, null)) o.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }
    }

    public static class Input
    {
        internal static bool down, held, up;

        /// <summary>In screen pixels from the bottom left.</summary>
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft, AutoRotation }

    public static class Screen
    {
        static ScreenOrientation _orientation = ScreenOrientation.AutoRotation;

        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 480;

        /// <summary>A portrait or landscape value turns the screen where it has the other shape.</summary>
        public static ScreenOrientation orientation
        {
            get => _orientation;
            set
            {
                _orientation = value;
                if ((value == ScreenOrientation.Portrait && width > height) || (value == ScreenOrientation.LandscapeLeft && height > width))
                    Host.SetScreen(height, width);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.* beside the program into a TextAsset; null if there is none.</summary>
        public static Object Load(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = Path.GetFileName(full), bytes = File.ReadAllBytes(file) };
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
        SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// <summary>The language of the machine's culture; Unknown where it has no such name.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                while (!c.IsNeutralCulture && !c.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
                return Enum.TryParse(c.EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }
    }

    /// <summary>The bridge to Java, which exists only on Android: here every class throws.</summary>
    public class AndroidJavaObject
    {
        public T Call<T>(string methodName, params object[] args) => throw new InvalidOperationException("no Java here");
        public T CallStatic<T>(string methodName, params object[] args) => throw new InvalidOperationException("no Java here");
        public T GetStatic<T>(string fieldName) => throw new InvalidOperationException("no Java here");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) => throw new InvalidOperationException("Java class " + className + " is only on Android");
    }

    public class Camera : Component
    {
        public static Camera main => Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        public float aspect => (float)Screen.width / Screen.height;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        /// <summary>The load happens all at once at the end of its frame.</summary>
        public float progress => isDone ? 1f : 0f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Replaces the current scene with a registered one at once.</summary>
        public static void LoadScene(string sceneName) => Host.Load(sceneName);

        /// <summary>Replaces the current scene at the end of the frame; isDone is false until then.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Host.LoadAtEndOfFrame(sceneName, operation);
            return operation;
        }
    }
}
