// NOT Unity API: the host side of the engine stand-in. It plays the Unity player's part (scenes, prefabs, frames, input, trigger reports, reset) and holds the runtime loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        const double Eps = 1e-6;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        static readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();
        static readonly List<GameObject> all = new List<GameObject>(), held = new List<GameObject>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly List<(string name, bool additive, AsyncOperation op)> loads = new List<(string, bool, AsyncOperation)>();
        static readonly List<(MonoBehaviour owner, MethodInfo method, double due)> invokes = new List<(MonoBehaviour, MethodInfo, double)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int holdDepth;
        static bool assetMode;
        static double fixedAccumulator;
        static string prefsFile;

        public static string ResourcesFolder;
        public static string PlayerPrefsFile { get => prefsFile; set { prefsFile = value; PlayerPrefs.Load(value); } }
        public static event Action<float, float> TweenStep;
        public static event Action WorldReset;

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;
        public static void RegisterPrefab(string path, Func<GameObject> builder) { prefabs[path] = builder; templates.Remove(path); }

        public static void Step(float seconds)
        {
            int n = Math.Max(1, (int)Math.Ceiling(D(seconds) / D(Time.fixedDeltaTime) - 1e-4));
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            try
            {
                DoLoads();
                // Each frame lasts exactly fixedDeltaTime of unscaled time, so at timeScale 1
                // FixedUpdate runs once per frame; in Unity a frame lasts as long as real time
                // takes, and the number of FixedUpdate calls per frame varies.
                double dt = D(Time.fixedDeltaTime), scaled = dt * Time.timeScale;
                Time.unscaledDeltaTime = (float)dt; Time.deltaTime = (float)scaled;
                Time.now += scaled; Time.unscaledNow += dt; Time.frameCount++;
                Input.BeginFrame();
                ForEachBehaviour(null);
                fixedAccumulator += scaled;
                while (scaled > 0 && fixedAccumulator + Eps >= dt)
                {
                    fixedAccumulator -= dt;
                    Time.deltaTime = (float)dt;
                    ForEachBehaviour("FixedUpdate");
                    Time.deltaTime = (float)scaled;
                }
                ForEachBehaviour("Update");
                RunCoroutines();
                foreach (var inv in invokes.ToArray())
                {
                    if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                    if (Time.now + Eps >= inv.due && invokes.Remove(inv)) Call(inv.owner, inv.method);
                }
                try { TweenStep?.Invoke(Time.deltaTime, Time.unscaledDeltaTime); }
                catch (Exception e) { Debug.Exception(e); }
                ForEachBehaviour("LateUpdate");
                for (int guard = 0; guard < 100; guard++)
                {
                    var due = destroys.Where(d => d.due <= Time.now + Eps).ToList();
                    if (due.Count == 0) break;
                    destroys.RemoveAll(due.Contains);
                    foreach (var d in due) DestroyNow(d.obj, false);
                }
                DoLoads();
            }
            finally { Input.EndFrame(); }
        }

        public static void PressKey(KeyCode key) => Input.nextKeys.Add(key);
        public static void PressMouseButton(int button) => Input.nextMouse.Add(button);
        public static void PressButton(string name) => Input.nextButtons.Add(name);
        public static void SetAxis(string name, float value) => Input.nextAxes[name] = value;

        public static void TriggerEnter(GameObject trigger, GameObject other) => Trigger(trigger, other, "OnTriggerEnter");
        public static void TriggerExit(GameObject trigger, GameObject other) => Trigger(trigger, other, "OnTriggerExit");
        static void Trigger(GameObject a, GameObject b, string message)
        {
            var ca = a.GetComponent<Collider>();
            var cb = b.GetComponent<Collider>();
            // Here a trigger message needs only a Collider on each of the two objects, while Unity
            // also requires a Rigidbody on at least one of them.
            if (cb != null && a.Live) a.SendMessage(message, cb, SendMessageOptions.DontRequireReceiver);
            if (ca != null && b.Live) b.SendMessage(message, ca, SendMessageOptions.DontRequireReceiver);
        }

        public static void Reset()
        {
            foreach (var g in all.ToArray()) if (!g.destroyed && g.transform.m_parent is null) DestroyNow(g, true);
            all.Clear(); held.Clear(); holdDepth = 0; assetMode = false;
            scenes.Clear(); prefabs.Clear(); templates.Clear(); assets.Clear();
            destroys.Clear(); loads.Clear(); invokes.Clear(); coroutines.Clear();
            Time.now = Time.unscaledNow = 0; Time.deltaTime = Time.unscaledDeltaTime = 0; Time.frameCount = 0;
            Time.timeScale = 1; Time.fixedDeltaTime = 0.02f; fixedAccumulator = 0;
            Input.Clear();
            Application.loadedLevelName = "";
            WorldReset?.Invoke();
        }

        // ---- runtime internals ----
        static double D(float f) => float.IsFinite(f) && Math.Abs(f) < 1e20f ? (double)(decimal)f : f;

        internal static void Register(GameObject g)
        {
            all.Add(g);
            if (assetMode) g.asset = true;
            else if (holdDepth > 0) { g.hidden = true; held.Add(g); }
        }
        internal static void Hold() => holdDepth++;
        internal static void Release()
        {
            if (--holdDepth > 0) return;
            var list = held.ToArray();
            held.Clear();
            foreach (var g in list) g.hidden = false;
            foreach (var g in list) if (!g.destroyed) Refresh(g);
        }

        internal static IEnumerable<GameObject> LiveObjects() => all.Where(g => g.Live);
        internal static IEnumerable<Object> LiveOfType(Type type)
        {
            foreach (var g in all.ToArray())
            {
                if (!g.Live) continue;
                foreach (var c in g.components) if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject Template(string path)
        {
            if (templates.TryGetValue(path, out var t)) return t;
            if (!prefabs.TryGetValue(path, out var builder)) return null;
            bool was = assetMode;
            assetMode = true;
            try { return templates[path] = builder(); }
            finally { assetMode = was; }
        }
        internal static Object Asset(string path, Type type, Func<Object> make)
        {
            if (!assets.TryGetValue((path, type), out var o)) { o = assets[(path, type)] = make(); o.name = Path.GetFileName(path); }
            return o;
        }

        internal static AsyncOperation RequestLoad(string name, bool additive)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var op = new AsyncOperation();
            loads.Add((name, additive, op));
            return op;
        }
        static void DoLoads()
        {
            var now = loads.ToArray();
            loads.Clear();
            foreach (var (name, additive, op) in now)
            {
                if (!additive)
                {
                    foreach (var g in all.ToArray())
                        if (!g.destroyed && !g.keep && !g.asset && g.transform.m_parent is null) DestroyNow(g, false);
                    Application.loadedLevelName = name;
                }
                Hold();
                try { scenes[name](); }
                finally { Release(); }
                op.isDone = true;
            }
        }

        internal static void QueueDestroy(Object obj, float delay) => destroys.Add((obj, Time.now + D(delay)));
        internal static void DestroyNow(Object obj, bool force)
        {
            if (obj == null) return;
            // The game only destroys GameObjects.
            if (obj is not GameObject g) { obj.destroyed = true; return; }
            if (g.asset && !force) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            var tree = g.Tree(true).ToList();
            foreach (var c in tree.SelectMany(x => x.components).ToList())
                if (c.onEnabled) { c.onEnabled = false; Send0(c, "OnDisable"); }
            foreach (var c in tree.SelectMany(x => x.components).ToList())
            {
                if (c.awoken) Send0(c, "OnDestroy");
                c.destroyed = true;
            }
            foreach (var x in tree) { x.destroyed = true; all.Remove(x); }
            g.transform.m_parent?.children.Remove(g.transform);
        }

        internal static void Refresh(GameObject g)
        {
            foreach (var c in g.components.ToArray()) RefreshComponent(c);
            foreach (var ch in g.transform.children.ToArray()) Refresh(ch.gameObject);
        }
        internal static void RefreshComponent(Component c)
        {
            if (c.destroyed) return;
            bool live = c.gameObject.Live;
            if (live && !c.awoken)
            {
                c.awoken = true;
                Send0(c, "Awake");
                if (c.destroyed) return;
                live = c.gameObject.Live;
            }
            bool on = live && (!(c is Behaviour b) || b.enabled);
            if (on && !c.onEnabled) { c.onEnabled = true; Send0(c, "OnEnable"); }
            else if (!on && c.onEnabled)
            {
                c.onEnabled = false;
                if (!live) foreach (var co in coroutines) if (ReferenceEquals(co.owner, c)) co.done = true;
                Send0(c, "OnDisable");
            }
        }

        static void ForEachBehaviour(string message)
        {
            foreach (var g in all.ToArray())
                foreach (var c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || !mb.onEnabled || mb.destroyed) continue;
                    if (!mb.started) { mb.started = true; Send0(mb, "Start"); }
                    if (message != null && mb.onEnabled && !mb.destroyed) Send0(mb, message);
                }
        }

        internal static MethodInfo Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.ContainsGenericParameters);
            return methods[(type, name, argc)] = m;
        }
        internal static object Send0(object target, string name) => Method(target.GetType(), name, 0) is MethodInfo m ? Call(target, m) : null;
        internal static bool Send(Component c, string name, object arg)
        {
            var m1 = Method(c.GetType(), name, 1);
            var m0 = Method(c.GetType(), name, 0);
            if (m1 != null && (arg != null || m0 == null))
            {
                var p = m1.GetParameters()[0].ParameterType;
                if (arg == null ? !p.IsValueType : p.IsInstanceOfType(arg)) { Call(c, m1, arg); return true; }
            }
            if (m0 == null) return false;
            Call(c, m0);
            return true;
        }
        internal static object Call(object target, MethodInfo m, params object[] args)
        {
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException ex) { Debug.Exception(ex.InnerException ?? ex); }
            return null;
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float time)
        {
            var m = Method(owner.GetType(), name, 0);
            if (m == null) Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
            else invokes.Add((owner, m, Time.now + D(time)));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        /// <summary>
        /// The value the routine yields is never read, so every yield waits one frame; Unity
        /// instead waits as the yielded instruction says, for example for a number of seconds.
        /// </summary>
        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.Exception(e); more = false; }
            co.frame = Time.frameCount;
            if (!more) co.done = true;
        }
        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed) { co.done = true; continue; }
                if (Time.frameCount > co.frame) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
