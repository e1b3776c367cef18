// Stand-in for the game engine's player loop, messages, scene loading and time (UnityEngine, UnityEngine.SceneManagement): written from the engine rules the game's scripts lean on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's side of the engine.
    public static class EngineHost
    {
        public static void Reset() => Engine.Reset();
        public static void RunFrame() => Engine.RunFrame();
        public static GameObject NewPrefab(string name) => new GameObject(name) { asset = true };
    }

    public static class Time
    {
        internal static float frameDelta;
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime => 0.02f;
        // The host runs each frame as 1/50 of a real second, whatever the time scale
        public static float unscaledDeltaTime => 0.02f;
        public static float deltaTime => Engine.inFixed ? fixedDeltaTime : Engine.inFrame ? frameDelta : 0.02f * timeScale;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    internal interface IStep { void Step(float dt); }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static bool building, inFrame, inFixed;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static void Attach(GameObject g, Component c)
        {
            c.go = g;
            g.components.Add(c);
            components.Add(c);
        }

        // AddComponent<RectTransform>: the object's Transform is replaced, same parent, children and pose.
        internal static RectTransform MakeRect(GameObject g)
        {
            Transform old = g.tr;
            var r = new RectTransform { lp = old.lp, lr = old.lr, ls = old.ls, par = old.par, children = old.children, go = g };
            if (old.par != null) old.par.children[old.par.children.IndexOf(old)] = r;
            foreach (Transform k in r.children) k.par = r;
            g.components[g.components.IndexOf(old)] = r;
            components.Add(r);
            old.destroyed = true;
            g.tr = r;
            return r;
        }

        // Messages: found by reflection at any access level in the class or its bases.
        static MethodInfo Message(Type type, string name)
        {
            if (!messages.TryGetValue(type, out var byName)) messages[type] = byName = new Dictionary<string, MethodInfo>();
            if (byName.TryGetValue(name, out MethodInfo found)) return found;
            int args = name == "OnTriggerEnter" ? 1 : 0;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
            return byName[name] = found;
        }

        internal static void Send(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo m = Message(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogError(name + " of " + c + ": " + e.InnerException); }
        }

        // Brings Awake / OnEnable / OnDisable in line with the component's state.
        internal static void SyncComp(Component c)
        {
            if (building || c.destroyed || c.dying || c.go == null) return;
            if (!c.go.Live)
            {
                if (c.onEnabled) { c.onEnabled = false; Send(c, "OnDisable"); }
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c.destroyed || !c.go.Live) return;
            }
            bool want = c.WantsEnabled;
            if (want && !c.onEnabled) { c.onEnabled = true; Send(c, "OnEnable"); }
            else if (!want && c.onEnabled) { c.onEnabled = false; Send(c, "OnDisable"); }
        }

        internal static void SyncTree(GameObject g)
        {
            if (building || g == null) return;
            foreach (Component c in g.components.ToArray()) SyncComp(c);
            foreach (Transform t in g.tr.children.ToArray()) SyncTree(t.gameObject);
        }

        internal static Object Instantiate(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject src = original as GameObject ?? ((Component)original).go;
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(src, null, map, pairs);
            // The clone gets only public, writable fields that are not marked NonSerialized, so
            // its private fields keep what its constructor set. Unity also copies private fields
            // marked SerializeField. A public field of a type Unity cannot serialize, such as a
            // Dictionary, is copied here by reference, where Unity leaves the clone's own value.
            foreach (var (s, d) in pairs)
                foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(d, Remap(f.GetValue(s), map));
            root.tr.lp = src.tr.position;
            root.tr.lr = src.tr.rotation;
            SyncTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            // Each clone keeps the original's name. Unity appends "(Clone)" to the name of the
            // cloned root, so looking a clone up by that name behaves differently here.
            var g = new GameObject(src.name) { self = src.self };
            if (src.tr is RectTransform) MakeRect(g);
            map[src] = g; map[src.tr] = g.tr; pairs.Add((src.tr, g.tr));
            g.tr.lp = src.tr.lp; g.tr.lr = src.tr.lr; g.tr.ls = src.tr.ls;
            if (parent != null) { g.tr.par = parent; parent.children.Add(g.tr); }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(g, d);
                if (c is Behaviour b) ((Behaviour)d).en = b.en;
                map[c] = d; pairs.Add((c, d));
            }
            foreach (Transform t in src.tr.children) CloneTree(t.gameObject, g.tr, map, pairs);
            return g;
        }

        // References into the cloned hierarchy point to the clones; lists and arrays are new ones.
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain serializable class, ends up
            // shared by original and clone. Unity gives the clone its own copy of such a value.
            return v;
        }

        // Destroyed at once: OnDisable and OnDestroy run first.
        internal static void Destroy(Object obj, bool messages)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                if (messages) Farewell(g);
                if (g.destroyed) return;
                Kill(g);
                g.tr.par?.children.Remove(g.tr);
            }
            else if (obj is Transform) Debug.LogError("Destroying Transform component is not allowed.");
            else if (obj is Component c)
            {
                if (messages) Bye(c);
                c.destroyed = true;
                c.go?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Farewell(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) Bye(c);
            foreach (Transform t in g.tr.children.ToArray()) Farewell(t.gameObject);
        }

        static void Bye(Component c)
        {
            if (c.destroyed || c.dying) return;
            c.dying = true;
            if (c.onEnabled) { c.onEnabled = false; Send(c, "OnDisable"); }
            if (c.awoken) Send(c, "OnDestroy");
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.tr.children) Kill(t.gameObject);
        }

        internal static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.tr.par == null) Destroy(g, true);
            objects.Clear(); components.Clear();
            building = inFrame = inFixed = false;
            Time.timeScale = 1; Time.time = 0; Time.frameCount = 0; Time.frameDelta = 0;
            SceneManager.pending = -1; SceneManager.active = 0;
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Clear();
            Input.gyro = new Gyroscope();
            RenderSettings.Clear();
            Screen.width = 1024; Screen.height = 576;
            Advertisement.Clear();
            Physics.Clear();
        }

        internal static void LoadNow(int index)
        {
            if (!SceneManager.builders.TryGetValue(index, out Action build))
                throw new ArgumentException("Scene with build index " + index + " is not registered.");
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.tr.par == null && !g.keep) Destroy(g, true);
            SceneManager.active = index;
            building = true;
            try { build(); }
            finally { building = false; }
            // The scene's objects wake once the whole scene is built, as from a scene file.
            foreach (Component c in components.ToArray()) SyncComp(c);
        }

        static bool Runs(Behaviour b) => !b.destroyed && b.en && b.awoken && b.go.Live;

        static void Starts()
        {
            for (int round = 0; round < 100; round++)
            {
                bool any = false;
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour b && !b.started && Runs(b)) { b.started = true; any = true; Send(b, "Start"); }
                if (!any) return;
            }
        }

        static void Phase(string name)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour b) || Message(b.GetType(), name) == null || !Runs(b)) continue;
                if (!b.started)
                {
                    // Added after this frame's Updates: it starts next frame.
                    if (name == "LateUpdate") continue;
                    b.started = true; Send(b, "Start");
                    if (!Runs(b)) continue;
                }
                Send(b, name);
            }
        }

        static void Advance<T>(float dt) where T : Component
        {
            foreach (Component c in components.ToArray()) if (c is T && !c.destroyed) ((IStep)c).Step(dt);
        }

        internal static void RunFrame()
        {
            Time.frameCount++;
            Time.frameDelta = 0.02f * Time.timeScale;
            Time.time += Time.frameDelta;
            inFrame = true;
            try
            {
                Starts();
                if (Time.frameDelta > 0)
                {
                    // FixedUpdate runs exactly once per frame whenever time moves, while deltaTime
                    // inside it reads 0.02 even though the frame covers 0.02 times timeScale.
                    // Unity instead runs it as many times as whole fixed steps fit in the scaled
                    // time. At timeScale 0.5 Unity runs it every other frame, and at 2 twice per
                    // frame; this stub runs it once in both cases.
                    inFixed = true;
                    try { Phase("FixedUpdate"); } finally { inFixed = false; }
                    Physics.Step(Time.frameDelta);
                }
                Phase("Update");
                Advance<NavMeshAgent>(Time.frameDelta);
                Advance<Animator>(Time.frameDelta);
                Advance<AudioSource>(0.02f);
                Advertisement.Step();
                Phase("LateUpdate");
            }
            finally { inFrame = false; }
            if (SceneManager.pending >= 0)
            {
                int index = SceneManager.pending;
                SceneManager.pending = -1;
                LoadNow(index);
            }
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static int active, pending = -1;

        public static void RegisterScene(int buildIndex, Action build) => builders[buildIndex] = build;
        // Inside a frame it takes effect at the frame's end; outside one, at once.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Engine.inFrame) pending = sceneBuildIndex;
            else Engine.LoadNow(sceneBuildIndex);
        }
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}
