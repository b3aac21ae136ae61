// Stand-in for the Unity engine (not Unity itself): the player loop, scenes and resources that
// Unity runs on its own. host/ registers the scenes, prefabs and art and drives the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly List<Button> clicks = new List<Button>();
        static List<MonoBehaviour> pendingAwake; // while a scene or prefab is built, Awake waits for all of it
        internal static string sceneToLoad;

        public static string SceneName { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;
        public static List<string> Played { get; } = new List<string>(); // "<source> plays <clip>", in order
        public static bool QuitRequested { get; internal set; }

        public static void AddScene(string name, Action build) => scenes[name] = build;
        public static void AddPrefab(string path, Action<GameObject> build) => resources[path] = new GameObject(path, build);

        public static void AddArt<T>(params string[] paths) where T : Object, new()
        {
            foreach (var path in paths) resources[path] = new T { name = path };
        }

        // A new start of the game: reads the saved settings and opens the first scene.
        public static void LoadFirstScene(string name)
        {
            PlayerPrefs.Reload();
            Played.Clear();
            keys.Clear();
            clicks.Clear();
            QuitRequested = false;
            Load(name);
        }

        public static void Click(Button button) => clicks.Add(button);
        public static void PressKey(KeyCode key) => keys.Add(key);

        public static void RunFrame()
        {
            RunStarts();
            foreach (var button in clicks.Where(b => b.enabled)) Catch(button.onClick.Invoke);
            clicks.Clear();
            Call("Update");
            keys.Clear();
            RunStarts(); // objects made during the frame are ready before it is shown
            LoadPendingScene();
        }

        public static void RunFixedStep()
        {
            RunStarts();
            Call("FixedUpdate");
            LoadPendingScene();
        }

        internal static void Awake(MonoBehaviour script)
        {
            if (pendingAwake != null) pendingAwake.Add(script);
            else Invoke(script, "Awake");
        }

        internal static void Build(Action build)
        {
            var outer = pendingAwake;
            var built = pendingAwake = new List<MonoBehaviour>();
            build();
            pendingAwake = outer;
            foreach (var script in built) Awake(script);
        }

        static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("no scene named " + name);
            sceneToLoad = null;
            objects.Clear();
            SceneName = name;
            Build(build);
        }

        static void LoadPendingScene()
        {
            if (sceneToLoad != null) Load(sceneToLoad);
        }

        static List<MonoBehaviour> Scripts() =>
            objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();

        static void RunStarts()
        {
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Invoke(script, "Start");
            }
        }

        static void Call(string method)
        {
            foreach (var script in Scripts().Where(s => s.started && objects.Contains(s.gameObject))) Invoke(script, method);
        }

        static void Invoke(MonoBehaviour script, string method)
        {
            var found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null) Catch(() => found.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        // Like Unity, an exception in a script is logged and the game goes on.
        static void Catch(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine(e); }
        }
    }
}
