// Stand-in for the Unity engine (UnityEngine), a plain stand-in: the player loop, and the small
// API the host (example/) uses to build a scene, advance time and press keys or GUI buttons.
// Frames last 0.02 s: Start for new behaviours, FixedUpdate per 0.02 s of scaled time, Update,
// coroutines, OnGUI, then the objects destroyed in the frame go. An exception thrown by a script
// is printed with its stack trace and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;

        static readonly List<Transform> roots = new List<Transform>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly HashSet<string> buttonsPressed = new HashSet<string>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        internal static double time, realTime;
        static double fixedLag;
        static long frame;
        static bool loading = true;

        // Set by Application.Quit.
        public static bool quit { get; internal set; }

        public static IReadOnlyList<Transform> Roots => roots;

        // Empties the scene and starts a new one: objects built from now on wake at Load.
        public static void Reset()
        {
            roots.Clear();
            behaviours.Clear();
            running.Clear();
            doomed.Clear();
            keysPressed.Clear();
            buttonsPressed.Clear();
            keysDown.Clear();
            buttonsDown.Clear();
            time = realTime = fixedLag = 0;
            frame = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            quit = false;
            loading = true;
            PlayerPrefs.Unload();
        }

        // The scene is built: Awake and OnEnable on every active object, then Start.
        public static void Load()
        {
            loading = false;
            foreach (Transform root in roots.ToArray())
                if (root.gameObject.activeSelf)
                    Walk(root.gameObject, true);
            RunStarts();
        }

        public static void Advance(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quit; i--)
                Step();
        }

        public static void PressKey(KeyCode key) => keysPressed.Add(key);
        public static void PressButton(string text) => buttonsPressed.Add(text);

        static void Step()
        {
            frame++;
            realTime += FrameTime;
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            buttonsDown.UnionWith(buttonsPressed);
            buttonsPressed.Clear();
            float dt = FrameTime * Time.timeScale;
            RunStarts();
            for (fixedLag += dt; fixedLag >= FrameTime - 1e-6; fixedLag -= FrameTime)
            {
                Time.deltaTime = FrameTime;
                Broadcast("FixedUpdate");
            }
            time += dt;
            Time.deltaTime = dt;
            RunStarts();
            Broadcast("Update");
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && (c.owner.IsDestroyed || !c.owner.gameObject.activeInHierarchy))
                    c.done = true;
                if (!c.done && frame >= c.resumeFrame && time + 1e-6 >= c.resumeAt)
                    Resume(c);
            }
            running.RemoveAll(c => c.done);
            // OnGUI runs once per frame here, unlike Unity, which calls it for each GUI event, so
            // at least once for layout and once for repaint in a frame.
            Broadcast("OnGUI");
            keysDown.Clear();
            buttonsDown.Clear();
            List<(Object obj, double at)> due = doomed.FindAll(d => d.at <= time + 1e-6);
            doomed.RemoveAll(d => d.at <= time + 1e-6);
            foreach ((Object obj, double at) in due)
                DestroyNow(obj);
            behaviours.RemoveAll(b => b.IsDestroyed);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && b.awoken && b.enabled && !b.IsDestroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start", null, false);
                }
        }

        static void Broadcast(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.enabled && !b.IsDestroyed && b.gameObject.activeInHierarchy)
                    Call(b, method, null, false);
        }

        internal static void AddRoot(Transform t) => roots.Add(t);
        internal static void RemoveRoot(Transform t) => roots.Remove(t);

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            var stack = new Stack<Transform>(roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (!t.gameObject.activeSelf)
                    continue;
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--)
                    stack.Push(t.children[i]);
            }
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in ActiveObjects().ToArray())
                if (go.GetComponent(typeof(T)) is T found)
                    return found;
            return null;
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b)
                behaviours.Add(b);
            if (!loading && c is Behaviour behaviour && c.gameObject.activeInHierarchy)
                Wake(behaviour);
        }

        static void Wake(Behaviour b)
        {
            if (b.awoken)
                return;
            b.awoken = true;
            if (b is MonoBehaviour m)
            {
                Call(m, "Awake", null, false);
                if (m.enabled)
                    Call(m, "OnEnable", null, false);
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!loading && was != go.activeInHierarchy)
                Walk(go, !was);
        }

        // Wakes or puts to sleep an object and those below it that follow its activation.
        static void Walk(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b))
                    continue;
                if (active)
                {
                    if (!b.awoken)
                        Wake(b);
                    else if (b.enabled && b is MonoBehaviour m)
                        Call(m, "OnEnable", null, false);
                }
                else if (b is MonoBehaviour m)
                {
                    m.StopAllCoroutines();
                    if (b.awoken && b.enabled)
                        Call(m, "OnDisable", null, false);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Walk(child.gameObject, active);
        }

        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            loading = wasLoading;
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform))
                    Remap(c, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!loading && copy.activeSelf)
                Walk(copy, true);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (parent != null)
                go.transform.SetParent(parent, false);
            go.SetActive(source.activeSelf);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component copy = c.CloneFields();
                copy.gameObject = go;
                if (copy is Behaviour b)
                    b.awoken = false;
                if (copy is MonoBehaviour m)
                {
                    m.started = false;
                    m.coroutines = new List<Coroutine>();
                }
                go.components.Add(copy);
                Added(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // References that point inside the copied tree are pointed at the copies.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Only fields that hold an Object directly, or an array of them, are remapped here,
            // unlike Unity, which also remaps references held in serialized lists.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object copy))
                        f.SetValue(c, copy);
                    else if (value is Array array)
                    {
                        var copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied.GetValue(i) is Object e && map.TryGetValue(e, out Object ec))
                                copied.SetValue(ec, i);
                        f.SetValue(c, copied);
                    }
                }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!(obj is null))
                doomed.Add((obj, time + delay));
        }

        /// <summary>
        /// OnDestroy is never called by this stub, unlike Unity, which calls it on each behaviour
        /// of a destroyed object that had been active.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.IsDestroyed)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Walk(go, false);
                if (go.transform.parent is null)
                    roots.Remove(go.transform);
                else
                    go.transform.parent.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour m)
                {
                    m.StopAllCoroutines();
                    if (m.awoken && m.enabled && m.gameObject.activeInHierarchy)
                        Call(m, "OnDisable", null, false);
                }
                // A Transform is removed like any other component here, unlike Unity, which
                // refuses to destroy a Transform on its own.
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
                obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            owner.coroutines.RemoveAll(x => x.done);
            owner.coroutines.Add(c);
            running.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                    c.done = true;
                else
                {
                    c.resumeFrame = frame + 1;
                    // Only WaitForSeconds sets a delay here. Any other yielded value, such as a
                    // nested IEnumerator, a Coroutine or WaitForFixedUpdate, just waits one frame,
                    // unlike Unity, which runs a nested routine and waits for it to finish, or
                    // waits for the named point in the loop.
                    c.resumeAt = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                c.done = true;
            }
        }

        static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            if (methods.TryGetValue((type, name, withArgument), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? candidates.FirstOrDefault();
            }
            return methods[(type, name, withArgument)] = found;
        }

        // Calls a method of a behaviour by name; false when it has none. Exceptions are printed.
        internal static bool Call(MonoBehaviour b, string name, object value, bool withArgument)
        {
            MethodInfo m = FindMethod(b.GetType(), name, withArgument && value != null);
            if (m == null)
                return false;
            Run(b, m, value);
            return true;
        }

        internal static object Invoke(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = FindMethod(b.GetType(), name, value != null);
            if (m != null)
                return Run(b, m, value);
            Debug.LogWarning("Coroutine '" + name + "' couldn't be started!");
            return null;
        }

        static object Run(MonoBehaviour b, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }

        static object Convert(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            return type.IsEnum ? Enum.Parse(type, value.ToString()) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
