// Stand-in for Unity's player loop: the host calls Frame() to run one frame (Start, FixedUpdate
// with the 2D bodies moving by their velocity, Update, Invoke timers, coroutines, end of frame,
// destruction, scene loading). Not part of Unity's API; it is what the engine does around the
// scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long times Time.timeScale, while Unity's deltaTime
        /// follows the real time each frame took.
        /// </summary>
        public const float frameTime = 1f / 60f;
        /// <summary>Every exception a script threw; Unity logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(float at, Object owner, Action action)> timers = new List<(float, Object, Action)>();
        static readonly List<Object> dying = new List<Object>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static bool loading;
        static int frameCount;
        static float fixedTime;
        internal static string pendingScene;
        internal static AsyncOperation pendingOperation;

        /// <summary>Destroys everything and starts from an empty world with empty PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); bodies.Clear(); coroutines.Clear(); timers.Clear(); dying.Clear(); errors.Clear();
            pendingScene = null;
            frameCount = 0; fixedTime = 0;
            Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0;
            Input.Clear();
            PlayerPrefs.Open(null);
        }

        /// <summary>Every live object, active or not, in the order they were made.</summary>
        public static GameObject[] Objects() { return objects.ToArray(); }

        /// <summary>Runs frames for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awakened && !b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, FindMethod(b.GetType(), "Start", null), null);
                }
            }
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Message("FixedUpdate");
                // Bodies only move by their velocity, with no gravity, drag or collisions, unlike
                // Unity's Rigidbody2D, which simulates all of these.
                foreach (Rigidbody2D body in bodies.ToArray())
                    if (!body.destroyed && body.gameObject.activeInHierarchy)
                        body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
            // No LateUpdate follows Update here, unlike Unity.
            Message("Update");
            foreach (var timer in timers.ToArray())
            {
                if (Time.time < timer.at) continue;
                timers.Remove(timer);
                if (timer.owner != null) timer.action();
            }
            foreach (Coroutine c in coroutines.ToArray()) if (Ready(c, false)) Step(c);
            foreach (Coroutine c in coroutines.ToArray()) if (Ready(c, true)) Step(c);
            foreach (Object o in dying.ToArray())
            {
                // Scripts get no OnDisable or OnDestroy when they are destroyed here, unlike
                // Unity.
                if (o is GameObject g) DestroyNow(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            dying.Clear();
            Clean();
            if (pendingScene != null) LoadScene();
            Input.Clear();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && !dying.Contains(b.gameObject) && !dying.Contains(b);
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Runs(b)) Call(b, FindMethod(b.GetType(), name, null), null);
        }

        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.persistent) DestroyNow(g);
            Clean();
            loading = true;
            try { SceneManagement.SceneManager.builders[name](); }
            catch (Exception e) { LogException(e); }
            finally { loading = false; }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.awakened && !b.destroyed && b.gameObject.activeInHierarchy) Awake(b);
            pendingOperation.progress = 1;
            pendingOperation.isDone = true;
        }

        internal static Component Attach(GameObject g, Component c, bool awake = true)
        {
            c.gameObject = g;
            g.components.Add(c);
            if (c is Rigidbody2D body) bodies.Add(body);
            if (c is MonoBehaviour m)
            {
                behaviours.Add(m);
                if (awake && !loading && g.activeInHierarchy) Awake(m);
            }
            return c;
        }

        static void Awake(MonoBehaviour m)
        {
            m.awakened = true;
            Call(m, FindMethod(m.GetType(), "Awake", null), null);
        }

        internal static void AwakeUnder(GameObject g)
        {
            // Activation runs Awake on scripts that have not had it but sends no OnEnable, unlike
            // Unity.
            if (loading || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour m && !m.awakened && !m.destroyed) Awake(m);
            foreach (Transform t in g.transform.children.ToArray()) AwakeUnder(t.gameObject);
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !dying.Contains(o)) dying.Add(o);
        }

        static void DestroyNow(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
            g.transform.SetParent(null);
        }

        static void Clean()
        {
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            bodies.RemoveAll(b => b.destroyed);
        }

        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Clone(original, parent);
            copy.name = original.name + "(Clone)";
            AwakeUnder(copy);
            return copy;
        }

        static GameObject Clone(GameObject g, Transform parent)
        {
            GameObject c = new GameObject(g.name) { tag = g.tag, layer = g.layer };
            c.active = g.active;
            RectTransform from = (RectTransform)g.transform, to = (RectTransform)c.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            to.sizeDelta = from.sizeDelta;
            to.SetParent(parent);
            foreach (Component k in g.components.ToArray())
                if (!(k is Transform) && !k.destroyed) Attach(c, k.Clone(), false);
            foreach (Transform t in from.children.ToArray()) Clone(t.gameObject, to);
            return c;
        }

        /// <summary>
        /// The method a message reaches, as Unity looks it up: by name, on the script's class or a
        /// base class, public or not, taking no parameter or one that the value fits.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            var key = (type, name, value?.GetType());
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] p = m.GetParameters();
                    if (p.Length == 1 && value != null && p[0].ParameterType.IsInstanceOfType(value)) { found = m; break; }
                    if (p.Length == 0 && (found == null || value == null)) found = m;
                    else if (p.Length == 1 && value == null && found == null && !p[0].ParameterType.IsValueType) found = m;
                }
            }
            methods[key] = found;
            return found;
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        public static void LogException(Exception e)
        {
            errors.Add(e);
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static void Schedule(float delay, Object owner, Action action)
        {
            timers.Add((Time.time + delay, owner, action));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
            {
                coroutines.Remove(c);
                return false;
            }
            if (c.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || c.frame >= frameCount) return false;
            if (c.wait is WaitForSeconds) return Time.time >= c.resumeAt;
            return true;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frameCount;
            if (c.wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
        }
    }
}
