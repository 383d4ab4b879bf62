// Stand-in for Unity's player loop, scenes, time, input and application (UnityEngine,
// UnityEngine.SceneManagement): not Unity itself. EngineLoop is the stand-in's own API, not
// Unity's: it advances simulated time one frame at a time and builds scenes through builders that
// the host registers.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static string pendingScene;
        private static AsyncOperation pendingLoad;
        private static double fixedTime;
        internal static long frameCount;

        /// <summary>The length of one frame in simulated seconds.</summary>
        private const float FrameTime = 0.02f;

        public static bool QuitRequested { get; internal set; }

        /// <summary>Called with each exception a script throws; Unity logs it and goes on.</summary>
        public static Action<Exception> OnException = e => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

        public static void RegisterScene(string name, Action build)
        {
            sceneBuilders[name] = build;
        }

        /// <summary>The root objects of the active scene (not those kept by DontDestroyOnLoad).</summary>
        public static List<GameObject> SceneRoots()
        {
            return roots.FindAll(go => !go.keptOnLoad);
        }

        /// <summary>Every root: the active scene's, then those kept by DontDestroyOnLoad.</summary>
        public static List<GameObject> AllRoots()
        {
            List<GameObject> all = SceneRoots();
            all.AddRange(roots.FindAll(go => go.keptOnLoad));
            return all;
        }

        /// <summary>Builds the scene at once, as the first scene of a start.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in roots.ToArray())
            {
                if (!go.keptOnLoad)
                    Lifecycle.DestroyNow(go);
            }
            sceneBuilders[name]();
        }

        internal static AsyncOperation RequestLoad(string name)
        {
            pendingScene = name;
            pendingLoad = new AsyncOperation();
            return pendingLoad;
        }

        internal static void Report(Exception e)
        {
            OnException(e);
        }

        /// <summary>
        /// One frame: a pending scene load, Start for new scripts, fixed steps, Update, coroutines,
        /// then pending destroys.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Input.BeginFrame();
            Time.deltaTime = FrameTime;
            Time.timeAsDouble += FrameTime;
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation op = pendingLoad;
                pendingScene = null;
                LoadScene(name);
                op.isDone = true;
            }
            RunStarts();
            while (fixedTime + Time.fixedDeltaTime <= Time.timeAsDouble + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (Live(mb) && mb.started)
                        Lifecycle.Call(mb, "FixedUpdate");
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Live(mb) && mb.started)
                    Lifecycle.Call(mb, "Update");
            }
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.Ready)
                    c.Step();
            }
            routines.RemoveAll(c => c.done);
            foreach (Object obj in pendingDestroy.ToArray())
                Lifecycle.DestroyNow(obj);
            pendingDestroy.Clear();
            behaviours.RemoveAll(mb => mb.destroyed);
        }

        /// <summary>Runs frames until the given simulated seconds have passed or the program quits.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
                Frame();
        }

        private static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledCalled && mb.gameObject.activeInHierarchy;
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (!mb.started && Live(mb))
                    {
                        mb.started = true;
                        any = true;
                        Lifecycle.Call(mb, "Start");
                    }
                }
            }
        }

        /// <summary>One touch that the next frame sees.</summary>
        public static void QueueTouch(TouchPhase phase, Vector2 position)
        {
            Input.queuedTouches.Add(new Touch { phase = phase, position = position });
        }

        /// <summary>A key released in the next frame.</summary>
        public static void QueueKeyUp(KeyCode key)
        {
            Input.queuedKeysUp.Add(key);
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        internal static double timeAsDouble;
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get { return (float)timeAsDouble; } }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Holds what the last frame saw until the next frame begins.</summary>
    public static class Input
    {
        private static readonly List<Touch> touches = new List<Touch>();
        private static readonly List<KeyCode> keysUp = new List<KeyCode>();
        internal static readonly List<Touch> queuedTouches = new List<Touch>();
        internal static readonly List<KeyCode> queuedKeysUp = new List<KeyCode>();

        public static bool simulateMouseWithTouches { get; set; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        internal static void BeginFrame()
        {
            touches.Clear();
            touches.AddRange(queuedTouches);
            queuedTouches.Clear();
            keysUp.Clear();
            keysUp.AddRange(queuedKeysUp);
            queuedKeysUp.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Application
    {
        public static string identifier
        {
            get { return Environment.GetEnvironmentVariable("APP_IDENTIFIER") ?? "com.example.cricketchallenge"; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[app] open " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[app] quit");
            EngineLoop.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
        public static void LogWarning(object message) { Console.WriteLine("[log] " + message); }
        public static void LogError(object message) { Console.WriteLine("[log] " + message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The next frame destroys the scene's objects and builds the named scene.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return EngineLoop.RequestLoad(sceneName);
        }
    }
}
