// A stand-in for the Unity engine: objects, components, transforms and the frame loop that runs
// the scripts' messages. The Engine class is the host's side (the example and the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => o is null || o.destroyed;
        /// <summary>A destroyed object equals null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original) => Engine.Copy(original, null, null);
        /// <summary>The copy keeps the original's local place under the new parent.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Copy(original, parent, null);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Copy(original, null, (position, rotation));

        /// <summary>Done at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj) Engine.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        /// <summary>
        /// For a child object this stub keeps its topmost ancestor, while Unity keeps nothing and
        /// warns that only root objects can be kept.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            Transform root = g.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.kept = true;
        }
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => type.IsInstanceOfType(c)).ToArray<Object>();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            c.OnAdded();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;

        /// <summary>
        /// Deactivating calls no OnDisable in this stub, unlike Unity; only activation wakes
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Engine.Serialize(c);
            Attach(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        /// <summary>This object's and its active children's components.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform)
                if (child.gameObject.activeInHierarchy) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        /// <summary>Calls the method on every script of the object: how the host delivers contacts and clicks.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method no script has is skipped silently here, whereas Unity's SendMessage logs an
            // error when there is no receiver.
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>()) Engine.Call(mb, methodName, value);
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        /// <summary>
        /// A tag that is not defined gives null or an empty array in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        /// <summary>UI graphics sit on a RectTransform, which takes the place of the plain one.</summary>
        internal void UseRectTransform()
        {
            if (transform is RectTransform) return;
            RectTransform rect = new RectTransform();
            rect.CopyPlace(transform);
            components[components.IndexOf(transform)] = rect;
            rect.gameObject = this;
            transform.destroyed = true;
            transform = rect;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal virtual void OnAdded() { }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled calls no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
    }

    public class Transform : Component, IEnumerable
    {
        Quaternion localRotationField = Quaternion.identity;
        [NonSerialized] Transform parentField;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get => localRotationField; set => localRotationField = value.Normalized(); }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale;
                Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value.Normalized();
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        /// <summary>Setting the parent keeps the world place, as in the engine.</summary>
        public Transform parent
        {
            get => parentField;
            // World position and rotation are kept, but localScale is not changed, whereas Unity
            // also adjusts it to keep the world scale.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParentKeepingLocal(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetParentKeepingLocal(Transform value)
        {
            parentField?.children.Remove(this);
            parentField = value;
            value?.children.Add(this);
        }

        internal void CopyPlace(Transform from)
        {
            localPosition = from.localPosition;
            localRotationField = from.localRotationField;
            localScale = from.localScale;
            if (from.parentField != null)
                from.parentField.children[from.parentField.children.IndexOf(from)] = this;
            parentField = from.parentField;
            children = from.children;
            foreach (Transform child in children) child.parentField = this;
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) =>
            rotation = Quaternion.LookRotation(worldPosition - position, new Vector3(0, 1, 0));

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    /// <summary>The host's side: runs frames, holds input, assets and the platform, and resets it all.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static string pendingScene;

        public static readonly HashSet<string> HeldButtons = new HashSet<string>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        /// <summary>A left click during the next frame, at MousePosition.</summary>
        public static bool MouseClicked;
        public static Vector3 MousePosition;
        public static Touch[] Touches = new Touch[0];
        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool QuitRequested;
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers what Resources.Load finds under the path; a GameObject leaves the scene to become an asset.</summary>
        public static void AddAsset(string path, Object asset)
        {
            assets[path] = asset;
            void Leave(Transform t)
            {
                objects.Remove(t.gameObject);
                foreach (Transform child in t) Leave(child);
            }
            if (asset is GameObject g) Leave(g.transform);
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

        public static void Reset()
        {
            objects.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            HeldButtons.Clear();
            Axes.Clear();
            MouseClicked = false;
            MousePosition = Vector3.zero;
            Touches = new Touch[0];
            assets.Clear();
            QuitRequested = false;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Screen.Reset();
            QualitySettings.SetQualityLevel(0);
            Application.platform = RuntimePlatform.LinuxPlayer;
            SceneManagement.SceneManager.Reset();
            Random.Source = new System.Random(1);
        }

        /// <summary>One frame: Starts, FixedUpdate, bodies moved, Update, LateUpdate, OnGUI, then destroys, a screen switch and a scene load.</summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.Advance(deltaTime);
            // A script enabled during the frame runs its Start and first Update no earlier than the next one.
            List<MonoBehaviour> running = Live().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(Runs).ToList();
            Run(running, null);
            // FixedUpdate runs exactly once per frame whatever the deltaTime, whereas Unity runs
            // it zero or more times at its fixed step.
            Run(running, "FixedUpdate");
            // Bodies only move by their velocity here: no gravity, drag or collisions, unlike
            // Unity's Rigidbody.
            foreach (GameObject g in Live())
                foreach (Rigidbody body in g.GetComponents<Rigidbody>())
                    if (g.activeInHierarchy) g.transform.position += body.velocity * Time.deltaTime;
            Run(running, "Update");
            Run(running, "LateUpdate");
            // OnGUI runs once per frame, whereas Unity calls it for each GUI event, usually
            // several times a frame.
            Run(running, "OnGUI");
            MouseClicked = false;
            FlushDestroys();
            Screen.Apply();
            if (pendingScene != null) SceneManagement.SceneManager.Load();
        }

        static void Run(List<MonoBehaviour> running, string message)
        {
            foreach (MonoBehaviour mb in running)
            {
                if (!Runs(mb)) continue;
                if (!mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                    if (!Runs(mb)) continue;
                }
                if (message != null) Call(mb, message);
            }
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && !mb.gameObject.destroyed && mb.enabled && mb.gameObject.activeInHierarchy
            && !pendingDestroy.Contains(mb) && !pendingDestroy.Contains(mb.gameObject);

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message method by name, private or public; an exception is written to standard error.</summary>
        internal static void Call(MonoBehaviour mb, string name, object value = null)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = method;
            }
            if (method == null) return;
            try
            {
                // A message that returns IEnumerator is called but its enumerator is dropped, so
                // none of its body runs; Unity runs an IEnumerator Start as a coroutine.
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>As the engine's serializer does, a script's public arrays, lists, strings and serializable classes start empty, never null.</summary>
        internal static void Serialize(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.GetValue(c) != null || f.DeclaringType.Assembly == typeof(Component).Assembly) continue;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute), false) && t.IsClass && !typeof(Object).IsAssignableFrom(t))
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToList())
                if (!c.destroyed) Wake(c);
            foreach (Transform child in g.transform)
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                List<Object> now = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (Object o in now) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            // Destroying a Transform is ignored silently here, whereas Unity logs an error.
            if (o is null || o.destroyed || o is Transform) return;
            if (o is GameObject g)
            {
                g.destroyed = true;
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                foreach (Component c in g.components.ToList()) Unload(c);
                g.transform.SetParentKeepingLocal(null);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                Unload(c);
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        static void Unload(Component c)
        {
            c.destroyed = true;
            // OnDestroy comes without a prior OnDisable in this stub, while Unity calls OnDisable
            // first.
            if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
        }

        /// <summary>Instantiate: copies the object with its children and components.</summary>
        internal static GameObject Copy(GameObject original, Transform parent, (Vector3, Quaternion)? place)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParentKeepingLocal(parent);
            else
            {
                copy.transform.position = original.transform.position;
                copy.transform.rotation = original.transform.rotation;
            }
            if (place.HasValue)
            {
                copy.transform.position = place.Value.Item1;
                copy.transform.rotation = place.Value.Item2;
            }
            if (copy.activeInHierarchy) Activate(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { activeSelf = original.activeSelf, tag = original.tag };
            if (original.transform is RectTransform) copy.UseRectTransform();
            map[original] = copy;
            foreach (Component c in original.components)
            {
                if (c.destroyed) continue;
                Component made = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in original.transform)
                CopyTree(child.gameObject, map).transform.SetParentKeepingLocal(copy.transform);
            return copy;
        }

        /// <summary>
        /// The engine's own components copy all their state; scripts copy their public fields, the
        /// rest starting afresh. References into the copied hierarchy point at the copies.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private script fields are skipped even when marked SerializeField, which
                    // Unity's Instantiate copies; Remap also hands serializable class objects over
                    // by reference, where Unity gives the copy its own.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || !f.IsPublic && t.Assembly != typeof(Component).Assembly) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array made = (Array)array.Clone();
                for (int i = 0; i < made.Length; i++) made.SetValue(Remap(made.GetValue(i), map), i);
                return made;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList made = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) made.Add(Remap(item, map));
                return made;
            }
            return value;
        }
    }
}
