// Stand-in for the Unity engine (not the engine): the engine's own side, which the host program (the
// example) drives in place of the player loop, the scene files and the input devices.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal const float FrameStep = 1f / 60;

        // How to build each build index, since scene files are not written.
        public static readonly Dictionary<int, Action> SceneBuilders = new Dictionary<int, Action>();
        public static readonly List<int> LoadedScenes = new List<int>();

        // Input: axes stay held until set again; keys and mouse buttons down/up last one frame.
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> ButtonsDown = new HashSet<int>(), ButtonsUp = new HashSet<int>();
        public static Vector3 MousePosition;

        public static bool QuitAsked;
        public static Texture2D Cursor;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        static readonly List<Action> sceneQueue = new List<Action>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        // The scene that new objects belong to.
        internal static int scene;

        // One frame: Start once before a script's first Update (objects made during the frame start
        // on the next one), Update, then the deferred destroys and scene loads; true when a scene
        // was loaded or unloaded.
        public static bool Frame()
        {
            MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts)
                if (script.gameObject.activeInHierarchy && started.Add(script))
                    Call(script, "Start");
            foreach (MonoBehaviour script in scripts)
                if (script.gameObject.activeInHierarchy && started.Contains(script))
                    Call(script, "Update");
            KeysDown.Clear();
            ButtonsDown.Clear();
            ButtonsUp.Clear();
            foreach (GameObject obj in destroyQueue)
                Remove(obj);
            destroyQueue.Clear();
            Action[] sceneOps = sceneQueue.ToArray();
            sceneQueue.Clear();
            foreach (Action op in sceneOps)
                op();
            return sceneOps.Length > 0;
        }

        // Calls a script's method by name, public or private; an exception is written out and the
        // caller goes on, as the engine logs it.
        public static void Call(MonoBehaviour script, string method, object argument = null)
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{script.GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }

        // An event sent to the scripts of one object, the way SendMessage does.
        public static void Send(GameObject target, string method, object argument = null)
        {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToArray())
                Call(script, method, argument);
        }

        internal static void LoadScene(int index, bool additive) => sceneQueue.Add(() =>
        {
            int active = scene;
            if (!additive)
            {
                RemoveAll(o => true);
                LoadedScenes.Clear();
            }
            scene = index;
            LoadedScenes.Add(index);
            SceneBuilders[index]();
            if (additive)
                scene = active;
        });

        internal static void UnloadScene(int index) => sceneQueue.Add(() =>
        {
            RemoveAll(o => o.scene == index);
            LoadedScenes.Remove(index);
        });

        static void RemoveAll(Func<GameObject, bool> which)
        {
            foreach (GameObject obj in objects.Where(which).ToArray())
                if (!obj.destroyed)
                    Remove(obj);
        }

        // The object and its children leave their parent and the scene, and test false from then on.
        static void Remove(GameObject obj)
        {
            obj.transform.parent = null;
            Forget(obj.transform);
        }

        static void Forget(Transform t)
        {
            t.gameObject.destroyed = true;
            objects.Remove(t.gameObject);
            for (int i = 0; i < t.childCount; i++)
                Forget(t.GetChild(i));
        }
    }
}
