// Stand-in for Unity's player loop and scene loading, written from the calls in src/: not Unity's code.
// Engine is the part the host calls; SceneManager is the part src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop and the scenes: the host registers a builder per scene, loads one, then calls Frame once a frame
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;

        /// <summary>
        /// False once Application.Quit has been called
        /// </summary>
        public static bool Running { get; internal set; } = true;

        /// <summary>
        /// The loaded scene's name
        /// </summary>
        public static string Scene { get; private set; }

        /// <summary>
        /// Seconds of frames run, not scaled by Time.timeScale
        /// </summary>
        public static float Clock { get; private set; }

        public static void AddScene(string name, Action builder)
        {
            builders[name] = builder;
        }

        /// <summary>
        /// Destroys every object of the loaded scene, then builds the named one
        /// </summary>
        public static void Load(string name)
        {
            Running = true;
            pendingScene = null;
            foreach (GameObject o in Objects.ToList())
            {
                o.Destroy();
            }
            Scene = name;
            builders[name]();
        }

        internal static void LoadAtEndOfFrame(string name)
        {
            pendingScene = name;
        }

        /// <summary>
        /// Runs one frame of the given seconds: Start for components not started yet, then Update, for every component
        /// active in the hierarchy; then the scene asked for during the frame is loaded. Does nothing once quit
        /// </summary>
        public static void Frame(float seconds)
        {
            if (!Running)
            {
                return;
            }
            Clock += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            List<Component> live = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            foreach (Component c in live.Where(c => !c.started))
            {
                if (c && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            foreach (Component c in live)
            {
                if (c && c.started && c.gameObject.activeInHierarchy)
                {
                    Call(c, "Update");
                }
            }
            Input.EndFrame();
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        /// <summary>
        /// Calls the component's message method, if it has one; what it throws is logged and the loop goes on
        /// </summary>
        internal static void Call(Component c, string message)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(Component); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene at the end of the frame
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadAtEndOfFrame(sceneName);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Only makes the namespace that src/ names exist
    /// </summary>
    internal static class Namespace
    {
    }
}
