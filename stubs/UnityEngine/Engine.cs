// Stand-in for the Unity engine's player loop: scenes, life cycle, Invoke, coroutines, Destroy,
// Instantiate, finding and plain 2D physics. The start (example/) and the tests drive it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        static readonly List<KeyValuePair<string, Action>> _scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Timer> _timers = new List<Timer>();
        static readonly List<Routine> _routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, double>> _destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<AsyncOperation> _loads = new List<AsyncOperation>();
        static readonly HashSet<Tuple<Collider2D, Collider2D>> _contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> _methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
        static bool _building;
        static int _pendingLoad = -1;
        static long _timerCount;
        internal static double _time;
        internal static long _frame;
        internal static int _loadedLevel = -1;

        public static bool Quitted { get; internal set; }
        public static IEnumerable<GameObject> SceneObjects { get { return Live().ToList(); } }
        internal static int SceneCount { get { return _scenes.Count; } }
        internal static string SceneName(int index) { return index >= 0 && index < _scenes.Count ? _scenes[index].Key : string.Empty; }

        /// <summary>Registers a scene; its build index is the order of registration.</summary>
        public static void AddScene(string name, Action build) { _scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Makes an object and its children an asset: out of the scene, never woken, updated or found.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go._asset = true;
            _objects.Remove(go);
            foreach (Transform child in go.transform) Prefab(child.gameObject);
            return go;
        }

        public static void Reset()
        {
            foreach (var go in _objects.ToList()) DestroyNow(go);
            _objects.Clear();
            _timers.Clear();
            _routines.Clear();
            _destroys.Clear();
            _loads.Clear();
            _contacts.Clear();
            _pendingLoad = -1;
            _loadedLevel = -1;
            _time = 0;
            _frame = 0;
            Quitted = false;
            Input.Reset();
            Random.InitState(0);
        }

        public static void LoadScene(int index)
        {
            foreach (var go in _objects.ToList())
            {
                if (!go.transform.root.gameObject._keep) DestroyNow(go);
            }
            _contacts.Clear();
            _loadedLevel = index;
            _building = true;
            try
            {
                _scenes[index].Value();
            }
            finally
            {
                _building = false;
            }
            foreach (var go in _objects.ToList()) AwakeTree(go);
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        public static void Frame()
        {
            _frame++;
            _time += FrameTime;
            Input.NextFrame();
            var behaviours = Behaviours();
            foreach (var b in behaviours)
            {
                if (Runs(b) && !b._started)
                {
                    b._started = true;
                    var result = Call(b, "Start");
                    if (result is IEnumerator) StartRoutine(b, (IEnumerator)result);
                }
            }
            // FixedUpdate runs exactly once per Frame, before Update, unlike Unity, whose fixed
            // step can run zero or several times in one rendered frame.
            foreach (var b in Behaviours()) if (Runs(b) && b._started) Call(b, "FixedUpdate");
            Physics();
            foreach (var b in Behaviours()) if (Runs(b) && b._started) Call(b, "Update");
            RunTimers();
            RunRoutines();
            RunDestroys();
            foreach (var load in _loads.ToList())
            {
                load.progress = Math.Min(0.9f, load.progress + 0.3f);
                if (load.progress >= 0.9f)
                {
                    _loads.Remove(load);
                    _pendingLoad = load._scene;
                    load.isDone = true;
                }
            }
            if (_pendingLoad >= 0)
            {
                int index = _pendingLoad;
                _pendingLoad = -1;
                LoadScene(index);
            }
        }

        internal static void RequestLoad(int index)
        {
            if (index >= 0 && index < _scenes.Count) _pendingLoad = index;
        }

        internal static AsyncOperation RequestLoadAsync(int index)
        {
            var operation = new AsyncOperation { _scene = index };
            _loads.Add(operation);
            return operation;
        }

        internal static int SceneIndex(string name) { return _scenes.FindIndex(s => s.Key == name); }

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static IEnumerable<GameObject> Live() { return _objects.Where(o => !o._destroyed); }

        internal static IEnumerable<Object> Find(Type type)
        {
            foreach (var go in _objects.ToList())
            {
                if (go._destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go._components.ToList())
                {
                    if (!c._destroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return _objects.Where(o => !o._destroyed).SelectMany(o => o._components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b._destroyed && !b._dying && b._awoken && b.enabled && !Dying(b.gameObject) && b.gameObject.activeInHierarchy;
        }

        static bool Dying(GameObject go)
        {
            for (var t = go.transform; t != null; t = t._parent)
            {
                if (t.gameObject._dying || t.gameObject._destroyed) return true;
            }
            return false;
        }

        #region Life cycle
        internal static void AwakeOne(Component component)
        {
            var b = component as MonoBehaviour;
            if (b == null || b._awoken || _building || b.gameObject._asset || !b.gameObject.activeInHierarchy) return;
            b._awoken = true;
            Call(b, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (_building || go._destroyed || !go.activeInHierarchy) return;
            foreach (var c in go._components.ToList()) AwakeOne(c);
            foreach (Transform child in go.transform) AwakeTree(child.gameObject);
        }

        internal static object Call(object target, string name, params object[] args)
        {
            var method = Method(target.GetType(), name, args.Length);
            // A method that is not found is skipped without a message, so an Invoke with a
            // misspelled name does nothing, where Unity logs an error.
            if (method == null) return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static MethodInfo Method(Type type, string name, int parameters)
        {
            var key = Tuple.Create(type, name, parameters);
            MethodInfo method;
            if (!_methods.TryGetValue(key, out method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                _methods[key] = method;
            }
            return method;
        }
        #endregion

        #region Invoke and coroutines
        class Timer
        {
            public MonoBehaviour Target;
            public string Method;
            public double Due;
            public long Order;
        }

        class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public object Waiting;
            public double Until;
            public long Frame;
        }

        internal static void AddTimer(MonoBehaviour target, string method, float delay)
        {
            _timers.Add(new Timer { Target = target, Method = method, Due = _time + Math.Max(0f, delay), Order = _timerCount++ });
        }

        static void RunTimers()
        {
            var due = _timers.Where(t => t.Due <= _time + 1e-6).OrderBy(t => t.Due).ThenBy(t => t.Order).ToList();
            foreach (var timer in due)
            {
                _timers.Remove(timer);
                if (timer.Target != null && !Dying(timer.Target.gameObject)) Call(timer.Target, timer.Method);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { Owner = owner, Body = body };
            _routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        static void Step(Routine routine)
        {
            if (!routine.Body.MoveNext())
            {
                _routines.Remove(routine);
                return;
            }
            routine.Frame = _frame;
            // Only WaitForSeconds and AsyncOperation hold a routine back; a yielded Coroutine lets
            // it resume on the next frame, while Unity waits for the nested routine to finish.
            routine.Waiting = routine.Body.Current;
            var wait = routine.Waiting as WaitForSeconds;
            routine.Until = wait != null ? _time + wait._seconds : _time;
        }

        static void RunRoutines()
        {
            foreach (var routine in _routines.ToList())
            {
                if (routine.Owner == null || Dying(routine.Owner.gameObject))
                {
                    _routines.Remove(routine);
                    continue;
                }
                // A routine whose object is inactive is only paused here and goes on once the
                // object is active again, whereas Unity stops every coroutine on a GameObject when
                // it is deactivated.
                if (routine.Frame >= _frame || !routine.Owner.gameObject.activeInHierarchy || routine.Until > _time + 1e-6) continue;
                var operation = routine.Waiting as AsyncOperation;
                if (operation != null && !operation.isDone) continue;
                Step(routine);
            }
        }
        #endregion

        #region Destroy and Instantiate
        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj == null) return;
            if (delay <= 0) obj._dying = true;
            _destroys.Add(new KeyValuePair<Object, double>(obj, _time + delay));
        }

        static void RunDestroys()
        {
            foreach (var entry in _destroys.Where(d => d.Value <= _time + 1e-6).ToList())
            {
                _destroys.Remove(entry);
                // A Transform given to Destroy is dropped without effect or message; Unity logs an
                // error for it.
                var go = entry.Key as GameObject;
                if (go != null)
                {
                    DestroyNow(go);
                }
                else if (entry.Key is Component && !(entry.Key is Transform))
                {
                    var component = (Component)entry.Key;
                    component._destroyed = true;
                    component.gameObject._components.Remove(component);
                }
            }
        }

        /// <summary>
        /// No OnDestroy or OnDisable is sent to the behaviours destroyed here, unlike Unity.
        /// </summary>
        static void DestroyNow(GameObject go)
        {
            if (go._destroyed) return;
            go._destroyed = true;
            foreach (var c in go._components) c._destroyed = true;
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
            _objects.Remove(go);
            _timers.RemoveAll(t => t.Target.gameObject == go);
        }

        internal static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copy = Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            AwakeTree(copy);
            return map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, _active = source._active };
            map[source] = copy;
            if (source.transform is RectTransform) copy.transform.ReplaceWith(new RectTransform());
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var c in source._components.Skip(1))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                component._gameObject = copy;
                copy._components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public fields declared below MonoBehaviour are copied, so private
                    // [SerializeField] fields and a behaviour's enabled flag keep their fresh
                    // defaults, unlike Unity's Instantiate, which copies the serialized state,
                    // enabled included.
                    if (!field.IsPublic) continue;
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            var obj = value as Object;
            if ((object)obj != null) return map.ContainsKey(obj) ? map[obj] : obj;
            var list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Arrays come back as they are, so the clone shares them with the original, while
            // Unity gives the clone its own copies of serialized arrays.
            return value;
        }
        #endregion

        #region Physics 2D
        static void Physics()
        {
            var colliders = new List<Collider2D>();
            foreach (var go in _objects.ToList())
            {
                if (go._destroyed || !go.activeInHierarchy) continue;
                var body = go.GetComponent<Rigidbody2D>();
                if (body != null && body.constraints != RigidbodyConstraints2D.FreezeAll)
                {
                    // Bodies move by velocity alone, with no gravity, drag or collision response,
                    // and only FreezeAll stops them, while Unity also honours per-axis freezes and
                    // pulls dynamic bodies down by gravity.
                    go.transform.position += (Vector3)(body.velocity * FrameTime);
                }
                colliders.AddRange(go._components.OfType<Collider2D>().Where(c => !c._destroyed && c.enabled));
            }
            var touching = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.Body() == null && b.Body() == null) || !Overlap(a, b)) continue;
                    var pair = Tuple.Create(a, b);
                    touching.Add(pair);
                    if (_contacts.Contains(pair)) continue;
                    // Every overlapping pair with a Rigidbody2D gets OnTriggerEnter2D whether or
                    // not its colliders are triggers, and OnTriggerStay2D, OnTriggerExit2D and
                    // collision messages are never sent, unlike Unity.
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
            _contacts.Clear();
            _contacts.UnionWith(touching);
        }

        static void Send(GameObject go, string method, Collider2D other)
        {
            foreach (var b in go._components.OfType<MonoBehaviour>().ToList())
            {
                if (!b._destroyed && b._awoken && !go._destroyed) Call(b, method, other);
            }
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            var circleA = a as CircleCollider2D;
            var circleB = b as CircleCollider2D;
            if (circleA != null && circleB != null)
            {
                float reach = circleA.WorldRadius() + circleB.WorldRadius();
                return (a.Center() - b.Center()).sqrMagnitude < reach * reach;
            }
            if (circleA == null && circleB == null)
            {
                Vector2 da = a.HalfSize(), db = b.HalfSize(), d = a.Center() - b.Center();
                return Math.Abs(d.x) < da.x + db.x && Math.Abs(d.y) < da.y + db.y;
            }
            var circle = circleA ?? circleB;
            Collider2D box = circleA != null ? b : a;
            Vector2 half = box.HalfSize(), center = box.Center(), c = circle.Center();
            var nearest = new Vector2(Math.Max(center.x - half.x, Math.Min(c.x, center.x + half.x)), Math.Max(center.y - half.y, Math.Min(c.y, center.y + half.y)));
            float r = circle.WorldRadius();
            return (c - nearest).sqrMagnitude < r * r;
        }
        #endregion
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    /// <summary>A scene load that completes a few frames after it was asked for.</summary>
    public class AsyncOperation
    {
        internal int _scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
