// Stand-in for the Unity engine's player loop: the scene's objects, the message calls (Awake, OnEnable,
// Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), Invoke, coroutines, Destroy and Instantiate,
// all on a simulated clock that the start (player/) or a test advances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.05f;

        static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Invocation> invokes = new List<Invocation>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static int loadingDepth;
        static long invokeSeq;

        /// <summary>Seconds of unscaled simulated time since the start.</summary>
        public static double RealTime { get; private set; }
        /// <summary>Seconds of scaled game time since the start.</summary>
        public static double GameTime { get; private set; }
        public static float DeltaTime { get; private set; }
        /// <summary>Every exception thrown by a message, Invoke or coroutine, as Unity logs them.</summary>
        public static List<Exception> Errors { get; } = new List<Exception>();

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
            public long seq;
        }

        /// <summary>Ends the old scene as a quit app does (its objects compare equal to null from now on), clears the
        /// clock and flushes the old PlayerPrefs, then reads them from the new data folder.</summary>
        public static void Reset(string persistentDataPath)
        {
            PlayerPrefs.Flush();
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            foreach (MonoBehaviour b in behaviours) b.destroyed = true;
            objects = new List<GameObject>();
            behaviours = new List<MonoBehaviour>();
            invokes = new List<Invocation>();
            coroutines = new List<Coroutine>();
            doomed = new List<(Object, double)>();
            loadingDepth = 0;
            RealTime = GameTime = 0;
            DeltaTime = 0;
            Errors.Clear();
            Time.timeScale = 1f;
            Application.SetDataPath(persistentDataPath);
            PlayerPrefs.Load();
        }

        // ---- scene building -------------------------------------------------------------------

        /// <summary>Objects made inside Build get no messages until Build ends, as in a scene being loaded.</summary>
        public static void Build(Action build)
        {
            loadingDepth++;
            var before = new HashSet<GameObject>(objects);
            try { build(); }
            finally { loadingDepth--; }
            if (loadingDepth == 0) Wake(objects.Where(g => !before.Contains(g)).ToList());
        }

        /// <summary>Marks an object tree as an asset (a prefab): out of the scene, no messages.</summary>
        public static void MakeAsset(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                g.isAsset = true;
                objects.Remove(g);
            }
        }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static void Register(MonoBehaviour b) => behaviours.Add(b);
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed).ToList();

        internal static IEnumerable<T> FindAll<T>(bool includeInactive) where T : Object
        {
            foreach (GameObject g in SceneObjects())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (g is T t) yield return t;
                foreach (Component c in g.components.ToArray())
                    if (c is T tc && !c.destroyed && (includeInactive || !(c is Behaviour b) || b.enabledValue)) yield return tc;
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.children.ToArray())
                foreach (GameObject g in Tree(c.gameObject)) yield return g;
        }

        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> gos) =>
            gos.SelectMany(g => g.components.OfType<MonoBehaviour>().Where(b => !b.destroyed)).ToList();

        static void Wake(IEnumerable<GameObject> gos)
        {
            foreach (MonoBehaviour b in Behaviours(gos))
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.enabledValue && !b.enableSent && b.gameObject.activeInHierarchy)
                {
                    b.enableSent = true;
                    Send(b, "OnEnable");
                }
            }
        }

        static void Sleep(IEnumerable<MonoBehaviour> bs)
        {
            foreach (MonoBehaviour b in bs)
            {
                if (!b.enableSent) continue;
                b.enableSent = false;
                StopCoroutines(b, c => true);
                Send(b, "OnDisable");
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (loadingDepth == 0 && c is MonoBehaviour && c.gameObject.activeInHierarchy) Wake(new[] { c.gameObject });
        }

        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            List<MonoBehaviour> wasLive = Behaviours(Tree(go)).Where(b => b.enableSent).ToList();
            change();
            if (loadingDepth > 0 || go.isAsset) return;
            Sleep(wasLive.Where(b => !(b.enabledValue && b.gameObject.activeInHierarchy)));
            Wake(Tree(go).ToList());
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour m) || loadingDepth > 0 || !m.gameObject.activeInHierarchy || !m.awoken) return;
            if (m.enabledValue && !m.enableSent)
            {
                m.enableSent = true;
                Send(m, "OnEnable");
            }
            else if (!m.enabledValue && m.enableSent)
            {
                m.enableSent = false;
                Send(m, "OnDisable");
            }
        }

        // ---- messages -------------------------------------------------------------------------

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A method by name on the type or its bases, public or not, with the given number of parameters.</summary>
        public static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methodCache.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                if (found != null) break;
            }
            methodCache[(type, name, parameters)] = found;
            return found;
        }

        static void Send(MonoBehaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message, 0);
            if (m == null) return;
            try
            {
                object r = m.Invoke(b, null);
                if (r is IEnumerator e && message == "Start") StartCoroutine(b, e, message);
            }
            catch (TargetInvocationException ex) { Report(b, message, ex.InnerException); }
        }

        static void Report(Object o, string where, Exception ex)
        {
            Errors.Add(ex);
            string at = string.Join("\n", (ex.StackTrace ?? "").Split('\n').Where(l => l.Contains("/src/")).Take(3));
            Debug.LogError(ex.GetType().Name + " in " + o.GetType().Name + "." + where + ": " + ex.Message + "\n" + at);
        }

        // ---- the frame ------------------------------------------------------------------------

        /// <summary>Runs one frame of dt unscaled seconds.</summary>
        public static void Frame(float dt)
        {
            RealTime += dt;
            // deltaTime is dt times timeScale with no upper limit. Unity caps it at
            // Time.maximumDeltaTime. So the long frames Advance makes after its first ten seconds
            // reach Update whole, up to a minute each.
            DeltaTime = dt * Time.timeScale;
            GameTime += DeltaTime;

            behaviours.RemoveAll(b => b.destroyed);
            List<MonoBehaviour> live = behaviours.Where(b => b.enableSent).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                if (b.destroyed || !b.enableSent) continue;
                b.started = true;
                Send(b, "Start");
            }
            // No FixedUpdate is ever sent. Unity calls it on its fixed physics step, so a
            // FixedUpdate method on a game script never runs here.
            Call(live, "Update");
            RunInvokes();
            RunCoroutines();
            Call(live, "LateUpdate");
            // OnGUI is sent once per frame here. Unity sends it once per GUI event, which means at
            // least a Layout and a Repaint pass in each frame.
            Call(live, "OnGUI");
            RunDestroys();
            PlayerPrefs.Flush();
        }

        static void Call(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour b in live)
                if (b.started && b.enableSent && !b.destroyed && FindMethod(b.GetType(), message, 0) != null) Send(b, message);
        }

        /// <summary>Lets seconds of unscaled time pass in frames; past the first ten seconds each frame
        /// jumps to the next due Invoke, coroutine step or Destroy, at most a minute at a time.</summary>
        public static void Advance(double seconds)
        {
            double end = RealTime + seconds;
            double smooth = RealTime + 10;
            while (RealTime < end - 1e-9)
            {
                double step = FrameTime;
                if (RealTime >= smooth) step = Math.Max(FrameTime, Math.Min(60, NextDue() - RealTime));
                Frame((float)Math.Min(step, end - RealTime));
            }
        }

        static double NextDue()
        {
            double scale = Time.timeScale;
            double next = double.MaxValue;
            foreach (Invocation i in invokes) next = Math.Min(next, i.due);
            foreach (Coroutine c in coroutines) if (c.waitingOn is WaitForSeconds) next = Math.Min(next, c.resumeAt);
            foreach (var d in doomed) next = Math.Min(next, d.at);
            if (next == double.MaxValue || scale <= 0) return double.MaxValue;
            return RealTime + (next - GameTime) / scale;
        }

        // ---- Invoke ---------------------------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            if (FindMethod(target.GetType(), method, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { target = target, method = method, due = GameTime + Math.Max(0, time), repeat = repeat, seq = invokeSeq++ });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));

        static void RunInvokes()
        {
            while (true)
            {
                Invocation next = invokes.Where(i => i.due <= GameTime + 1e-9).OrderBy(i => i.due).ThenBy(i => i.seq).FirstOrDefault();
                if (next == null) return;
                if (next.target.destroyed)
                {
                    invokes.Remove(next);
                    continue;
                }
                if (next.repeat > 0) next.due += next.repeat;
                else invokes.Remove(next);
                MethodInfo m = FindMethod(next.target.GetType(), next.method, 0);
                try { m.Invoke(next.target, null); }
                catch (TargetInvocationException ex) { Report(next.target, next.method, ex.InnerException); }
            }
        }

        // ---- coroutines -----------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, name);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waitingOn)
            {
                case null: return true;
                case WaitForSeconds _: return GameTime + 1e-9 >= c.resumeAt;
                case AsyncOperation op: return op.isDone;
                case Coroutine inner: return inner.done;
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed || !Ready(c)) continue;
                Step(c);
            }
        }

        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex)
                {
                    Report(c.owner, c.methodName ?? "coroutine", ex);
                    more = false;
                    c.stack.Clear();
                }
                if (c.done) return;
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is AsyncOperation))
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingOn = y;
                if (y is WaitForSeconds w) c.resumeAt = GameTime + w.seconds;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        // ---- Destroy --------------------------------------------------------------------------

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            doomed.Add((obj, GameTime + t));
        }

        static void RunDestroys()
        {
            foreach (var d in doomed.Where(d => d.at <= GameTime + 1e-9).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = Tree(go).ToList();
                List<MonoBehaviour> bs = Behaviours(tree).ToList();
                Sleep(bs.Where(b => b.enableSent));
                foreach (MonoBehaviour b in bs) if (b.awoken) Send(b, "OnDestroy");
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) Kill(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    Sleep(new[] { b }.Where(x => x.enableSent));
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                Kill(c);
            }
            else obj.destroyed = true;
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            invokes.RemoveAll(i => i.target == (object)c);
            coroutines.RemoveAll(k => k.owner == (object)c);
        }

        // ---- Instantiate ----------------------------------------------------------------------

        internal static void Place(Object o, Vector3 position, Quaternion rotation)
        {
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            t.position = position;
            t.rotation = rotation;
        }

        /// <summary>Copies an object tree with its components; references inside the copy point at the
        /// copy's own parts, references outside stay. Returns the copy of original.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject g ? g : original is Component c ? c.gameObject : null;
            if (source == null) return (Object)CloneValue(original, new Dictionary<object, object>(), original.GetType());
            var map = new Dictionary<object, object>();
            GameObject copy = null;
            loadingDepth++;
            try
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                copy.transform.parentTransform = parent;
                parent?.children.Add(copy.transform);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            }
            finally { loadingDepth--; }
            if (loadingDepth == 0) Wake(Tree(copy).ToList());
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component cc = copy.AddComponentInternal(c.GetType());
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.parentTransform = copy.transform;
                copy.transform.children.Add(cg.transform);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabledValue = fb.enabledValue;
            if (from is Transform ft)
            {
                var tt = (Transform)to;
                tt.position = ft.position;
                tt.localPosition = ft.localPosition;
                tt.rotation = ft.rotation;
                tt.localRotation = ft.localRotation;
                tt.localScale = ft.localScale;
                return;
            }
            foreach (FieldInfo f in Serialized(from.GetType()))
                f.SetValue(to, CloneValue(f.GetValue(from), map, f.FieldType));
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, const or [NonSerialized].</summary>
        public static IEnumerable<FieldInfo> Serialized(Type type)
        {
            var result = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                        result.Add(f);
            return result;
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t))
                || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        static object CloneValue(object value, Dictionary<object, object> map, Type type)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type vt = value.GetType();
            // A struct is handed back as it is. An object reference inside a serializable struct
            // therefore keeps pointing at the original part, where Unity's Instantiate would point
            // it at the copy's part.
            if (vt.IsPrimitive || vt.IsEnum || value is string || value is decimal || vt.IsValueType) return value;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, vt.GetElementType()), i);
                return copy;
            }
            if (value is IList list && vt.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(vt);
                foreach (object item in list) copy.Add(CloneValue(item, map, vt.GetGenericArguments()[0]));
                return copy;
            }
            if (vt.IsSerializable && !(value is Delegate))
            {
                object copy = Activator.CreateInstance(vt, true);
                foreach (FieldInfo f in Serialized(vt)) f.SetValue(copy, CloneValue(f.GetValue(value), map, f.FieldType));
                return copy;
            }
            return value;
        }
    }
}
