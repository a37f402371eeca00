// Stand-in for the Unity engine: the player loop (frames, lifecycle calls, Invoke timers, coroutines, Destroy queue).
// Engine is not a Unity API: it is what the host and tests drive in place of the Unity player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this step, times timeScale, so time and deltaTime
        /// are the same on every run, where Unity measures the real time between frames.
        /// </summary>
        public static float FixedStep = 1f / 30f;
        public static int FrameCount { get; private set; }
        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static bool QuitRequested { get; internal set; }
        // The last address Application.OpenURL was asked to open (there is no browser).
        public static string OpenedURL { get; internal set; }
        // Messages of Debug.LogError / LogException and of exceptions thrown by engine-called script methods.
        public static readonly List<string> Errors = new List<string>();

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> s_DestroyQueue = new List<(Object, float)>();
        internal static readonly Dictionary<string, Action<GameObject>> s_PrefabScripts = new Dictionary<string, Action<GameObject>>(StringComparer.OrdinalIgnoreCase);

        class Invocation { public MonoBehaviour owner; public string name; public float due, repeat; }

        // What the scene or prefab holds for a new game script beyond the engine's blanks (set by the start):
        // called after the fields are wired and before Awake.
        public static Action<Component> SceneData;

        public static IEnumerable<GameObject> SceneObjects => s_Objects.Where(g => !g.m_Destroyed && !Root(g).m_IsPrefab).ToArray();

        public static void RegisterPrefab(string path, params Type[] scripts) =>
            RegisterPrefab(path, g => { foreach (var t in scripts) g.AddComponent(t); });

        // A prefab whose content (scripts, named children) the start builds.
        public static void RegisterPrefab(string path, Action<GameObject> build)
        {
            s_PrefabScripts[path] = build;
            Resources.s_Cache.Remove(path);
        }

        // A clip of the game's art, with its length, wrap mode and events, played by the name it has.
        public static void RegisterClip(AnimationClip clip) => AnimationClip.s_Registered[clip.name] = clip;

        // One frame of the player loop.
        public static void Frame()
        {
            WWW.WaitPending(TimeSpan.FromSeconds(15));
            FrameCount++;
            Time.deltaTime = FixedStep * Time.timeScale;
            Time.unscaledDeltaTime = FixedStep;
            Time.time += Time.deltaTime;
            Time.unscaledTime += FixedStep;

            RunStarts();
            foreach (var b in LiveBehaviours()) if (b.m_Started && IsRunning(b)) Call(b, "Update");
            // A script made during Update or the physics step starts before its first contact and its first timer, as in Unity.
            RunStarts();
            // Physics steps exactly once per frame using the frame's scaled deltaTime, and
            // FixedUpdate is never called, where Unity runs zero or more fixed steps of
            // Time.fixedDeltaTime per frame and calls FixedUpdate for each.
            Physics.Step(Time.deltaTime);
            RunStarts();
            RunInvokes();
            RunCoroutines();
            foreach (var b in LiveBehaviours()) if (b.m_Started && IsRunning(b)) Call(b, "LateUpdate");
            foreach (var d in s_DestroyQueue.ToArray())
                if (d.due <= Time.time + 1e-5f) { s_DestroyQueue.Remove(d); DestroyNow(d.obj); }
            PlayerPrefs.Flush();
        }

        static void RunStarts()
        {
            foreach (var b in LiveBehaviours())
                if (!b.m_Started && IsRunning(b))
                {
                    b.m_Started = true;
                    if (Call(b, "Start") is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e, "Start");
                }
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        // Destroys every object, clears timers, coroutines, prefabs; time and random seed start over.
        public static void Reset()
        {
            PlayerPrefs.Flush();
            foreach (var g in s_Objects.ToArray()) if (!g.m_Destroyed && g.transform.m_Parent == null) DestroyNow(g);
            s_Objects.Clear(); s_Invokes.Clear(); s_Coroutines.Clear(); s_DestroyQueue.Clear();
            s_PrefabScripts.Clear(); Resources.s_Cache.Clear(); Resources.s_Assets.Clear(); Physics.s_Ignored.Clear();
            AnimationClip.s_Registered.Clear();
            FrameCount = 0; Time.time = Time.unscaledTime = 0; Time.deltaTime = Time.unscaledDeltaTime = 0; Time.timeScale = 1;
            Random.InitState(0);
            QuitRequested = false;
            OpenedURL = null;
            Errors.Clear();
        }

        // ---- object registry and active state ----
        internal static void Register(GameObject g) => s_Objects.Add(g);
        internal static GameObject Root(GameObject g) { var t = g.transform; while (t.m_Parent != null) t = t.m_Parent; return t.m_GO; }
        internal static bool IsLive(GameObject g) => !g.m_Destroyed && g.activeInHierarchy && !Root(g).m_IsPrefab;
        static bool IsRunning(Component c) => !c.m_Destroyed && c.m_Awoken && (!(c is Behaviour b) || b.m_Enabled) && IsLive(c.m_GO);

        static List<Component> LiveBehaviours()
        {
            var list = new List<Component>();
            foreach (var g in s_Objects.ToArray())
                if (IsLive(g)) foreach (var c in g.m_Components) if (c is Behaviour && IsRunning(c)) list.Add(c);
            return list;
        }

        static List<GameObject> Subtree(GameObject g)
        {
            var list = new List<GameObject> { g };
            for (int i = 0; i < list.Count; i++) foreach (var c in list[i].transform.m_Children) list.Add(c.m_GO);
            return list;
        }

        // Runs a change to active state or parenting, then Awake/OnEnable or OnDisable on what went live or stopped.
        internal static void Transition(GameObject g, Action change)
        {
            var list = Subtree(g);
            var was = list.Select(IsLive).ToArray();
            change();
            for (int i = 0; i < list.Count; i++)
            {
                bool now = IsLive(list[i]);
                if (was[i] && !now) Deactivate(list[i]);
                else if (!was[i] && now) Activate(list[i]);
            }
        }

        static void Activate(GameObject g)
        {
            foreach (var c in g.m_Components.ToArray())
                if (!c.m_Destroyed && IsLive(g)) Wake(c);
        }

        // Awake once, then OnEnable if enabled.
        internal static void Wake(Component c)
        {
            if (!c.m_Awoken) { c.m_Awoken = true; Call(c, "Awake"); }
            if (!c.m_Destroyed && IsLive(c.m_GO) && (!(c is Behaviour b) || b.m_Enabled)) Call(c, "OnEnable");
        }

        static void Deactivate(GameObject g)
        {
            foreach (var c in g.m_Components.ToArray())
            {
                if (c.m_Destroyed || !c.m_Awoken) continue;
                if (!(c is Behaviour b) || b.m_Enabled) Call(c, "OnDisable");
                if (c is MonoBehaviour mb) StopCoroutines(mb, co => true);
            }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object o, float t) => s_DestroyQueue.Add((o, Time.time + t));

        internal static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            if (o is GameObject g)
            {
                var list = Subtree(g);
                foreach (var x in list) if (IsLive(x)) Deactivate(x);
                foreach (var x in list)
                    foreach (var c in x.m_Components.ToArray()) if (c.m_Awoken && !c.m_Destroyed && InScene(x)) Call(c, "OnDestroy");
                g.transform.m_Parent?.m_Children.Remove(g.transform);
                g.transform.m_Parent = null;
                foreach (var x in list)
                {
                    x.m_Destroyed = true;
                    foreach (var c in x.m_Components) { c.m_Destroyed = true; Forget(c); }
                    s_Objects.Remove(x);
                }
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                if (c.m_GO != null && c.m_Awoken && IsLive(c.m_GO) && (!(c is Behaviour b) || b.m_Enabled)) Call(c, "OnDisable");
                if (c.m_Awoken && c.m_GO != null && !Root(c.m_GO).m_IsPrefab) Call(c, "OnDestroy");
                c.m_Destroyed = true;
                c.m_GO?.m_Components.Remove(c);
                Forget(c);
            }
            else o.m_Destroyed = true;
        }
        static bool InScene(GameObject g) => !Root(g).m_IsPrefab;

        static void Forget(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            s_Invokes.RemoveAll(i => i.owner == (object)mb);
            StopCoroutines(mb, co => true);
        }

        // ---- reflection calls ----
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived declaration of an instance method by name, any visibility (paramCount -1: any).
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (s_Methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && (paramCount < 0 || m.GetParameters().Length == paramCount));
            return s_Methods[key] = found;
        }

        // The method a message or named start calls: one taking the value (none without one), else any.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            return FindMethod(type, name, value == null ? 0 : 1) ?? FindMethod(type, name, -1);
        }

        internal static object Call(Component c, string name)
        {
            var m = FindMethod(c.GetType(), name, 0);
            return m == null ? null : Invoke(c, m, null);
        }

        // Exceptions from script methods are logged and the loop goes on, as in Unity.
        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static bool IsEngineType(Type t) { var n = t.Assembly.GetName().Name; return n == "UnityEngine" || n == "NGUI"; }

        // ---- Invoke timers ----
        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float repeat)
        {
            if (FindMethod(owner.GetType(), name, 0) == null) { Debug.LogError($"Trying to Invoke method: {owner.GetType().Name}.{name} couldn't be called."); return; }
            s_Invokes.Add(new Invocation { owner = owner, name = name, due = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name) => s_Invokes.RemoveAll(i => i.owner == (object)owner && (name == null || i.name == name));
        internal static bool IsInvoking(MonoBehaviour owner, string name) => s_Invokes.Any(i => i.owner == (object)owner && (name == null || i.name == name));

        static void RunInvokes()
        {
            foreach (var i in s_Invokes.OrderBy(i => i.due).ToArray())
            {
                if (!s_Invokes.Contains(i) || i.due > Time.time + 1e-5f) continue;
                if (i.repeat >= 0) i.due += Math.Max(i.repeat, 1e-6f); else s_Invokes.Remove(i);
                if (!i.owner.m_Destroyed) Call(i.owner, i.name);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.m_GO == null || !IsLive(owner.m_GO))
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in s_Coroutines.Where(c => c.m_Owner == (object)owner && which(c)).ToArray())
            {
                co.m_Done = true;
                s_Coroutines.Remove(co);
            }
        }

        static void Step(Coroutine co)
        {
            co.m_LastStep = FrameCount;
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || co.m_Done) { co.m_Done = true; s_Coroutines.Remove(co); return; }
            object y = co.m_Routine.Current;
            co.m_Wait = y;
            if (y is WaitForSeconds w) co.m_ResumeAt = Time.time + w.m_Seconds;
            else if (y is IEnumerator e) co.m_Wait = StartCoroutine(co.m_Owner, e, null);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.m_Wait)
            {
                case WaitForSeconds _: return Time.time >= co.m_ResumeAt - 1e-5f;
                case Coroutine c: return c.m_Done;
                case WWW w: return w.isDone;
                case AsyncOperation a: return a.isDone;
                // Any other yielded value, WaitForEndOfFrame included, resumes at this point in
                // the next frame, because a coroutine is stepped at most once per frame, where
                // Unity resumes WaitForEndOfFrame at the end of the same frame.
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_LastStep >= FrameCount) continue;
                if (co.m_Owner.m_Destroyed) { co.m_Done = true; s_Coroutines.Remove(co); continue; }
                if (Ready(co)) Step(co);
            }
        }

        // ---- scene wiring ----
        // Fills null serialized fields of engine/NGUI types in a game script with a blank child carrying that type,
        // and null serialized arrays and lists with empty ones.
        internal static void Wire(Component c)
        {
            for (var t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !IsSerialized(f) || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    object value = null;
                    // Unity's serializer gives every serialized array and list an empty one.
                    if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                    else if (f.IsDefined(typeof(HideInInspector), true)) continue;
                    if (ft == typeof(GameObject)) value = BlankChild(c.m_GO, f.Name);
                    else if (ft == typeof(Transform)) value = BlankChild(c.m_GO, f.Name).transform;
                    else if (typeof(Component).IsAssignableFrom(ft) && IsEngineType(ft) && !ft.IsAbstract) value = BlankChild(c.m_GO, f.Name).AddComponent(ft);
                    else if (typeof(Object).IsAssignableFrom(ft) && IsEngineType(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
                    { var o = (Object)Activator.CreateInstance(ft); o.name = f.Name; value = o; }
                    if (value != null) f.SetValue(c, value);
                }
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        static GameObject BlankChild(GameObject parent, string name)
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent.transform, false);
            return g;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        /// <summary>
        /// This counts frames of FixedStep rather than wall-clock time, unlike Unity, whose value
        /// keeps rising with real time however long a frame takes.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => Engine.FrameCount;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal object m_Wait;
        internal float m_ResumeAt;
        internal bool m_Done;
        internal int m_LastStep;
    }

    // Completes on the frame after it was made (Resources.UnloadUnusedAssets).
    public class AsyncOperation : YieldInstruction
    {
        readonly int m_Frame = Engine.FrameCount;
        public bool isDone => Engine.FrameCount > m_Frame;
        public float progress => isDone ? 1f : 0f;
    }
}
