// Stand-in for Unity's player loop: not Unity. It keeps the objects, loads the scenes that the host
// registers, runs one frame at a time (scene load, Start, FixedUpdate, physics, Update, invokes and
// coroutines, animator events, end-of-frame coroutines, destroys) and sends the messages by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const string KeptScene = "DontDestroyOnLoad";
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<GameObject> toDestroy = new List<GameObject>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;
        private static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();
        private static bool prefabMode;

        internal static string activeScene = "";
        internal static string buildingScene;
        internal static int frameCount;

        public static bool Building => buildingScene != null || prefabMode;
        public static bool QuitRequested { get; internal set; }
        internal static string SceneForNewObjects => buildingScene ?? activeScene;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
            public float rate;
        }

        #region Host
        public static void RegisterScene(string name, Action build) => builders[name] = build;

        public static bool HasScene(string name) => builders.ContainsKey(name);

        /// <summary>Builds a prefab: objects made inside <paramref name="build"/> belong to no scene.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            bool wasPrefabMode = prefabMode;
            prefabMode = true;
            GameObject root = new GameObject(name) { isPrefab = true };
            build(root);
            prefabMode = wasPrefabMode;
            return root;
        }

        /// <summary>The roots of the loaded scenes, kept ones first, in creation order.</summary>
        public static IEnumerable<GameObject> Roots() =>
            LiveObjects().Where(go => go.transform.parent == null)
                .OrderBy(go => go.sceneName == KeptScene ? 0 : 1).ThenBy(go => go.id);

        public static void Frame()
        {
            frameCount++;
            if (pendingScene != null)
            {
                LoadNow();
            }
            // Each frame advances time by a fixed 1/60 second times timeScale, however long the
            // frame really took, whereas Unity measures deltaTime from the real duration of the
            // frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (Behaviour b in Behaviours())
            {
                if (b.live && !b.started && !b.pendingDestroy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // FixedUpdate and the physics step run exactly once per frame, and not at all while
            // timeScale is zero, whereas Unity runs them zero or more times per frame to keep pace
            // with its fixed timestep.
            if (Time.timeScale > 0)
            {
                foreach (Behaviour b in Behaviours())
                {
                    if (b.live && b.started)
                    {
                        Call(b, "FixedUpdate");
                    }
                }
                Physics2D.Step();
            }
            foreach (Behaviour b in Behaviours())
            {
                if (b.live && b.started)
                {
                    Call(b, "Update");
                }
            }
            RunInvokes();
            RunCoroutines(false);
            Animator.RunEvents();
            RunCoroutines(true);
            foreach (GameObject go in toDestroy.ToArray())
            {
                DestroyNow(go);
            }
            toDestroy.Clear();
            Input.EndFrame();
        }
        #endregion

        #region Scenes
        internal static void RequestLoad(string name, AsyncOperation operation)
        {
            pendingScene = name;
            if (operation != null)
            {
                pendingOperations.Add(operation);
            }
        }

        private static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject root in Roots().ToArray())
            {
                if (root.sceneName != KeptScene)
                {
                    DestroyNow(root);
                }
            }
            activeScene = name;
            buildingScene = name;
            try
            {
                build();
            }
            finally
            {
                buildingScene = null;
            }
            foreach (GameObject go in LiveObjects().Where(go => go.Root.sceneName == name).ToArray())
            {
                if (go.InWorld && go.activeInHierarchy)
                {
                    Activate(go, false);
                }
            }
            foreach (AsyncOperation operation in pendingOperations)
            {
                operation.progress = 1f;
            }
            pendingOperations.Clear();
        }
        #endregion

        #region Objects
        internal static IEnumerable<GameObject> LiveObjects() =>
            objects.Where(go => !go.destroyed && !go.pendingDestroy && !go.Root.isPrefab).ToArray();

        private static IEnumerable<Behaviour> Behaviours() =>
            LiveObjects().SelectMany(go => go.components.OfType<Behaviour>()).ToArray();

        internal static List<T> FindAll<T>() where T : Object
        {
            var found = new List<T>();
            // As in Unity, an object given to Destroy is still found until the frame ends.
            foreach (GameObject go in objects.Where(go => go.InWorld).ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T asT)
                {
                    found.Add(asT);
                }
                found.AddRange(go.components.OfType<T>().Where(c => !c.destroyed));
            }
            return found;
        }

        internal static bool IsUIType(Type type) =>
            type.Namespace == "UnityEngine.UI" || type.Namespace == "TMPro" ||
            typeof(CanvasGroup).IsAssignableFrom(type) || typeof(Canvas).IsAssignableFrom(type);

        internal static void AwakeComponent(Component component)
        {
            if (component is Behaviour b && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Enable(b);
                }
            }
        }

        /// <summary>Awake (first time) and OnEnable for an object that became active, and its active children.</summary>
        internal static void Activate(GameObject go, bool children)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy || go.destroyed)
                {
                    return;
                }
                if (c is Behaviour b && !b.destroyed)
                {
                    if (!b.awoken)
                    {
                        AwakeComponent(b);
                    }
                    else if (b.enabledFlag && !b.live)
                    {
                        Enable(b);
                    }
                }
            }
            if (children)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    if (child.gameObject.activeSelf)
                    {
                        Activate(child.gameObject, true);
                    }
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.live)
                {
                    Disable(b);
                }
            }
            coroutines.ForEach(co => { if (co.owner.gameObject == go) co.done = true; });
            foreach (Transform child in go.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static void Enable(Behaviour b)
        {
            b.live = true;
            Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            b.live = false;
            Call(b, "OnDisable");
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                if (!go.destroyed && !go.pendingDestroy)
                {
                    MarkPending(go);
                    toDestroy.Add(go);
                }
            }
            else if (obj is Component c && !c.destroyed)
            {
                // The component is disabled, given OnDestroy and removed from its object at once,
                // whereas Unity defers the destruction of a component, like that of a GameObject,
                // until the end of the current frame.
                if (c is Behaviour b && b.live)
                {
                    Disable(b);
                }
                if (c is Behaviour awake && awake.awoken)
                {
                    Call(awake, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        private static void MarkPending(GameObject go)
        {
            go.pendingDestroy = true;
            go.components.ForEach(c => c.pendingDestroy = true);
            foreach (Transform child in go.transform.children)
            {
                MarkPending(child.gameObject);
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.activeInHierarchy && go.InWorld)
            {
                Deactivate(go);
            }
            DestroyTree(go);
            go.transform.parent?.children.Remove(go.transform);
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.awoken && !b.destroyed)
                {
                    Call(b, "OnDestroy");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
            coroutines.ForEach(co => { if (co.owner.gameObject == go) co.done = true; });
            invokes.RemoveAll(i => i.owner.gameObject == go);
        }
        #endregion

        #region Instantiate
        internal static T Instantiate<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            bool wasPrefabMode = prefabMode;
            prefabMode = true;
            GameObject clone = CloneTree(source, map);
            prefabMode = wasPrefabMode;
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            clone.sceneName = SceneForNewObjects;
            clone.transform.SetParentQuiet(parent);
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
            }
            if (!Building && clone.InWorld && clone.activeInHierarchy)
            {
                Activate(clone, true);
            }
            return (T)(original is Component ? map[original] : clone);
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            Type[] transformType = source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes;
            GameObject clone = new GameObject(source.name, transformType) { tag = source.tag, activeFlag = source.activeFlag };
            map[source] = clone;
            foreach (Component c in source.components)
            {
                if (c is Transform t)
                {
                    map[t] = clone.transform;
                }
                else
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.owner = clone;
                    clone.components.Add(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.SetParentQuiet(clone.transform);
            }
            return clone;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                    // Fields holding UnityEvents are skipped, so a clone keeps what its
                    // constructor and field initializers made and loses the listeners set on the
                    // original; Unity serializes UnityEvent fields and copies their persistent
                    // listeners into the clone.
                    if (!serialized || field.IsNotSerialized || field.IsInitOnly ||
                        typeof(Delegate).IsAssignableFrom(field.FieldType) ||
                        typeof(Events.UnityEventBase).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Only arrays and generic lists get fresh copies; any other reference value, such as
            // an instance of a [Serializable] class, is shared by the original and the clone,
            // whereas Unity's Instantiate gives the clone its own copy of such serialized fields.
            return value;
        }

        #endregion

        #region Messages
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && found == null && t != typeof(Behaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static void Call(Component target, string message, object argument = null)
        {
            MethodInfo method = FindMethod(target.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Sends a message to every behaviour of the object, as SendMessage does.</summary>
        internal static void Send(GameObject go, string message, object argument = null)
        {
            // A message that no behaviour has a method for is dropped without a word, whereas
            // Unity's SendMessage with its default option logs an error when there is no receiver.
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour && !c.destroyed)
                {
                    Call(c, message, argument);
                }
            }
        }
        #endregion

        #region Coroutines and invokes
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine, startFrame = frameCount };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            coroutines.ForEach(co => { if (co.owner == owner && (routine == null || co.routine == routine)) co.done = true; });
        }

        private static void Advance(Coroutine co)
        {
            co.startFrame = frameCount;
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
                Debug.LogException(e);
                co.done = true;
                return;
            }
            object current = co.routine.Current;
            co.wait = current;
            co.resumeAt = current is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (current is IEnumerator nested)
            {
                co.wait = StartCoroutine(co.owner, nested);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || (co.wait is WaitForEndOfFrame) != endOfFrame)
                {
                    continue;
                }
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                bool ready = co.wait switch
                {
                    WaitForSeconds _ => Time.time >= co.resumeAt,
                    Coroutine other => other.done,
                    AsyncOperation op => op.isDone,
                    WaitForEndOfFrame _ => true,
                    _ => co.startFrame < frameCount,
                };
                if (ready)
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
        }

        private static void RunInvokes()
        {
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.owner == null || !invokes.Contains(invocation) || Time.time < invocation.next)
                {
                    continue;
                }
                invocation.next += Mathf.Max(invocation.rate, FrameTime);
                Call(invocation.owner, invocation.method);
            }
        }
        #endregion
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeAt;
        internal int startFrame;
        internal bool done;
    }
}
