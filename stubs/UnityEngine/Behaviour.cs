// Stand-in for Unity's engine API: Behaviour, MonoBehaviour, coroutines, Time and the frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour m && m.Live) m.Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal bool Live => !destroyed && gameObject.Live;

        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Host.Start(this, routine);
        /// <summary>
        /// A missing method throws MissingMethodException here. Unity does not throw in this case;
        /// it logs an error that the coroutine couldn't be started.
        /// </summary>
        public Coroutine StartCoroutine(string methodName, object value = null) =>
            StartCoroutine((IEnumerator)Call(Host.Method(GetType(), methodName) ?? throw new MissingMethodException(GetType().Name, methodName), new[] { value }));
        public void StopAllCoroutines() => Host.Stop(this);
        public void Invoke(string methodName, float time) => Host.timers.Add(new Host.Timer { owner = this, name = methodName, at = Host.now + time });

        object Call(MethodInfo m, params object[] args)
        {
            int n = m.GetParameters().Length;
            return m.Invoke(this, n == 0 ? null : args.Length == n ? args : new object[n]);
        }

        // Calls the named message if the script has it; an exception is logged and the loop goes on, as in Unity.
        internal bool Send(string message, params object[] args)
        {
            var m = Host.Method(GetType(), message);
            if (m is null) return false;
            Host.busy++;
            try { Call(m, args); }
            catch (TargetInvocationException e) { Host.Error(e.InnerException); }
            finally { Host.busy--; }
            Host.Settle();
            return true;
        }
    }

    public sealed class Coroutine { internal Host.Routine routine; }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.now;
    }

    /// <summary>The host's part: what Unity itself does around the scripts (frames, input, scene loads).</summary>
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Timer> timers = new List<Timer>();
        static readonly List<Object> doomed = new List<Object>();
        static string pendingScene;
        internal static int busy, frame;
        internal static double now;
        internal static string scene = "";

        public static Action<string> SceneLoader;
        public static List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested, Silent;
        public static int Vibrations;
        public static List<string> InstalledPackages = new List<string>();
        public static List<Exception> Errors = new List<Exception>();

        internal class Routine { public MonoBehaviour owner; public IEnumerator it; public object wait; public int frame; public double until; public bool done; }
        internal class Timer { public MonoBehaviour owner; public string name; public double at; }

        public static void Reset()
        {
            // The last run ends as an app quits: its objects are disabled and destroyed, with no script's load or destroy carried out.
            busy++;
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) Kill(g);
            objects.Clear(); scripts.Clear(); routines.Clear(); timers.Clear(); doomed.Clear();
            pendingScene = null; busy = frame = 0; now = 0; Time.deltaTime = 0; scene = "";
            Input.Clear(); Physics.Clear(); Shader.Clear();
            OpenedUrls.Clear(); InstalledPackages.Clear(); Errors.Clear();
            QuitRequested = false; Vibrations = 0; SceneLoader = null;
            Screen.width = 1080; Screen.height = 1920;
        }

        public static void Frame(float dt = 1f / 60)
        {
            busy++; frame++;
            Time.deltaTime = dt; now += dt;
            try
            {
                Input.NextFrame();
                foreach (var s in scripts.ToArray())
                    if (!s.started && s.enabled && s.Live) { s.started = true; s.Send("Start"); }
                Physics.Step();
                if (Input.GetMouseButtonDown(0)) Click();
                foreach (var s in scripts.ToArray())
                    if (s.started && s.enabled && s.Live) s.Send("Update");
                foreach (var t in timers.Where(t => t.at <= now + 1e-6).OrderBy(t => t.at).ToList())
                {
                    timers.Remove(t);
                    if (!t.owner.destroyed && !t.owner.Send(t.name)) Error(new MissingMethodException(t.owner.GetType().Name, t.name));
                }
                foreach (var r in routines.ToArray())
                {
                    try { if (!r.done && Ready(r)) Step(r); }
                    catch (Exception e) { r.done = true; Error(e); }
                }
            }
            finally { busy--; }
            Settle();
        }

        public static void Run(float seconds, float dt = 1f / 60)
        {
            double end = now + seconds - 1e-6;
            while (now < end) Frame(dt);
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds = 10, float dt = 1f / 60)
        {
            double end = now + maxSeconds - 1e-6;
            while (now < end) { Frame(dt); if (done()) return true; }
            return false;
        }

        // Marks go and its children as an asset: outside the scene, copied into it by Instantiate.
        public static GameObject Prefab(GameObject go) { go.asset = true; return go; }

        public static void KeyDown(KeyCode key) => Input.nextDown.Add(key);
        public static void KeyUp(KeyCode key) => Input.nextUp.Add(key);
        public static void MouseDown(float x, float y) { Input.nextMouse = new Vector3(x, y); Input.nextMouseDown = true; }
        public static void MouseMove(float x, float y)
        {
            Input.nextDelta = new Vector2(Input.nextDelta.x + x - Input.nextMouse.x, Input.nextDelta.y + y - Input.nextMouse.y);
            Input.nextMouse = new Vector3(x, y);
        }
        public static void MouseUp() => Input.nextMouseUp = true;
        public static void Touches(params Touch[] touches) => Input.nextTouches = touches;

        public static void Focus(bool focus)
        {
            foreach (var s in scripts.ToArray()) if (s.enabled && s.Live) s.Send("OnApplicationFocus", focus);
        }

        public static Vector2 WorldToScreen(Camera cam, Vector3 world)
        {
            var t = cam.transform;
            var d = world - t.position;
            return new Vector2((Vector3.Dot(d, t.right) / (cam.orthographicSize * cam.aspect) + 1) / 2 * Screen.width,
                               (Vector3.Dot(d, t.up) / cam.orthographicSize + 1) / 2 * Screen.height);
        }

        internal static void Error(Exception e)
        {
            Errors.Add(e);
            if (!Silent) Console.Error.WriteLine(e);
        }

        internal static IEnumerable<GameObject> Scene() => objects.Where(g => g.Live);

        internal static List<GameObject> Tree(GameObject g, List<GameObject> list = null)
        {
            list = list ?? new List<GameObject>();
            list.Add(g);
            foreach (var t in g.transform.children) Tree(t.gameObject, list);
            return list;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m is null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(i => i.Name == name).OrderBy(i => i.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        // OnMouseDown goes to every script of the collider that the ray from Camera.main through the mouse hits first.
        static void Click()
        {
            var cam = Camera.main;
            if (cam is object && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out var hit))
                foreach (var m in hit.collider.gameObject.comps.OfType<MonoBehaviour>().ToList()) m.Send("OnMouseDown");
        }

        static void On(MonoBehaviour m)
        {
            if (!m.awoken) { m.awoken = true; m.Send("Awake"); }
            if (m.enabled && !m.destroyed) m.Send("OnEnable");
        }

        static void Off(MonoBehaviour m)
        {
            if (m.enabled) m.Send("OnDisable");
            Stop(m);
        }

        static void Switch(GameObject g, bool on)
        {
            foreach (var m in g.comps.OfType<MonoBehaviour>().ToList()) if (!m.destroyed) { if (on) On(m); else Off(m); }
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour m)) return;
            scripts.Add(m);
            if (c.gameObject.Live) On(m);
        }

        // Runs a change of activity or parent and sends Awake/OnEnable/OnDisable to the objects whose state it flips.
        internal static void Change(GameObject g, Action change)
        {
            var before = Tree(g).Where(x => x.Live).ToList();
            change();
            var after = Tree(g).Where(x => x.Live).ToList();
            foreach (var x in before) if (!x.Live) Switch(x, false);
            foreach (var x in after) if (!before.Contains(x)) Switch(x, true);
        }

        internal static Coroutine Start(MonoBehaviour m, IEnumerator it)
        {
            if (!m.Live) { Error(new InvalidOperationException("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!")); return null; }
            var r = new Routine { owner = m, it = it };
            routines.Add(r);
            Step(r);
            return new Coroutine { routine = r };
        }

        internal static void Stop(MonoBehaviour m) { foreach (var r in routines) if (ReferenceEquals(r.owner, m)) r.done = true; }

        static void Step(Routine r)
        {
            bool more = false;
            busy++;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Error(e); }
            finally { busy--; }
            if (!more || r.done) r.done = true;
            else
            {
                r.frame = frame;
                r.wait = r.it.Current;
                if (r.wait is WaitForSeconds w) r.until = now + w.seconds;
                else if (r.wait is IEnumerator nested) r.wait = r.owner.StartCoroutine(nested);
            }
            Settle();
        }

        // A yielded WWW is waited for in real time, so it completes by the next frame.
        static bool Ready(Routine r)
        {
            if (r.frame >= frame) return false;
            switch (r.wait)
            {
                case WaitForSeconds _: return now >= r.until - 1e-6;
                case WaitUntil u: return u.predicate();
                case WWW w: return w.Wait();
                case Coroutine c: return c.routine.done;
                default: return true;
            }
        }

        internal static void Doom(Object o) { if (!doomed.Contains(o)) doomed.Add(o); Settle(); }
        internal static void Load(string name) { pendingScene = name; Settle(); }

        // Carries out the destroys and the scene load requested; at once outside a frame or a script call.
        internal static void Settle()
        {
            if (busy > 0) return;
            busy++;
            try
            {
                while (doomed.Count > 0 || pendingScene != null)
                {
                    if (doomed.Count > 0)
                    {
                        var list = doomed.ToList();
                        doomed.Clear();
                        foreach (var o in list) Kill(o);
                        continue;
                    }
                    var name = pendingScene;
                    pendingScene = null;
                    foreach (var g in objects.ToList()) if (g.transform.parent is null && !g.asset) Kill(g);
                    scene = name;
                    SceneLoader?.Invoke(name);
                }
            }
            finally { busy--; }
            objects.RemoveAll(g => g.destroyed);
            scripts.RemoveAll(s => s.destroyed);
            routines.RemoveAll(r => r.done);
            timers.RemoveAll(t => t.owner.destroyed);
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                var all = Tree(g);
                foreach (var x in all.Where(x => x.Live).ToList()) Switch(x, false);
                foreach (var m in all.SelectMany(x => x.comps.OfType<MonoBehaviour>()).Where(m => m.awoken && !m.destroyed).ToList()) m.Send("OnDestroy");
                foreach (var x in all) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
                g.transform.parentTransform?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is ignored here with no message. Unity also keeps the
                // Transform, but it logs an error telling the caller to destroy the game object
                // instead.
                if (c is Transform) return;
                if (c is MonoBehaviour m)
                {
                    if (m.Live) Off(m);
                    if (m.awoken) m.Send("OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        // Copies the whole hierarchy; references inside it are pointed at the copies.
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            var root = original is Component oc ? oc.gameObject : original as GameObject;
            if (root is null) throw new ArgumentException("Instantiate copies game objects and components only");
            var map = new Dictionary<Object, Object>();
            foreach (var g in Tree(root)) { map[g] = g.Copy(); foreach (var c in g.comps) map[c] = c.Copy(); }
            foreach (var o in map.Values)
                foreach (var f in Fields(o.GetType()))
                {
                    var v = f.GetValue(o);
                    var n = Map(v, map);
                    if (!ReferenceEquals(v, n)) f.SetValue(o, n);
                }
            var top = (GameObject)map[root];
            top.transform.parentTransform = null;
            top.name = root.name + "(Clone)";
            top.transform.localPosition = position ?? root.transform.position;
            top.transform.localRotation = rotation ?? root.transform.rotation;
            foreach (var o in map.Values)
            {
                o.id = ++Object.lastId;
                if (o is GameObject g) { g.asset = false; objects.Add(g); }
                if (o is MonoBehaviour m) { m.awoken = m.started = false; scripts.Add(m); }
                if (o is Renderer rd) rd.OwnMaterial();
            }
            foreach (var g in Tree(top).Where(x => x.Live).ToList()) Switch(g, true);
            return (T)map[original];
        }

        static object Map(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case Array a when a.Rank == 1:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Map(arr.GetValue(i), map), i);
                    return arr;
                case IDictionary d when Is(v, typeof(Dictionary<,>)):
                    var dict = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in d) dict[e.Key] = Map(e.Value, map);
                    return dict;
                case IList l when Is(v, typeof(List<>)):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(Map(e, map));
                    return list;
                default: return v;
            }
        }

        static bool Is(object v, Type generic) => v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == generic;

        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (var t = type; t != null; t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fields[type] = list.ToArray();
        }
    }
}
