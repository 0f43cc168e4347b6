// Stand-in for the Unity engine's player loop: the objects of the loaded scene, scene loading, the
// script messages in Unity's order (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy),
// Invoke, coroutines, SendMessage by name and a plain trigger check, all on a fixed time step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>The scene table: what each scene holds, built when the scene loads.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>The seconds of game time one frame lasts.</summary>
        public const float Step = 1f / 30f;
        public static bool quitRequested;
        /// <summary>Fills the inspector references of a component made on a blank object, as its scene or prefab would.</summary>
        public static Action<Component> inspector;
        public static int frameCount;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int building;

        class InvokeCall { public MonoBehaviour owner; public string method; public float time, repeat; }

        /// <summary>Forgets every object and restarts game time, as a new start of the program; the random draws start anew from
        /// a new seed, or from the setting GAME_SEED for a repeatable run.</summary>
        public static void Reset()
        {
            objects.Clear(); pendingAwake.Clear(); loads.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); touching.Clear();
            quitRequested = false; frameCount = 0; building = 0;
            Time.Reset(); Input.Reset(); Random.InitState(int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int seed) ? seed : Environment.TickCount);
            Application.loadedLevelName = "";
        }

        internal static void Register(GameObject g) { objects.Add(g); }
        public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed && !g.asset).ToList(); }
        /// <summary>A prefab: a blank object kept out of every scene, as an asset that Instantiate copies.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { blank = true, asset = true, persistent = true };
        }
        public static IEnumerable<GameObject> Roots() { return AllObjects().Where(g => g.transform.parent == null); }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                // A leading '/' names a root; without it the path may start at any object, as in Unity.
                IEnumerable<GameObject> starts = name.StartsWith("/") ? Roots() : Roots().SelectMany(r => Walk(r.transform));
                foreach (GameObject r in starts.Where(r => r.name == parts[0] && r.activeInHierarchy).ToList())
                {
                    Transform t = r.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Roots().SelectMany(r => Walk(r.transform)).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        static IEnumerable<GameObject> Walk(Transform t)
        {
            yield return t.gameObject;
            foreach (Transform c in t.children.ToList())
                foreach (GameObject g in Walk(c)) yield return g;
        }

        // ---- scene building and loading ----
        /// <summary>Makes objects without running their scripts until the outermost call ends, as a scene's contents wake together.</summary>
        public static void Build(Action make)
        {
            building++;
            try { make(); }
            finally { building--; }
            if (building == 0) WakePending();
        }
        static void WakePending()
        {
            List<Component> list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (Component c in list)
                if (!c.destroyed && c.go.activeInHierarchy) Wake(c);
        }
        internal static AsyncOperation RequestLoad(string name)
        {
            var op = new AsyncOperation { sceneName = name };
            loads.Add(op);
            return op;
        }
        static void LoadPending()
        {
            foreach (AsyncOperation op in loads.ToList())
            {
                if (!op.allowSceneActivation) { op.progress = 0.9f; continue; }
                loads.Remove(op);
                LoadScene(op.sceneName);
                op.progress = 1; op.isDone = true;
                return;
            }
        }
        static void LoadScene(string name)
        {
            if (!Scenes.TryGetValue(name, out Action make))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject r in Roots().Where(r => !r.persistent).ToList()) DestroyNow(r);
            touching.Clear();
            Application.loadedLevelName = name;
            Build(make);
            Debug.Log("Loaded scene " + name);
        }
        internal static void DontDestroy(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            // Any object's whole root is marked to survive scene loads here, unlike Unity, where
            // DontDestroyOnLoad works only on a root object or a component on one and just warns
            // for a child.
            if (g != null) g.transform.root.gameObject.persistent = true;
        }

        // ---- script messages ----
        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            if (building > 0) pendingAwake.Add(c);
            else if (c.go.activeInHierarchy) Wake(c);
        }
        static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.destroyed && ((Behaviour)c).enabled && c.go.activeInHierarchy && !c.onEnabled) { c.onEnabled = true; Call(c, "OnEnable"); }
        }
        static void Disable(Component c)
        {
            if (!c.onEnabled) return;
            c.onEnabled = false;
            Call(c, "OnDisable");
        }
        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            if (building > 0) { if (nowActive) pendingAwake.AddRange(Walk(g.transform).SelectMany(x => x.components.Where(c => c is MonoBehaviour))); return; }
            // The object itself and its active children: deactivating it disables their scripts, activating enables them.
            foreach (GameObject x in Walk(g.transform).ToList())
            {
                if (nowActive ? !x.activeInHierarchy : x != g && !x.activeSelf) continue;
                foreach (Component c in x.components.Where(c => c is MonoBehaviour).ToList())
                {
                    if (nowActive) Wake(c);
                    else { Disable(c); StopCoroutines((MonoBehaviour)c, r => true); }
                }
            }
        }
        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour) || building > 0) return;
            if (enabled) Wake(b); else Disable(b);
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static MethodInfo[] MethodsNamed(Type t, string name)
        {
            if (!methods.TryGetValue((t, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                    list.AddRange(x.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(t, name)] = found = list.ToArray();
            }
            return found;
        }
        internal static MethodInfo FindMethod(Type t, string name, int argc)
        {
            MethodInfo[] all = MethodsNamed(t, name);
            return all.FirstOrDefault(m => m.GetParameters().Length == argc) ?? all.FirstOrDefault();
        }
        /// <summary>Calls a script's method by name as Unity does; an exception is logged and the game goes on.</summary>
        static bool Call(Component c, string name, object value = null, bool withValue = false)
        {
            MethodInfo[] all = MethodsNamed(c.GetType(), name);
            MethodInfo m = withValue && value != null
                ? all.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value)) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0)
                : all.FirstOrDefault(x => x.GetParameters().Length == 0) ?? all.FirstOrDefault();
            if (m == null) return false;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { value ?? DefaultOf(m.GetParameters()[0].ParameterType) };
                if (m.Invoke(c, args) is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
        static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
        internal static bool Send(GameObject g, string name, object value)
        {
            if (!g.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in g.components.Where(c => c is MonoBehaviour && !c.destroyed).ToList())
                any |= Call(c, name, value, true);
            return any;
        }

        // ---- Invoke and coroutines ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method)); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && which(c)).ToList()) Finish(co);
        }
        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }
        static bool Ready(Coroutine co)
        {
            object w = co.waitingFor;
            if (co.frame == frameCount) return false;
            if (w is WaitForSeconds s) return Time.time >= co.resumeAt;
            if (w is Coroutine c) return c.done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is WWW www) return www.isDone;
            return true;
        }
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingFor = y;
                co.frame = frameCount;
                if (y is WaitForSeconds s) co.resumeAt = Time.time + s.seconds;
                return;
            }
        }

        // ---- destruction ----
        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (!doomed.Contains(obj)) doomed.Add(obj);
        }
        internal static void DestroyLater(Object obj, float t) { StartCoroutine(Destroyer, DestroyAfter(obj, t)); }
        static MonoBehaviour destroyer;
        static MonoBehaviour Destroyer { get { return destroyer ?? (destroyer = new MonoBehaviour()); } }
        static IEnumerator DestroyAfter(Object obj, float t) { yield return new WaitForSeconds(t); Destroy(obj); }
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                bool active = g.activeInHierarchy;
                foreach (Component c in g.components.ToList())
                {
                    if (active) Disable(c);
                    if (c.awoken) Call(c, "OnDestroy");
                    Forget(c);
                }
                g.destroyed = true;
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (obj is Component c)
            {
                if (c.go.activeInHierarchy) Disable(c);
                if (c.awoken) Call(c, "OnDestroy");
                Forget(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { StopCoroutines(mb, r => true); CancelInvoke(mb, null); }
        }

        // ---- instantiation ----
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = null;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Build(() => { copy = CloneTree(source, parent, map); Remap(map); });
            copy.name = source.name + "(Clone)";
            if (original is GameObject) return copy;
            return copy.components[source.components.IndexOf((Component)original)];
        }
        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { blank = source.blank, tag = source.tag, layer = source.layer, activeSelfFlag = source.activeSelf };
            Transform t = copy.transform;
            map[source] = copy; map[source.transform] = t;
            t.SetParent(parent, false);
            t.localPosition = source.transform.localPosition; t.localRotation = source.transform.localRotation; t.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = copy.AddComponent(c.GetType());
                map[c] = n;
                // Every instance field is copied, private or public, with or without
                // SerializeField; Unity's Instantiate copies only serialized fields and leaves the
                // others at their defaults.
                for (Type x = c.GetType(); x != typeof(Component) && x != null; x = x.BaseType)
                    foreach (FieldInfo f in x.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                        f.SetValue(n, f.GetValue(c));
                n.go = copy; n.awoken = n.started = n.onEnabled = false;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, map);
            return copy;
        }
        /// <summary>References into the copied tree point at the copy, as Instantiate makes them.</summary>
        static void Remap(Dictionary<object, object> map)
        {
            foreach (Component n in map.Values.OfType<Component>().Where(n => !(n is Transform)).ToList())
                for (Type x = n.GetType(); x != typeof(Component) && x != null; x = x.BaseType)
                    foreach (FieldInfo f in x.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(n);
                        // Only plain fields and Object arrays are redirected to the copy; a List
                        // holding references into the tree still points at the source, whereas
                        // Unity's Instantiate redirects such lists too.
                        if (v != null && map.TryGetValue(v, out object to)) f.SetValue(n, to);
                        else if (v is Object[] a && a.Any(e => !ReferenceEquals(e, null) && map.ContainsKey(e)))
                        {
                            var b = (Object[])a.Clone();
                            for (int i = 0; i < a.Length; i++) if (!ReferenceEquals(a[i], null) && map.TryGetValue(a[i], out object e)) b[i] = (Object)e;
                            f.SetValue(n, b);
                        }
                    }
        }

        // ---- the frame ----
        /// <summary>Runs one frame of game time.</summary>
        public static void Frame()
        {
            LoadPending();
            Time.Advance();
            var scripts = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in scripts)
                if (b.isActiveAndEnabled && b.awoken && !b.started) { b.started = true; Call(b, "Start"); }
            // One fixed step a frame (fixedDeltaTime is the frame's step); none while time stands still.
            if (Time.timeScale > 0)
                foreach (MonoBehaviour b in scripts)
                    if (b.isActiveAndEnabled && b.started) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in scripts)
                if (b.isActiveAndEnabled && b.started) Call(b, "Update");
            foreach (InvokeCall i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
                if (!i.owner.destroyed && !Call(i.owner, i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && Ready(co)) Advance(co);
            foreach (MonoBehaviour b in scripts)
                if (b.isActiveAndEnabled && b.started) Call(b, "LateUpdate");
            // Triggers come here, after LateUpdate, from a box-overlap test, and there is no
            // OnTriggerStay; Unity sends OnTriggerEnter, OnTriggerStay and OnTriggerExit from its
            // physics step after FixedUpdate.
            CheckTriggers();
            foreach (Object o in doomed.ToList()) DestroyNow(o);
            doomed.Clear();
            Input.EndFrame();
            frameCount++;
        }
        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / Step - 1e-4); n > 0 && !quitRequested; n--) Frame();
        }

        /// <summary>The plain trigger check: two colliders whose boxes overlap, one of them on a rigidbody, raise OnTriggerEnter and OnTriggerExit.</summary>
        static void CheckTriggers()
        {
            var all = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var moving = all.Where(c => c.attachedRigidbody != null).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in moving)
                foreach (Collider b in all)
                    if (a != b && a.attachedRigidbody != b.attachedRigidbody && (a.isTrigger || b.isTrigger) && a.bounds.Intersects(b.bounds))
                        now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
            foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Touch(p, "OnTriggerEnter");
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Touch(p, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }
        static void Touch((Collider a, Collider b) p, string message)
        {
            if (!p.a.destroyed && !p.b.destroyed && p.a.gameObject.activeInHierarchy && p.b.gameObject.activeInHierarchy)
            {
                Send(p.a.gameObject, message, p.b);
                if (p.b.gameObject.activeInHierarchy && p.a.gameObject.activeInHierarchy) Send(p.b.gameObject, message, p.a);
            }
        }
    }
}
