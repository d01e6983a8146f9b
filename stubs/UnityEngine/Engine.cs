// Stand-in for the Unity engine's player loop: the frame (Start, FixedUpdate, Update, coroutines,
// LateUpdate, OnGUI, then Destroy and scene loads at the frame's end), component lifecycle, coroutines,
// Instantiate as a deep copy, blank placeholders for unset references, and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Simulates the player loop one call of Frame at a time. Each script type's lifecycle methods
    /// are found by reflection once and cached. The update phases skip any behaviour that is not
    /// enabled, awake, undestroyed and active in the hierarchy. Destroys, delayed destroys and
    /// scene loads wait in queues until the end of the frame.
    /// </summary>
    public static class Time
    {
        internal static double now, realNow;
        internal static float step = 1f / 30f;
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Every frame lasts a fixed step of 1/30 second here, so unscaled time and
        /// realtimeSinceStartup advance by that step each frame. In Unity, frame times vary and
        /// real time follows the clock.
        /// </summary>
        public static float unscaledDeltaTime { get { return step; } }
        /// <summary>
        /// In Unity, fixedDeltaTime is a separate setting and FixedUpdate may run zero or several
        /// times a frame. Here it equals deltaTime, timeScale included, and FixedUpdate runs once
        /// per frame.
        /// </summary>
        public static float fixedDeltaTime { get { return deltaTime; } }
        public static float time { get { return (float)now; } }
        public static float unscaledTime { get { return (float)realNow; } }
        public static float realtimeSinceStartup { get { return (float)realNow; } }
        public static int frameCount { get; internal set; }
    }

    internal static class Engine
    {
        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnGUI;
            public bool updates;
        }

        internal static List<GameObject> roots = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Object> destroyQueue = new List<Object>();
        static List<KeyValuePair<Object, double>> delayedDestroy = new List<KeyValuePair<Object, double>>();
        static List<AsyncOperation> loading = new List<AsyncOperation>();
        static Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        static List<Type> filling = new List<Type>();
        static string pendingScene;
        internal static string activeScene = "";
        internal static List<KeyValuePair<Func<string, bool>, Action<string>>> scenes = new List<KeyValuePair<Func<string, bool>, Action<string>>>();

        // ---- the frame ----

        internal static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = Time.step * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.realNow += Time.step;
            RunStarts();
            MonoBehaviour[] all = behaviours.ToArray();
            Phase(all, m => m.FixedUpdate);
            Phase(all, m => m.Update);
            RunCoroutines();
            Phase(all, m => m.LateUpdate);
            Phase(all, m => m.OnGUI);
            EndOfFrame();
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.m_Destroyed && b.m_Enabled && b.awakened && b.m_GameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 8; pass++)
            {
                MonoBehaviour[] pending = behaviours.Where(b => b.pendingStart).ToArray();
                if (pending.Length == 0) return;
                foreach (MonoBehaviour b in pending)
                {
                    if (!b.pendingStart || !Live(b) || b.m_GameObject.pendingDestroy) continue;
                    b.pendingStart = false;
                    b.started = true;
                    object r = Call(b, b.messages.Start);
                    if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
                }
            }
        }

        /// <summary>Behaviours added during the frame are not started yet, so one snapshot serves every phase.</summary>
        static void Phase(MonoBehaviour[] all, Func<Messages, MethodInfo> pick)
        {
            foreach (MonoBehaviour b in all)
            {
                if (!b.messages.updates || !b.started) continue;
                MethodInfo m = pick(b.messages);
                if (m != null && Live(b)) Call(b, m);
            }
        }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, double> d in delayedDestroy.ToArray())
            {
                if (Time.now >= d.Value)
                {
                    delayedDestroy.Remove(d);
                    Destroy(d.Key, 0);
                }
            }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            foreach (AsyncOperation op in loading.ToArray())
            {
                // Unity's progress follows the real load; here it climbs a fixed 0.05 per frame,
                // so it reaches the 0.9 cap after about eighteen frames and then waits for
                // allowSceneActivation.
                op.progress = Math.Min(0.9f, op.progress + 0.05f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    loading.Remove(op);
                    pendingScene = op.sceneName;
                    op.progress = 1;
                    op.isDone = true;
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        internal static object Call(MonoBehaviour b, MethodInfo m, params object[] args)
        {
            if (m == null) return null;
            try
            {
                return m.Invoke(b, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return null;
        }

        internal static bool CallByName(MonoBehaviour b, string name, object value)
        {
            for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) { Call(b, m); return true; }
                    if (ps.Length == 1) { Call(b, m, value); return true; }
                }
            }
            return false;
        }

        static MethodInfo FindMessage(Type type, string name, params Type[] args)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                if (m != null) return m;
            }
            return null;
        }

        static Messages MessagesOf(Type type)
        {
            Messages m;
            if (messageCache.TryGetValue(type, out m)) return m;
            m = new Messages
            {
                Awake = FindMessage(type, "Awake"),
                OnEnable = FindMessage(type, "OnEnable"),
                Start = FindMessage(type, "Start"),
                Update = FindMessage(type, "Update"),
                FixedUpdate = FindMessage(type, "FixedUpdate"),
                LateUpdate = FindMessage(type, "LateUpdate"),
                OnDisable = FindMessage(type, "OnDisable"),
                OnDestroy = FindMessage(type, "OnDestroy"),
                OnGUI = FindMessage(type, "OnGUI"),
            };
            m.updates = m.Update != null || m.FixedUpdate != null || m.LateUpdate != null || m.OnGUI != null;
            messageCache[type] = m;
            return m;
        }

        // ---- lifecycle ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.components.Add(c);
            FillPlaceholders(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                b.messages = MessagesOf(type);
                behaviours.Add(b);
                if (go.activeInHierarchy) Awaken(b);
            }
            return c;
        }

        static void Awaken(MonoBehaviour b)
        {
            b.awakened = true;
            Call(b, b.messages.Awake);
            Enable(b);
        }

        static void Enable(MonoBehaviour b)
        {
            if (b.live || !b.m_Enabled || b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
            b.live = true;
            if (!b.started) b.pendingStart = true;
            Call(b, b.messages.OnEnable);
        }

        static void Disable(MonoBehaviour b)
        {
            if (!b.live) return;
            b.live = false;
            Call(b, b.messages.OnDisable);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (!b.awakened || !b.m_GameObject.activeInHierarchy) return;
            if (b.m_Enabled) Enable(b);
            else Disable(b);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_Active == value) return;
            bool was = go.activeInHierarchy;
            go.m_Active = value;
            HierarchyChanged(go, was);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_Destroyed) continue;
                if (!b.awakened) Awaken(b);
                else Enable(b);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (child.m_GameObject.m_Active) Activate(child.m_GameObject);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null) continue;
                StopCoroutines(b, x => true);
                Disable(b);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.m_GameObject.m_Active) Deactivate(child.m_GameObject);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (t > 0)
            {
                delayedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
                return;
            }
            if (destroyQueue.Contains(obj)) return;
            destroyQueue.Add(obj);
            GameObject go = obj as GameObject;
            if (go != null) MarkPending(go);
        }

        static void MarkPending(GameObject go)
        {
            go.pendingDestroy = true;
            foreach (Transform child in go.transform.m_Children) MarkPending(child.m_GameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                Transform p = go.transform.m_Parent;
                if (!ReferenceEquals(p, null)) p.m_Children.Remove(go.transform);
                roots.Remove(go);
                return;
            }
            Component c = obj as Component;
            if (c is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
                return;
            }
            if (c != null)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null)
                {
                    StopCoroutines(b, x => true);
                    Disable(b);
                    if (b.awakened) Call(b, b.messages.OnDestroy);
                    behaviours.Remove(b);
                }
                c.m_GameObject.components.Remove(c);
            }
            obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.awakened && !b.m_Destroyed) Call(b, b.messages.OnDestroy);
            }
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            foreach (Component c in go.components)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null) behaviours.Remove(b);
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
        }

        internal static void Keep(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.m_GameObject.keep = true;
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Walk(r, all);
            return all;
        }

        static void Walk(GameObject go, List<GameObject> all)
        {
            if (!go.m_Active || go.m_Destroyed) return;
            all.Add(go);
            foreach (Transform c in go.transform.m_Children) Walk(c.m_GameObject, all);
        }

        internal static string PathOf(GameObject go)
        {
            Transform p = go.transform.m_Parent;
            return ReferenceEquals(p, null) ? go.name : PathOf(p.m_GameObject) + "/" + go.name;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { routine = routine, owner = owner, methodName = methodName };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static IEnumerator CoroutineByName(MonoBehaviour b, string name, object value)
        {
            for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                    int n = m.GetParameters().Length;
                    if (n > 1) continue;
                    return (IEnumerator)m.Invoke(b, n == 0 ? null : new[] { value });
                }
            }
            return null;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner && which(co)) co.done = true;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogException(e);
                return;
            }
            object y = co.routine.Current;
            co.waitFrame = Time.frameCount + 1;
            co.waitUntil = -1;
            co.waitFor = null;
            if (y is WaitForSeconds) co.waitUntil = Time.now + ((WaitForSeconds)y).seconds - 1e-6;
            else if (y is Coroutine || y is AsyncOperation) co.waitFor = y;
            else if (y is IEnumerator) co.waitFor = StartCoroutine(co.owner, (IEnumerator)y, null);
        }

        static bool Waiting(Coroutine co)
        {
            if (Time.frameCount < co.waitFrame || (co.waitUntil >= 0 && Time.now < co.waitUntil)) return true;
            Coroutine c = co.waitFor as Coroutine;
            if (c != null) return !c.done;
            AsyncOperation op = co.waitFor as AsyncOperation;
            return op != null && !op.isDone;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || Waiting(co)) continue;
                if (co.owner.m_Destroyed || !co.owner.m_GameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- scenes ----

        internal static void RequestLoad(string name) { pendingScene = name; }

        internal static AsyncOperation LoadAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name };
            loading.Add(op);
            return op;
        }

        static void LoadNow(string name)
        {
            Action<string> build = null;
            foreach (KeyValuePair<Func<string, bool>, Action<string>> s in scenes)
                if (s.Key(name)) { build = s.Value; break; }
            if (build == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject r in roots.ToArray())
                if (!r.keep) DestroyNow(r);
            activeScene = name;
            build(name);
        }

        // ---- Instantiate: a deep copy of the hierarchy ----

        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            copy.building = false;
            if (ReferenceEquals(parent, null)) roots.Add(copy);
            else
            {
                copy.transform.m_Parent = parent;
                parent.m_Children.Add(copy.transform);
            }
            if (copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_Active = src.m_Active;
            map[src] = go;
            Transform t = go.transform, st = src.transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                go.components.Add(nc);
                map[c] = nc;
                MonoBehaviour b = nc as MonoBehaviour;
                if (b != null)
                {
                    b.messages = MessagesOf(b.GetType());
                    behaviours.Add(b);
                }
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cc = CopyTree(child.m_GameObject, map);
                cc.building = false;
                cc.transform.m_Parent = t;
                t.m_Children.Add(cc.transform);
            }
            return go;
        }

        /// <summary>Engine components copy all their state; scripts copy what Unity serializes:
        /// public fields and [SerializeField] ones.</summary>
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array a = v as Array;
            if (a != null)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(vt);
                foreach (object e in (IList)v) nl.Add(CopyValue(e, map));
                return nl;
            }
            Events.UnityEventBase ev = v as Events.UnityEventBase;
            if (ev != null) return ev.CopyPersistent(x => CopyValue(x, map));
            // Any other reference value, such as an instance of a [Serializable] class, is shared
            // between original and copy here, whereas Unity's Instantiate gives the copy its own
            // instance.
            return v;
        }

        // ---- placeholders: what a scene holds for a reference the start left unset ----

        static void FillPlaceholders(Component c)
        {
            Type type = c.GetType();
            if (!(c is MonoBehaviour) || (type.Namespace != null && type.Namespace.StartsWith("UnityEngine"))) return;
            if (filling.Contains(type)) return;
            filling.Add(type);
            try
            {
                List<Type> chain = new List<Type>();
                for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType) chain.Insert(0, t);
                Transform container = c.transform;
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(HideInInspector), false)) continue;
                        // Unity leaves an unset public reference null, also after AddComponent.
                        // Here it is filled with a new object named after the field and parented
                        // under a holder, or with a new asset instance, wherever Placeholder can
                        // build one.
                        if (f.GetValue(c) == null)
                        {
                            Object p = Placeholder(f.FieldType, f.Name, container);
                            if (!ReferenceEquals(p, null)) f.SetValue(c, p);
                        }
                        if (f.Name == "UIGameObject" && f.GetValue(c) is GameObject) container = ((GameObject)f.GetValue(c)).transform;
                    }
                }
            }
            finally
            {
                filling.Remove(type);
            }
        }

        static Object Placeholder(Type type, string name, Transform container)
        {
            if (type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters))
            {
                if (filling.Contains(type)) return null;
                GameObject holder = new GameObject(name + "_box");
                holder.transform.SetParent(container, false);
                GameObject go = new GameObject(name);
                go.transform.SetParent(holder.transform, false);
                if (type == typeof(GameObject)) return go;
                if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
                return go.AddComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                Object o = (Object)Activator.CreateInstance(type);
                o.name = name;
                return o;
            }
            return null;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        string m_Name;
        internal Scene(string name) { m_Name = name; }
        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadAsync(sceneName); }
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
    }
}
