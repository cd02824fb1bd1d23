// Stand-in for Unity's engine (UnityEngine), not Unity itself: the frame loop, coroutines, circle
// trigger contacts, destroys, copies and scene loading (Engine), and EngineHost, the one class
// through which the host does what Unity has no API for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal int yieldFrame;
        internal float resumeTime;
        internal bool done;
    }

    /// <summary>
    /// What the host does that Unity has no API for: start afresh, register scene builders and
    /// Resources assets, load the first scene, feed input, run frames and read where a texture
    /// was drawn.
    /// </summary>
    public static class EngineHost
    {
        /// <summary>The exceptions the scripts threw; the engine logged each and went on, as Unity does.</summary>
        public static IReadOnlyList<Exception> Errors
        {
            get { return Engine.errors; }
        }

        /// <summary>Destroys everything and clears scenes, assets, stored data, input and time.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            Engine.destroys.Clear();
            Engine.loads.Clear();
            Engine.contacts.Clear();
            Engine.scenes.Clear();
            Engine.sceneOrder.Clear();
            Engine.errors.Clear();
            Engine.sceneName = null;
            Engine.pendingScene = null;
            Engine.frame = 0;
            Resources.assets.Clear();
            PlayerPrefs.values.Clear();
            Input.axes.Clear();
            Input.buttonsDown.Clear();
            Input.mouseDown = false;
            Input.mousePosition = Vector3.zero;
            Time.gameTime = 0f;
            Time.realTime = 0f;
            Time.frameLength = 0f;
            Time.timeScale = 1f;
            Graphics.drawnRect = new Rect();
        }

        /// <summary>Registers the builder of a scene; scene indices follow the order of registration.</summary>
        public static void AddScene(string name, Action build)
        {
            Engine.scenes[name] = build;
            Engine.sceneOrder.Add(name);
        }

        /// <summary>Marks an object as an asset (a prefab): out of the scene, kept across loads.</summary>
        public static T Asset<T>(T asset) where T : Object
        {
            if (asset is GameObject go)
            {
                go.asset = true;
            }
            return asset;
        }

        /// <summary>Registers an asset of the Resources folder under its path.</summary>
        public static void AddResource(string path, Object asset)
        {
            Resources.assets[path] = Asset(asset);
        }

        /// <summary>Loads a scene at once, as the first scene of a run.</summary>
        public static void LoadScene(string name)
        {
            Engine.LoadScene(name);
        }

        /// <summary>Holds an input axis at the value until it is set again.</summary>
        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        /// <summary>Presses a button for the next frame.</summary>
        public static void PressButton(string buttonName)
        {
            Input.buttonsDown.Add(buttonName);
        }

        /// <summary>Puts mouse button 0 down at the screen point for the next frame.</summary>
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0f);
            Input.mouseDown = true;
        }

        /// <summary>Runs frames of the given length (1/60 s by default).</summary>
        public static void Frames(int count, float seconds = 1f / 60f)
        {
            // Every frame has the same length, 1/60 s unless given, unlike Unity, whose frame
            // times follow real running time.
            for (int i = 0; i < count; i++)
            {
                Engine.Frame(seconds);
            }
        }

        /// <summary>Where the last Graphics.DrawTexture drew.</summary>
        public static Rect DrawnTexture
        {
            get { return Graphics.drawnRect; }
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < Engine.sceneOrder.Count ? Engine.sceneOrder[index] : null;
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<string> sceneOrder = new List<string>();
        internal static readonly List<Exception> errors = new List<Exception>();
        private static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneName;
        internal static string pendingScene;
        internal static int frame;
        private static bool building;

        #region Objects
        internal static bool IsAsset(GameObject go)
        {
            return go.transform.root.gameObject.asset;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(go => !go.destroyed && !IsAsset(go)).ToList();
        }

        internal static IEnumerable<Component> FindComponents(Type type)
        {
            return SceneObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).Where(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        private static IEnumerable<MonoBehaviour> Scripts()
        {
            return FindComponents(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList();
        }

        internal static void Attach(GameObject go, Component component)
        {
            component.gameObject = go;
            go.components.Add(component);
            if (component is MonoBehaviour mb)
            {
                if (building)
                {
                    pendingAwake.Add(mb);
                }
                else if (go.activeInHierarchy && !IsAsset(go))
                {
                    Awake(mb);
                }
            }
        }

        private static void Awake(MonoBehaviour mb)
        {
            if (!mb.awoken && !mb.destroyed)
            {
                mb.awoken = true;
                SendTo(mb, "Awake");
            }
        }

        internal static void AwakeHierarchy(GameObject go)
        {
            if (building || IsAsset(go) || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                Awake(mb);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                AwakeHierarchy(child.gameObject);
            }
        }

        /// <summary>
        /// Copies the hierarchy with its components' serialized field values (every field of the
        /// engine's own components), pointing references inside it at the copies.
        /// </summary>
        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(source, null, map);
            copy.name = source.name + "(Clone)";
            place?.Invoke(copy.transform);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (building)
            {
                pendingAwake.AddRange(map.Values.OfType<MonoBehaviour>());
            }
            else
            {
                AwakeHierarchy(copy);
            }
            return map[original];
        }

        private static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag };
            go.SetActiveSilently(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.rotation = source.transform.rotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                CopyObject(child.gameObject, go.transform, map);
            }
            return go;
        }

        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Any public field counts as serialized here, including types Unity does not
                    // serialize, such as Dictionary. The copy then shares that object with the
                    // original, where Unity would leave the field as the new instance sets it.
                    bool serialized = (field.IsPublic && !field.IsNotSerialized) || field.IsDefined(typeof(SerializeField), false);
                    if (engineType || serialized)
                    {
                        field.SetValue(target, Remap(field.GetValue(source), map));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                Object copy;
                return map.TryGetValue(o, out copy) ? copy : o;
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
            return value;
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj)
            {
                destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
        }

        /// <summary>Destroys at once, calling OnDestroy on the scripts that were awoken.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in go.components.ToList())
                {
                    DestroyComponent(component);
                }
                go.transform.parent?.children.Remove(go.transform);
                go.transform.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component component && !(component is Transform))
            {
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour mb && mb.awoken)
            {
                SendTo(mb, "OnDestroy");
            }
            if (!(component is Transform))
            {
                component.destroyed = true;
            }
        }
        #endregion

        #region Messages
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo method;
            if (!methods.TryGetValue((type, name), out method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        /// <summary>Calls the method; an exception is logged and the engine goes on, as Unity does.</summary>
        internal static void Invoke(MonoBehaviour target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Debug.LogException(e.InnerException);
            }
        }

        private static void SendTo(MonoBehaviour target, string name, object argument = null)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method != null)
            {
                Invoke(target, method, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                coroutine.done = true;
                return coroutine;
            }
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static bool Alive(Coroutine coroutine)
        {
            return !coroutine.done && coroutine.owner && coroutine.owner.gameObject.activeInHierarchy;
        }

        /// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
        private static void Step(Coroutine coroutine)
        {
            while (Alive(coroutine))
            {
                bool more;
                try
                {
                    more = coroutine.routine.MoveNext();
                }
                catch (Exception e)
                {
                    errors.Add(e);
                    Debug.LogException(e);
                    more = false;
                }
                if (!more)
                {
                    coroutine.done = true;
                    foreach (Coroutine parent in coroutines.Where(c => c.waitFor == coroutine && !c.done).ToList())
                    {
                        Step(parent);
                    }
                    return;
                }
                object current = coroutine.routine.Current;
                if (current is IEnumerator nested)
                {
                    current = StartCoroutine(coroutine.owner, nested);
                }
                coroutine.waitFor = current;
                coroutine.yieldFrame = frame;
                if (current is WaitForSeconds wait)
                {
                    coroutine.resumeTime = Time.time + wait.seconds;
                }
                if (!(current is Coroutine child && child.done))
                {
                    return;
                }
            }
            coroutine.done = true;
        }

        private static bool Ready(Coroutine coroutine, bool endOfFrame)
        {
            object wait = coroutine.waitFor;
            if (wait is WaitForEndOfFrame || endOfFrame)
            {
                return wait is WaitForEndOfFrame && endOfFrame;
            }
            if (wait is WaitForSeconds)
            {
                return Time.time >= coroutine.resumeTime;
            }
            if (wait is AsyncOperation operation)
            {
                return operation.isDone;
            }
            if (wait is Coroutine child)
            {
                return child.done;
            }
            return frame > coroutine.yieldFrame;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!Alive(coroutine))
                {
                    coroutine.done = true;
                }
                else if (Ready(coroutine, endOfFrame))
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }
        #endregion

        #region Frame
        /// <summary>
        /// One frame: Start, trigger contacts, Update, coroutines, OnGUI, end-of-frame coroutines,
        /// due destroys, then scene loads.
        /// </summary>
        internal static void Frame(float seconds)
        {
            // The frame sends only Start, Update, OnGUI and the trigger messages. Unlike Unity
            // there is no FixedUpdate, LateUpdate, OnEnable or OnDisable, and OnGUI runs once a
            // frame rather than once per GUI event.
            frame++;
            Time.frameLength = seconds;
            Time.realTime += seconds;
            Time.gameTime += seconds * Time.timeScale;

            List<MonoBehaviour> starting;
            while ((starting = Scripts().Where(mb => !mb.started && mb.awoken && mb.enabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour mb in starting.Where(m => !m.started && Runs(m)))
                {
                    mb.started = true;
                    SendTo(mb, "Start");
                }
            }
            Contacts();
            foreach (MonoBehaviour mb in Scripts().Where(m => m.started))
            {
                if (Runs(mb))
                {
                    SendTo(mb, "Update");
                }
            }
            RunCoroutines(false);
            foreach (MonoBehaviour mb in Scripts().Where(m => m.started))
            {
                if (Runs(mb))
                {
                    SendTo(mb, "OnGUI");
                }
            }
            RunCoroutines(true);

            foreach (KeyValuePair<Object, float> due in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(due);
                DestroyNow(due.Key);
            }

            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            foreach (AsyncOperation operation in loads.ToList())
            {
                // Progress grows by a fixed 0.3 a frame rather than following real loading: 0.3,
                // 0.6, then 0.9 after three frames. The scene loads in the first later frame where
                // activation is allowed.
                if (operation.progress < 0.9f)
                {
                    operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                }
                else if (operation.allowSceneActivation)
                {
                    loads.Remove(operation);
                    LoadScene(operation.sceneName);
                    operation.progress = 1f;
                    operation.isDone = true;
                }
            }

            Input.mouseDown = false;
            Input.buttonsDown.Clear();
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Enabled circle colliders on active objects touch when their centres are closer than the
        /// sum of their radii; both objects' scripts hear when a contact starts and when it ends.
        /// </summary>
        private static void Contacts()
        {
            // Unlike Unity, any two enabled circle colliders raise trigger messages: neither needs
            // isTrigger set or a Rigidbody2D. The test uses transform positions and raw radii,
            // ignoring scale.
            List<CircleCollider2D> colliders = FindComponents(typeof(CircleCollider2D))
                .Cast<CircleCollider2D>().Where(c => c.enabled).ToList();
            HashSet<(CircleCollider2D, CircleCollider2D)> now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject
                        && Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        now.Add(contacts.Contains((b, a)) ? (b, a) : (a, b));
                    }
                }
            }
            foreach ((CircleCollider2D a, CircleCollider2D b) in contacts.Where(p => !now.Contains(p)).ToList())
            {
                Trigger(a, b, "OnTriggerExit2D");
            }
            HashSet<(CircleCollider2D, CircleCollider2D)> before = contacts;
            contacts = now;
            foreach ((CircleCollider2D a, CircleCollider2D b) in now.Where(p => !before.Contains(p)).ToList())
            {
                Trigger(a, b, "OnTriggerEnter2D");
            }
        }

        private static void Trigger(CircleCollider2D a, CircleCollider2D b, string message)
        {
            foreach ((CircleCollider2D self, CircleCollider2D other) in new[] { (a, b), (b, a) })
            {
                if (self && other && self.gameObject.activeInHierarchy)
                {
                    foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (!mb.destroyed)
                        {
                            SendTo(mb, message, other);
                        }
                    }
                }
            }
        }

        /// <summary>Destroys all but the kept objects and builds the named scene.</summary>
        internal static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad && !o.asset).ToList())
            {
                DestroyNow(go);
            }
            sceneName = name;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (MonoBehaviour mb in pendingAwake.ToList())
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy && !IsAsset(mb.gameObject))
                {
                    Awake(mb);
                }
            }
            pendingAwake.Clear();
        }
        #endregion
    }
}
