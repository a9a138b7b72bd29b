// Stand-in for Unity's player loop: frames, lifecycle messages, coroutines, Invoke timers, Destroy and the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts this fixed span of unscaled time, so deltaTime only changes with
        /// Time.timeScale. In Unity it varies from frame to frame.
        /// </summary>
        public static float FrameTime = 0.05f;
        static string dataPath = "./gamedata";
        public static string DataPath { get { return dataPath; } set { dataPath = value; PlayerPrefs.Unload(); } }
        public static event Action FrameEnd;
        // Raised when a new component's serialized fields are filled: the scene's own inspector values.
        public static event Action<Component> Filled;
        // Component types whose serialized fields the scene leaves empty (runtime state, set by the game).
        public static readonly HashSet<Type> SceneLeavesEmpty = new HashSet<Type>();
        // False while the editor's Add Component runs: a new component's reference fields stay empty.
        public static bool FillsReferences = true;
        public static GameObject[] Roots { get { return roots.Where(g => !g.destroyed).ToArray(); } }

        internal static double time, realTime;
        internal static float deltaTime;
        internal static int frameCount;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<Button, KeyValuePair<Component, MethodInfo>> wiredButtons = new Dictionary<Button, KeyValuePair<Component, MethodInfo>>();
        static readonly List<Type> fillChain = new List<Type>();
        static readonly Dictionary<Component, List<FieldInfo>> pendingFill = new Dictionary<Component, List<FieldInfo>>();
        static readonly object Defer = new object();
        const double Eps = 1e-6;
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float rate;
            public int frame;
            public bool cancelled;
        }

        class Life
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit, OnApplicationFocus;
        }
        static readonly Dictionary<Type, Life> lifeCache = new Dictionary<Type, Life>();
        static readonly Dictionary<Type, List<FieldInfo>> fillCache = new Dictionary<Type, List<FieldInfo>>();
        static readonly Dictionary<Type, MethodInfo> buttonMethodCache = new Dictionary<Type, MethodInfo>();
        static readonly Dictionary<Type, bool> singletonCache = new Dictionary<Type, bool>();

        public static void Step(float seconds)
        {
            double end = realTime + seconds - Eps;
            while (realTime < end) Frame(FrameTime);
        }

        // A frame of its own for a player's touch or a typed command, with no time passing.
        public static void NextFrame()
        {
            frameCount++;
        }

        // The end of a frame: the destroys that are due.
        public static void DestroyDue()
        {
            for (int i = 0; i < destroyQueue.Count; i++)
            {
                if (destroyQueue[i].Value > time + Eps) continue;
                Object o = destroyQueue[i].Key;
                destroyQueue.RemoveAt(i--);
                DestroyNow(o);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        public static void Frame(float dt)
        {
            frameCount++;
            realTime += dt;
            deltaTime = dt * Time.timeScale;
            time += deltaTime;
            while (pendingFill.Count > 0)
                foreach (Component c in pendingFill.Keys.ToList())
                    if (c.destroyed) pendingFill.Remove(c);
                    else FillPending(c);
            RunStarts();
            // OnApplicationFocus(true) reaches only the behaviours that are active and enabled on
            // the first frame, and this class makes no other focus call. Unity also reports each
            // later loss and regain of focus.
            if (frameCount == 1)
                foreach (MonoBehaviour b in behaviours.ToList())
                    if (!b.destroyed && b.isActiveAndEnabled) Call(b, LifeOf(b).OnApplicationFocus, true);
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, LifeOf(b).Update);
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, LifeOf(b).LateUpdate);
            RunCoroutines(true);
            DestroyDue();
            if (FrameEnd != null)
            {
                try { FrameEnd(); }
                catch (Exception e) { LogException(e); }
            }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in behaviours.ToList())
                if (!b.destroyed) Call(b, LifeOf(b).OnApplicationQuit);
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            foreach (GameObject g in roots.ToList()) DestroyNow(g);
            roots.Clear();
            behaviours.Clear();
            unstarted.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            wiredButtons.Clear();
            fillChain.Clear();
            pendingFill.Clear();
            time = realTime = 0;
            deltaTime = 0f;
            frameCount = 0;
            Time.timeScale = 1f;
            Input.mousePosition = Vector3.zero;
            Resources.ClearCache();
            PlayerPrefs.Unload();
        }

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string[] lines = e.ToString().Split('\n');
            Console.Out.WriteLine("Exception: " + string.Join("\n", lines.Where(l => !l.TrimStart().StartsWith("at System.Reflection.") && !l.TrimStart().StartsWith("at InvokeStub_"))));
        }

        static Life LifeOf(Component c)
        {
            Type t = c.GetType();
            Life l;
            if (lifeCache.TryGetValue(t, out l)) return l;
            // Unity also calls FixedUpdate, OnApplicationPause, OnGUI and the physics messages,
            // but none of them is looked up here, so game methods with those names never run.
            l = new Life
            {
                Awake = FindMethod(t, "Awake"), OnEnable = FindMethod(t, "OnEnable"), Start = FindMethod(t, "Start"),
                Update = FindMethod(t, "Update"), LateUpdate = FindMethod(t, "LateUpdate"), OnDisable = FindMethod(t, "OnDisable"),
                OnDestroy = FindMethod(t, "OnDestroy"), OnApplicationQuit = FindMethod(t, "OnApplicationQuit"),
                OnApplicationFocus = FindMethod(t, "OnApplicationFocus", typeof(bool))
            };
            lifeCache[t] = l;
            return l;
        }

        static MethodInfo FindMethod(Type t, string name, params Type[] args)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, AnyInstance | BindingFlags.DeclaredOnly, null, args, null);
                if (m != null) return m;
            }
            return null;
        }

        static object Call(object target, MethodInfo m, params object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (Exception e) { LogException(e); return null; }
        }

        static MethodInfo MethodByName(Type t, string name, object value)
        {
            List<MethodInfo> all = new List<MethodInfo>();
            for (Type x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                all.AddRange(x.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
            return all.FirstOrDefault(m => value != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                ?? all.FirstOrDefault(m => m.GetParameters().Length == 0)
                ?? all.FirstOrDefault(m => m.GetParameters().Length == 1 && value == null);
        }

        internal static bool CallByName(Component c, string name, object value)
        {
            MethodInfo m = MethodByName(c.GetType(), name, value);
            if (m == null) return false;
            Call(c, m, m.GetParameters().Length == 0 ? new object[0] : new object[] { value });
            return true;
        }

        internal static void AddRoot(GameObject g) { if (!roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) { roots.Remove(g); }

        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            return roots.ToList().Where(g => !g.destroyed).SelectMany(g => g.Descendants(includeInactive));
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject)) return AllObjects(includeInactive).Cast<Object>();
            return AllObjects(includeInactive).SelectMany(g => g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList());
        }

        internal static bool IsStub(Type t)
        {
            if (t.Assembly == typeof(Engine).Assembly && t.Assembly.GetName().Name == "Stubs") return true;
            string ns = t.Namespace ?? "";
            return ns == "UnityEngine" || ns.StartsWith("UnityEngine.") || ns == "TMPro";
        }

        internal static void Register(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            behaviours.Add(b);
            unstarted.Add(b);
        }

        internal static void ComponentAdded(Component c)
        {
            if (!c.gameObject.isAsset) Register(c);
            Fill(c, c.gameObject.activeInHierarchy);
            if (Filled != null) Filled(c);
            if (c.gameObject.activeInHierarchy) AwakeAndEnable(c);
        }

        static void AwakeAndEnable(Component c)
        {
            if (!c.awoken)
            {
                FillPending(c);
                c.awoken = true;
                Call(c, LifeOf(c).Awake);
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enabledCalled = true;
                Call(b, LifeOf(b).OnEnable);
            }
        }

        static void Disable(Component c)
        {
            if (!c.enabledCalled) return;
            c.enabledCalled = false;
            Call(c, LifeOf(c).OnDisable);
        }

        internal static void ActivationChanged(GameObject g, bool active)
        {
            foreach (Component c in g.components.ToList())
            {
                if (c.destroyed || g.activeInHierarchy != active) continue;
                if (active) AwakeAndEnable(c);
                else
                {
                    Disable(c);
                    if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, x => true);
                }
            }
            foreach (Transform ch in g.transform.children.ToList())
                if (ch.gameObject.activeFlag && !ch.gameObject.destroyed) ActivationChanged(ch.gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) AwakeAndEnable(b);
            else Disable(b);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100 && unstarted.Count > 0; pass++)
            {
                List<MonoBehaviour> ready = unstarted.Where(b => !b.destroyed && b.awoken && b.isActiveAndEnabled).ToList();
                unstarted.RemoveAll(b => b.destroyed);
                if (ready.Count == 0) return;
                foreach (MonoBehaviour b in ready)
                {
                    unstarted.Remove(b);
                    if (b.destroyed || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    IEnumerator r = Call(b, LifeOf(b).Start) as IEnumerator;
                    if (r != null) StartCoroutine(b, r);
                }
            }
        }

        internal static void ScheduleDestroy(Object o, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(o, time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            Component comp = o as Component;
            // Destroying a Transform matches no branch below, so nothing happens and nothing is
            // logged. Unity reports an error for it instead.
            if (g != null)
            {
                List<GameObject> tree = g.Descendants(true).ToList();
                foreach (GameObject x in tree)
                    foreach (Component c in x.components.ToList()) Disable(c);
                foreach (GameObject x in tree)
                    foreach (Component c in x.components.ToList())
                        if (c.awoken && !c.destroyed) Call(c, LifeOf(c).OnDestroy);
                foreach (GameObject x in tree)
                {
                    foreach (Component c in x.components) Kill(c);
                    x.destroyed = true;
                }
                Transform p = g.transform.parentT;
                if (p != null) p.children.Remove(g.transform);
                roots.Remove(g);
            }
            else if (comp != null && !(comp is Transform))
            {
                if (comp.gameObject.activeInHierarchy) Disable(comp);
                if (comp.awoken) Call(comp, LifeOf(comp).OnDestroy);
                Kill(comp);
                comp.gameObject.components.Remove(comp);
            }
            else if (comp == null) o.destroyed = true;
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            StopCoroutines(b, x => true);
            CancelInvoke(b, null);
            unstarted.Remove(b);
        }

        internal static void Fill(Component c, bool final)
        {
            Type t = c.GetType();
            if (IsStub(t)) return;
            List<FieldInfo> fields;
            if (!fillCache.TryGetValue(t, out fields))
            {
                fields = new List<FieldInfo>();
                for (Type x = t; x != null && !IsStub(x); x = x.BaseType)
                    foreach (FieldInfo f in x.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                        if (Cloner.IsSerialized(f) && (typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(string) || f.FieldType.IsArray
                            || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))) fields.Add(f);
                fillCache[t] = fields;
            }
            FillFields(c, fields, final);
        }

        static void FillPending(Component c)
        {
            List<FieldInfo> fields;
            if (pendingFill.TryGetValue(c, out fields) && pendingFill.Remove(c)) FillFields(c, fields, true);
        }

        static void FillFields(Component c, List<FieldInfo> fields, bool final)
        {
            Type t = c.GetType();
            if (fields.Count == 0) return;
            fillChain.Add(t);
            try
            {
                foreach (FieldInfo f in fields)
                {
                    if (f.GetValue(c) != null) continue;
                    object v = MakeFill(c, f.FieldType, f.Name, final);
                    if (v == Defer)
                    {
                        if (!pendingFill.ContainsKey(c)) pendingFill[c] = new List<FieldInfo>();
                        pendingFill[c].Add(f);
                        continue;
                    }
                    if (v == null) continue;
                    f.SetValue(c, v);
                    Button btn = v as Button;
                    // A placeholder Button is given a click listener that calls the owner's first
                    // public method taking a Button. Unity adds no listener unless the scene or
                    // the code does.
                    if (btn != null && btn.gameObject.isPlaceholder) WireButton(btn, c, ButtonMethod(t));
                }
            }
            finally { fillChain.RemoveAt(fillChain.Count - 1); }
        }

        static object MakeFill(Component owner, Type ft, string name, bool final)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (!FillsReferences) return null;
            // From here on, a null GameObject, Transform or component field gets a new placeholder
            // child object of the owner. Unity leaves an unassigned reference null.
            if (ft == typeof(GameObject)) return NewPlaceholder(owner, name);
            if (ft.IsAbstract) return null;
            if (typeof(Transform).IsAssignableFrom(ft)) return NewPlaceholder(owner, name).transform;
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (SceneLeavesEmpty.Contains(ft)) return null;
                if (!IsStub(ft))
                {
                    // A type with a static field or property of its own type is filled with an
                    // instance found in the scene, placeholders last. If none exists and this fill
                    // is not final, the field waits in pendingFill until the component's Awake or
                    // the next frame, and only then falls back to a placeholder.
                    Object live = IsSingleton(ft) ? FindAll(ft, true).OrderBy(x => ((Component)x).gameObject.isPlaceholder ? 1 : 0).FirstOrDefault() : null;
                    if (live != null) return live;
                    if (IsSingleton(ft) && !final) return Defer;
                    if (fillChain.Contains(ft)) return null;
                }
                return NewPlaceholder(owner, name).AddComponent(ft);
            }
            // Any other Object type that has a parameterless constructor gets a fresh instance
            // named after the field. In Unity the field would stay null.
            if (ft.GetConstructor(AnyInstance, null, Type.EmptyTypes, null) == null) return null;
            Object asset = (Object)Activator.CreateInstance(ft, true);
            asset.name = name;
            return asset;
        }

        static bool IsSingleton(Type t)
        {
            bool singleton;
            if (singletonCache.TryGetValue(t, out singleton)) return singleton;
            const BindingFlags AnyStatic = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type x = t; x != null && !IsStub(x) && !singleton; x = x.BaseType)
                singleton = x.GetFields(AnyStatic).Any(f => f.FieldType == t || f.FieldType == x) || x.GetProperties(AnyStatic).Any(p => p.PropertyType == t || p.PropertyType == x);
            singletonCache[t] = singleton;
            return singleton;
        }

        static GameObject NewPlaceholder(Component owner, string name)
        {
            GameObject g = new GameObject(name, owner.gameObject.isAsset);
            g.isPlaceholder = true;
            g.transform.SetParent(owner.transform, false);
            return g;
        }

        static MethodInfo ButtonMethod(Type t)
        {
            MethodInfo m;
            if (buttonMethodCache.TryGetValue(t, out m)) return m;
            m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType == typeof(Button));
            buttonMethodCache[t] = m;
            return m;
        }

        internal static void WireButton(Button btn, Component target, MethodInfo m)
        {
            if (m == null) return;
            wiredButtons[btn] = new KeyValuePair<Component, MethodInfo>(target, m);
            btn.onClick.AddListener(() => Call(target, m, btn));
        }

        internal static void RewireClone(Button src, Button clone, Dictionary<Object, Object> map)
        {
            KeyValuePair<Component, MethodInfo> wiring;
            if (!wiredButtons.TryGetValue(src, out wiring)) return;
            Object target;
            if (!map.TryGetValue(wiring.Key, out target)) target = wiring.Key;
            WireButton(clone, (Component)target, wiring.Value);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner && !c.done && which(c)) c.done = true;
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = frameCount;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e);
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    co.done = true;
                    foreach (Coroutine waiter in coroutines.ToList())
                        if (!waiter.done && waiter.waitingFor == co) Advance(waiter);
                    return;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator)
                {
                    co.stack.Push((IEnumerator)yielded);
                    continue;
                }
                co.waitingFor = yielded;
                WaitForSeconds w = yielded as WaitForSeconds;
                if (w != null) co.resumeAt = time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object yielded = co.waitingFor;
            if (yielded is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || co.lastFrame == frameCount) return false;
            if (yielded is WaitForSeconds) return time >= co.resumeAt - Eps;
            if (yielded is Coroutine) return ((Coroutine)yielded).done;
            if (yielded is WWW) { ((WWW)yielded).WaitDone(); return true; }
            // Any other yielded value resumes on the next frame. Unity instead holds a coroutine
            // that yields an AsyncOperation until the operation is done.
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (Ready(co, endOfFrame)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float t, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = time + t, rate = rate, frame = frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in invokes)
                if (e.owner == (object)owner && (method == null || e.method == method)) e.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(e => !e.cancelled && e.owner == (object)owner && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToList())
            {
                if (e.cancelled || e.frame >= frameCount || e.at > time + Eps) continue;
                if (e.owner.destroyed) { e.cancelled = true; continue; }
                if (e.rate < 0f) e.cancelled = true;
                else e.at += Math.Max(e.rate, FrameTime);
                if (!CallByName(e.owner, e.method, null))
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
            invokes.RemoveAll(e => e.cancelled);
        }
    }
}
