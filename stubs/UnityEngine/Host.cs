// Stand-in for the Unity engine (not available here): the player's own part, which Unity keeps to itself.
// It registers scene builders, loads scenes, runs frames, and ends everything so that a test starts from nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CI.QuickSave;
using UnityEngine.Purchasing;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static AsyncOperation loading;
        static string sceneToLoad;
        static bool building;
        static int invokeCount;
        internal static double time;
        internal static int frameCount;

        public static string SceneName { get; private set; }

        // The loaded objects, in creation order.
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // A scene builder's object that is a prefab: in no scene, it never wakes and nothing finds it.
        public static void MakePrefab(GameObject prefab)
        {
            prefab.inScene = false;
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                MakePrefab(child.gameObject);
            }
        }

        // Destroys what DontDestroyOnLoad did not keep, builds the scene and wakes it.
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToList())
            {
                if (!go.transform.root.gameObject.kept)
                {
                    DestroyNow(go);
                }
            }
            int first = objects.Count;
            building = true;
            scenes[name]();
            building = false;
            SceneName = name;
            foreach (GameObject go in objects.Skip(first).ToList())
            {
                Wake(go, false);
            }
        }

        public static void Run(float seconds)
        {
            for (double end = time + seconds - 1e-6; time < end;)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frameCount++;
            // The step is a fixed 0.02 s scaled by timeScale, unlike Unity, where deltaTime
            // follows the real length of each frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            // A scene load asked for in the last frame happens now.
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
            List<MonoBehaviour> behaviours = objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            // Start runs before a component's first Update.
            foreach (MonoBehaviour b in behaviours.Where(b => b.awake && !b.started && Live(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && Live(b)))
            {
                Call(b, "Update");
            }
            // Coroutines run on even while their object is inactive, unlike Unity, which stops a
            // MonoBehaviour's coroutines when its object is deactivated.
            foreach (Routine r in routines.ToList().Where(r => !r.stopped && r.Ready()))
            {
                r.Step();
            }
            // Invokes due together run in the order they were made.
            foreach (Invocation i in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ThenBy(i => i.order).ToList())
            {
                if (invokes.Remove(i))
                {
                    Call(i.owner, i.method);
                }
            }
            foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (loading != null)
            {
                if (loading.progress < 0.9f)
                {
                    // Progress rises by a fixed 0.3 a frame, unlike Unity, where it follows the
                    // real load; isDone is set here, and the scene itself loads at the start of
                    // the next frame.
                    loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
                }
                else
                {
                    sceneToLoad = loading.scene;
                    loading.isDone = true;
                    loading = null;
                }
            }
        }

        // Ends everything; the next case starts from nothing, with its saves in dataPath.
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in objects.ToList())
            {
                DestroyNow(go);
            }
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            loading = null;
            sceneToLoad = null;
            SceneName = null;
            time = 0;
            frameCount = 0;
            Time.timeScale = 1f;
            Application.persistentDataPath = dataPath;
            QuickSaveGlobalSettings.StorageLocation = dataPath;
            PlayerPrefs.Reload();
            IAPButton.storePays = false;
        }

        static bool Live(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static void Wake(GameObject go, bool children)
        {
            if (building || !go.inScene || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awake).ToList())
            {
                b.awake = true;
                Call(b, "Awake");
            }
            if (children)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    Wake(child.gameObject, true);
                }
            }
        }

        // Calls a method by name; an exception is logged and the frame goes on, as in Unity.
        internal static object Call(MonoBehaviour b, string method)
        {
            // A method that does not exist is skipped without a message, unlike Unity, where
            // Invoke or StartCoroutine by name logs an error for it.
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                return m?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }

        internal static GameObject Clone(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)original.Copy();
            copies[original] = copy;
            copy.kept = false;
            copy.components = new List<Component>();
            foreach (Component c in original.components)
            {
                var cc = (Component)c.Copy();
                cc.gameObject = copy;
                if (cc is MonoBehaviour b)
                {
                    b.awake = b.started = false;
                }
                copies[c] = cc;
                copy.components.Add(cc);
            }
            copy.transform = (Transform)copies[original.transform];
            copy.transform.parent = null;
            copy.transform.children = new List<Transform>();
            foreach (Transform child in original.transform.children)
            {
                Transform t = Clone(child.gameObject, copies).transform;
                t.parent = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }

        // Instantiate's copy joins the scene and wakes at once; it starts on the next frame.
        internal static void AddToScene(GameObject go)
        {
            Register(go);
            foreach (Transform child in go.transform.children)
            {
                AddToScene(child.gameObject);
            }
            Wake(go, false);
        }

        internal static void Destroy(Object obj, float delay) => destroys.Add((obj, time + delay));

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                foreach (Transform child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToList())
                {
                    DestroyNow(c);
                }
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                // No OnDestroy or OnDisable is sent to a destroyed script, unlike Unity, which
                // calls OnDestroy on one that has woken.
                if (c is MonoBehaviour b)
                {
                    StopCoroutines(b);
                    invokes.RemoveAll(i => i.owner == b);
                }
            }
            obj.destroyed = true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            r.Step();
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner))
            {
                r.stopped = true;
            }
            routines.RemoveAll(r => r.owner == owner);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, order = invokeCount++ });
        }

        internal static AsyncOperation LoadSceneAsync(string name) => loading = new AsyncOperation { scene = name };

        // LoadScene switches in the next frame.
        internal static void LoadSceneAtEndOfFrame(string name) => sceneToLoad = name;

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public int order;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public bool stopped;
            object wait;
            int frame;
            double until;

            // Each wait lasts at least until the next frame.
            public bool Ready()
            {
                if (frameCount <= frame)
                {
                    return false;
                }
                switch (wait)
                {
                    case WaitForSeconds _:
                        return time + 1e-6 >= until;
                    case AsyncOperation op:
                        return op.isDone;
                    case CustomYieldInstruction y:
                        return !y.keepWaiting;
                    // Any other yield, a nested IEnumerator included, resumes on the next frame,
                    // whereas Unity runs a yielded IEnumerator as a nested coroutine and waits for
                    // it to finish.
                    default:
                        return true;
                }
            }

            public void Step()
            {
                bool more;
                try
                {
                    more = body.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                    more = false;
                }
                if (stopped)
                {
                    return;
                }
                if (!more)
                {
                    routines.Remove(this);
                    return;
                }
                wait = body.Current;
                frame = frameCount;
                until = time + (wait is WaitForSeconds w ? w.seconds : 0);
            }
        }
    }
}
