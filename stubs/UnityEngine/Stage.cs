// Stand-in for the Unity engine: the one stand-in-only class. The host and the tests use it to
// register scene builders, step frames, feed touches and button presses, and reset everything.
// It runs the lifecycle as Unity does: Awake and OnEnable on activation, Start before the first
// Update, FixedUpdate per 0.02 s of scaled time, coroutines and then animator clips after Update,
// destruction and scene loads at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Stage
    {
        public static Assembly Game { get; private set; }
        public static TextWriter Output = Console.Out;
        public static event Action<string> SceneLoaded;
        public static string SceneName { get; private set; } = "";
        public static bool Quitting { get; private set; }

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static string pendingScene;
        static Action pendingUse;
        static AsyncOperation pendingOp;
        static int batch;
        static bool loadingAsset;
        static float fixedTime;

        public static void Init(Assembly game)
        {
            Game = game;
            foreach (var t in game.GetTypes().Concat(typeof(Stage).Assembly.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t)))
                types[t.Name] = t;
        }

        public static System.Type FindType(string name) => types.TryGetValue(name, out var t) ? t : throw new InvalidDataException("unknown component " + name);
        public static void Register(string scene, Action build) => builders[scene] = build;
        public static void Print(string line) => Output.WriteLine(line);
        internal static string Where(Exception e) => string.Concat((e.StackTrace ?? "").Split('\n').Take(3).Select(l => "\n  " + l.Trim()));

        // Everything back to a fresh start, with the game's static references dropped as a domain
        // reload does.
        public static void Reset()
        {
            objects.Clear(); behaviours.Clear(); routines.Clear(); doomed.Clear(); builders.Clear();
            Object.ById.Clear(); Resources.Clear();
            Input.touches.Clear(); Input.down.Clear(); Input.up.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0; Time.timeScale = 1; fixedTime = 0;
            RenderSettings.skybox = null; SceneName = ""; pendingScene = null; pendingUse = null; pendingOp = null; Quitting = false; batch = 0;
            SceneLoaded = null;
            if (Game == null) return;
            // Only reference-typed statics that are neither const nor readonly are set to null,
            // and only on the game's own types and their in-game base classes. Value-type and
            // readonly statics keep their values, unlike a real domain reload, which runs every
            // static initializer again.
            var seen = new HashSet<Type>();
            foreach (var t in Game.GetTypes())
                for (var b = t; b != null && b.Assembly == Game && !b.ContainsGenericParameters; b = b.BaseType)
                    if (seen.Add(b))
                        foreach (var f in b.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsValueType) f.SetValue(null, null);
        }

        public static IEnumerable<GameObject> Roots => objects.Where(g => g.transform.parent is null).ToList();
        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy);

        // ---- frames ----
        public static void Run(float seconds) => Step((int)Math.Round(seconds * 60));

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !Quitting; i++)
            {
                Time.frameCount++;
                // Each frame is exactly 1/60 s of scaled time, so one second is 60 frames and 50
                // FixedUpdate steps, and timeScale 0 runs none. Unity's deltaTime follows real
                // elapsed time instead.
                float dt = Time.timeScale / 60f;
                Time.deltaTime = dt;
                Time.time += dt;
                RunStarts();
                fixedTime += dt;
                while (fixedTime >= 0.02f - 1e-6f)
                {
                    fixedTime -= 0.02f;
                    Time.deltaTime = 0.02f;
                    foreach (var mb in behaviours.ToList()) if (mb.on && mb.started) Call(mb, "FixedUpdate");
                    Time.deltaTime = dt;
                }
                // A UI event comes in the frame's Update, as the event system's, after the Starts.
                if (pendingUse != null) { var use = pendingUse; pendingUse = null; use(); }
                foreach (var mb in behaviours.ToList()) if (mb.on && mb.started) Call(mb, "Update");
                RunRoutines();
                foreach (var a in Object.FindObjectsOfType<Animator>()) a.Tick();
                EndFrame();
                // Touches last only for the frame they were fed in, so a finger held between Began
                // and Ended is not reported at all; Unity keeps reporting it as Stationary.
                Input.touches.Clear(); Input.down.Clear(); Input.up.Clear();
            }
        }

        static void RunStarts()
        {
            for (List<MonoBehaviour> todo; (todo = behaviours.Where(m => m.on && !m.started).ToList()).Count > 0;)
                foreach (var mb in todo)
                    if (mb.on && !mb.started) { mb.started = true; if (Call(mb, "Start") is IEnumerator e) StartRoutine(mb, e); }
        }

        static void EndFrame()
        {
            while (doomed.Count > 0)
            {
                var o = doomed[0]; doomed.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingScene != null) Load(pendingScene);
        }

        // ---- input ----
        static void Frame(params Touch[] t) { Input.touches.AddRange(t); Step(); }

        public static void Swipe(float dx, float dy)
        {
            var start = new Vector2(540, 960); var end = start + new Vector2(dx, dy);
            Frame(new Touch { position = start, phase = TouchPhase.Began });
            Frame(new Touch { position = end, phase = TouchPhase.Moved });
            Frame(new Touch { position = end, phase = TouchPhase.Ended });
        }

        public static void Tap()
        {
            var p = new Vector2(540, 960);
            Frame(new Touch { position = p, phase = TouchPhase.Began });
            Frame(new Touch { position = p, phase = TouchPhase.Ended });
        }

        static T Widget<T>(string name) where T : Behaviour => Live().Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null && c.isActiveAndEnabled);

        // Uses the active widget on the object named 'name' in a frame; false when there is none.
        static bool Use<T>(string name, Action<T> use) where T : Behaviour
        {
            var w = Widget<T>(name);
            if (w == null || w is Button b && !b.interactable) return false;
            pendingUse = () => use(w);
            Step();
            return true;
        }

        // Presses and releases a button.
        public static bool Press(string name) => Use<Button>(name, b => { Dispatch(b.onDown.Invoke); Dispatch(b.onUp.Invoke); Dispatch(b.onClick.Invoke); });
        public static bool Write(string name, string text) => Use<TMP_InputField>(name, f => Dispatch(() => f.Type(text)));
        public static bool Slide(string name, float value) => Use<Slider>(name, s => Dispatch(() => s.value = value));

        // An exception in a UI event is logged, as Unity's event system does.
        static void Dispatch(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        internal static void Quit()
        {
            if (Quitting) return;
            foreach (var mb in behaviours.ToList()) if (mb.awoken && mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationQuit");
            Quitting = true;
        }

        // ---- scenes ----
        internal static AsyncOperation QueueScene(string name)
        {
            pendingScene = name;
            return pendingOp = new AsyncOperation();
        }

        // Destroys every root not kept by DontDestroyOnLoad, builds the named scene, then wakes it.
        public static void Load(string scene)
        {
            var op = pendingOp;
            pendingScene = null; pendingOp = null;
            foreach (var root in Roots) if (!root.keep) DestroyNow(root);
            // An unknown scene name throws out of Step here, after the previous scene's roots have
            // already been destroyed; Unity only logs an error for it.
            if (!builders.TryGetValue(scene, out var build)) throw new ArgumentException("no scene " + scene);
            SceneName = scene;
            int first = objects.Count;
            batch++;
            try { build(); }
            finally { batch--; }
            foreach (var go in objects.Skip(first).Where(g => g.transform.parent is null).ToList()) Activate(go);
            if (op != null) op.isDone = true;
            SceneLoaded?.Invoke(scene);
        }

        // ---- objects ----
        internal static void Created(GameObject go)
        {
            if (loadingAsset) go.asset = true;
            else objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.asset) return;
            if (c is MonoBehaviour mb) { behaviours.Add(mb); Activate(c.gameObject, mb); }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!was && go.activeInHierarchy) Activate(go);
            else if (was && !go.activeInHierarchy) Deactivate(go);
        }

        internal static void Reparented(Transform t, bool was) => ActiveChanged(t.gameObject, was);

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || mb.destroyed) return;
            if (b.enabled && b.gameObject.activeInHierarchy && !mb.on) { mb.on = true; Call(mb, "OnEnable"); }
            else if (!b.enabled && mb.on) { mb.on = false; Call(mb, "OnDisable"); }
        }

        static void Activate(GameObject go, MonoBehaviour only = null)
        {
            if (batch > 0 || !go.activeInHierarchy) return;
            foreach (var c in go.comps.ToList())
            {
                if (c is Animator an && only == null) an.Rebind();
                if (!(c is MonoBehaviour mb) || mb.destroyed || (only != null && mb != only)) continue;
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); if (!go.activeInHierarchy) return; }
                if (mb.enabled && !mb.on && !mb.destroyed) { mb.on = true; Call(mb, "OnEnable"); if (!go.activeInHierarchy) return; }
            }
            if (only == null) foreach (var ch in go.transform.children.ToList()) Activate(ch.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.comps.ToList()) if (c is MonoBehaviour mb) Disable(mb);
            foreach (var ch in go.transform.children.ToList()) Deactivate(ch.gameObject);
        }

        // Its coroutines stop and, if it was on, OnDisable.
        static void Disable(MonoBehaviour mb)
        {
            foreach (var r in mb.routines) r.done = true;
            if (mb.on) { mb.on = false; Call(mb, "OnDisable"); }
        }

        static void Forget(Component c)
        {
            if (c is MonoBehaviour mb) { if (mb.awoken) Call(mb, "OnDestroy"); behaviours.Remove(mb); }
            c.destroyed = true;
        }

        internal static void QueueDestroy(Object o) { if (!doomed.Contains(o)) doomed.Add(o); }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                Deactivate(go);
                Drop(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) Disable(mb);
                Forget(c);
                c.gameObject.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Drop(GameObject go)
        {
            foreach (var c in go.comps.ToList()) Forget(c);
            go.destroyed = true;
            objects.Remove(go);
            foreach (var ch in go.transform.children.ToList()) Drop(ch.gameObject);
        }

        // Instantiate: the whole hierarchy with each component's serialized fields; references into
        // the copied hierarchy point at the copies.
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            batch++;
            GameObject root;
            try
            {
                root = Clone(original, map, pairs);
                foreach (var (from, to) in pairs) Serial.CopyFields(from, to, map);
                root.name = original.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
            }
            finally { batch--; }
            foreach (var (from, to) in pairs) if (to is MonoBehaviour) behaviours.Add((MonoBehaviour)to);
            Activate(root);
            return root;
        }

        static GameObject Clone(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { layer = src.layer };
            go.activeSelf_ = src.activeSelf_;
            if (src.transform is RectTransform r) ((RectTransform)go.AddComponent(typeof(RectTransform))).sizeDelta = r.sizeDelta;
            go.transform.localPosition = src.transform.localPosition; go.transform.localRotation = src.transform.localRotation; go.transform.localScale = src.transform.localScale;
            map[src] = go; map[src.transform] = go.transform;
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                if (c is Collider k) ((Collider)copy).enabled = k.enabled;
                go.comps.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var ch in src.transform.children) Clone(ch.gameObject, map, pairs).transform.SetParent(go.transform, false);
            return go;
        }

        // A prefab file: {"name", "layer", "active", "pos", "rot", "scale", "size", "components": {Type: {field: value}}, "children": [...]}.
        // References inside the prefab are paths from its root ("" is the root itself).
        internal static GameObject LoadPrefab(string file)
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            var pending = new List<(Component, JsonElement)>();
            GameObject root;
            loadingAsset = true;
            try { root = Build(doc.RootElement, pending); }
            finally { loadingAsset = false; }
            foreach (var (c, j) in pending)
                Serial.Apply(j, c, (path, t) =>
                {
                    if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return Resources.Load(path, t);
                    Transform found = path == "." ? root.transform : root.transform.Find(path) ?? throw new InvalidDataException(file + ": no object " + path);
                    return t == typeof(GameObject) ? found.gameObject : found.gameObject.GetComponent(t);
                });
            return root;
        }

        static GameObject Build(JsonElement j, List<(Component, JsonElement)> pending)
        {
            var go = new GameObject(j.TryGetProperty("name", out var n) ? n.GetString() : "GameObject");
            if (j.TryGetProperty("layer", out var l)) go.layer = LayerMask.NameToLayer(l.GetString());
            if (j.TryGetProperty("active", out var a)) go.activeSelf_ = a.GetBoolean();
            if (j.TryGetProperty("size", out var s)) ((RectTransform)go.AddComponent(typeof(RectTransform))).sizeDelta = (Vector2)Serial.Read(s, typeof(Vector2), null, null);
            if (j.TryGetProperty("pos", out var p)) go.transform.localPosition = (Vector3)Serial.Read(p, typeof(Vector3), null, null);
            if (j.TryGetProperty("rot", out var r)) go.transform.localRotation = (Quaternion)Serial.Read(r, typeof(Quaternion), null, null);
            if (j.TryGetProperty("scale", out var sc)) go.transform.localScale = (Vector3)Serial.Read(sc, typeof(Vector3), null, null);
            if (j.TryGetProperty("components", out var cs))
                foreach (var c in cs.EnumerateObject())
                {
                    pending.Add((go.AddComponent(FindType(c.Name)), c.Value));
                }
            if (j.TryGetProperty("children", out var ch))
                foreach (var c in ch.EnumerateArray()) Build(c, pending).transform.SetParent(go.transform, false);
            return go;
        }

        // ---- callbacks ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Lifecycle methods are found by name on the most derived class, private or not.
        static MethodInfo Method(System.Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        // An exception in one callback is logged and the frame goes on.
        internal static object Call(MonoBehaviour mb, string name)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e)
        {
            var r = new Coroutine { owner = mb };
            // On an inactive object this returns a finished coroutine without any message, where
            // Unity logs an error.
            if (e == null || !mb.gameObject.activeInHierarchy) { r.done = true; return r; }
            r.stack.Push(e);
            routines.Add(r);
            mb.routines.Add(r);
            Advance(r);
            return r;
        }

        static void RunRoutines()
        {
            foreach (var r in routines.ToList())
            {
                if (!r.done && r.frame != Time.frameCount)
                {
                    // Any other yield value, such as null, WaitForEndOfFrame or
                    // WaitForFixedUpdate, resumes on the next frame after Update. Unity resumes
                    // the last two at the end of the frame and after FixedUpdate.
                    bool ready = r.waitFor switch
                    {
                        WaitForSeconds _ => Time.time >= r.until - 1e-6f,
                        Coroutine c => c.done,
                        AsyncOperation op => op.isDone,
                        _ => true,
                    };
                    if (ready) Advance(r);
                }
                if (r.done) { routines.Remove(r); r.owner.routines.Remove(r); }
            }
        }

        static void Advance(Coroutine r)
        {
            r.frame = Time.frameCount;
            while (!r.done)
            {
                var top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); r.done = true; return; }
                if (!more) { r.stack.Pop(); if (r.stack.Count == 0) r.done = true; continue; }
                if (top.Current is IEnumerator sub) { r.stack.Push(sub); continue; }
                r.waitFor = top.Current;
                if (top.Current is WaitForSeconds w) r.until = Time.time + w.seconds;
                return;
            }
        }
    }
}
