// Stand-in for the Unity engine's core (UnityEngine): objects, components, the transform hierarchy,
// Instantiate and Destroy, coroutines, and the frame loop that the engine's player runs (here the
// host calls Engine.Frame). No renderer, no editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        [NonSerialized] internal int id = ++count;
        internal string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Clone(original, null);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent);
        }

        /// <summary>Destroys an object or a single component at the frame's end, or t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj) Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Engine.gameTime + t));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.ActiveObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here, and the tag searches simply find no match for an
        /// unknown one, unlike Unity, which throws for a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelfValue = true;
        internal List<Component> components = new List<Component>();
        internal Transform transformValue;

        GameObject() { }
        public GameObject(string name)
        {
            objectName = name;
            transformValue = (Transform)AddComponent(typeof(Transform));
            Engine.roots.Add(this);
        }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && (transform.parentValue == null || transform.parentValue.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } }

        /// <summary>Deactivating stops the behaviours below, coroutines included.</summary>
        public void SetActive(bool value)
        {
            // Unlike Unity, neither deactivating nor activating calls OnDisable or OnEnable here;
            // deactivation only stops coroutines.
            activeSelfValue = value;
            if (!value)
                foreach (MonoBehaviour b in GetComponentsInTree<MonoBehaviour>()) b.StopAllCoroutines();
        }

        internal IEnumerable<T> GetComponentsInTree<T>()
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInTree<T>()));
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            if (type == typeof(RectTransform))
                return EnsureRectTransform();
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            return c;
        }

        // UI objects carry a RectTransform in place of the plain Transform.
        RectTransform EnsureRectTransform()
        {
            Transform old = transform;
            if (old is RectTransform) return (RectTransform)old;
            RectTransform rect = new RectTransform { owner = this, localPositionValue = old.localPositionValue, localRotationValue = old.localRotationValue, localScale = old.localScale };
            rect.children = old.children;
            foreach (Transform child in rect.children) child.parentValue = rect;
            rect.parentValue = old.parentValue;
            if (old.parentValue != null) old.parentValue.children[old.parentValue.children.IndexOf(old)] = rect;
            components[0] = rect;
            transformValue = rect;
            return rect;
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // The options argument is ignored: with RequireReceiver Unity logs an error when no
            // method takes the message, while this stub stays silent.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Engine.FindMethod(b.GetType(), methodName, 1);
                if (m != null) m.Invoke(b, new[] { value });
            }
        }

        public static GameObject Find(string name)
        {
            // Only a whole name matches here, whereas Unity's GameObject.Find also takes a path
            // such as "Parent/Child" and walks down the hierarchy.
            return Engine.ActiveObjects().FirstOrDefault(g => g.name == name);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.ActiveObjects().FirstOrDefault(g => g.tag == tag);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.ActiveObjects().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
        [NonSerialized] internal List<Routine> routines = new List<Routine>();

        /// <summary>
        /// Unity's StartCoroutine returns a Coroutine that can be yielded on or stopped; this one
        /// returns nothing.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { body = routine };
            routines.Add(r);
            r.Step();
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName, 0).Invoke(this, null));
        }

        public void StopAllCoroutines() { routines.Clear(); }
    }

    internal class Routine
    {
        internal IEnumerator body;
        internal int frame;
        internal double resumeAt;
        internal bool done;

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits game time.</summary>
        internal void Step()
        {
            frame = Time.frameCount;
            done = !body.MoveNext();
            // Any yield other than WaitForSeconds, a nested IEnumerator included, resumes on the
            // next frame here, while Unity waits for a nested coroutine to finish.
            WaitForSeconds wait = body.Current as WaitForSeconds;
            resumeAt = wait == null ? 0 : Engine.gameTime + wait.seconds;
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Transform parentValue;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPositionValue;
        internal Quaternion localRotationValue = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetParent(Transform value)
        {
            if (parentValue != null) parentValue.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentValue = value;
            if (value != null) value.children.Add(this);
            else Engine.roots.Add(gameObject);
        }

        public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }

        public Vector3 position
        {
            // Parent scale is ignored: world position is the parent's position plus its rotated
            // local offset, whereas Unity also scales the offset by the parent's scale.
            get { return parentValue == null ? localPositionValue : parentValue.position + parentValue.rotation * localPositionValue; }
            set { localPositionValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position); }
        }
        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void Rotate(Vector3 eulers) { localRotationValue = localRotationValue * Quaternion.Euler(eulers); }
        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only a direct child with that exact name is found; Unity's Transform.Find also accepts a
        /// path through grandchildren.
        /// </summary>
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }

    /// <summary>
    /// The player loop: what the engine's player does each frame. The host calls Frame or Run.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static double gameTime;
        internal static Action pendingLoad;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Every object of the scene, active or not.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            return roots.ToList().SelectMany(r => Tree(r.transform)).Select(t => t.gameObject);
        }
        static IEnumerable<Transform> Tree(Transform t)
        {
            return new[] { t }.Concat(t.children.ToList().SelectMany(Tree));
        }
        public static IEnumerable<GameObject> ActiveObjects() { return AllObjects().Where(g => g.activeInHierarchy); }

        /// <summary>Takes an object out of the scene, as a prefab asset that Instantiate copies into it.</summary>
        public static T Prefab<T>(T obj) where T : Object
        {
            roots.Remove(obj as GameObject ?? ((Component)(Object)obj).gameObject);
            return obj;
        }

        /// <summary>Runs frames of 1/30 s for the given game seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 30); i++) Frame(1f / 30);
        }

        /// <summary>
        /// A frame here only calls Start and Update, moves rigidbodies, sends trigger entries and
        /// steps coroutines; Unity also calls Awake, OnEnable, FixedUpdate and LateUpdate, none of
        /// which runs in this stub.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            gameTime += Time.deltaTime;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            // Bodies move by velocity alone, with no gravity or collision response, whereas a
            // Unity Rigidbody falls under gravity by default.
            foreach (Rigidbody body in ActiveObjects().Select(g => g.GetComponent<Rigidbody>()).Where(r => r))
                body.transform.position += body.velocity * Time.deltaTime;
            Triggers();
            foreach (MonoBehaviour b in behaviours) Call(b, "Update");
            foreach (MonoBehaviour b in Behaviours())
            {
                foreach (Routine r in b.routines.ToList())
                    if (r.frame < Time.frameCount && gameTime >= r.resumeAt && b.routines.Contains(r) && !b.destroyed && b.gameObject.activeInHierarchy)
                        r.Step();
                b.routines.RemoveAll(r => r.done);
            }
            foreach (var entry in destroyQueue.Where(e => e.Value <= gameTime).ToList())
            {
                destroyQueue.Remove(entry);
                Kill(entry.Key);
            }
            Action load = pendingLoad;
            pendingLoad = null;
            if (load != null) load();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }
        static bool Runs(Behaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

        static void Call(MonoBehaviour b, string method)
        {
            if (!Runs(b)) return;
            MethodInfo m = FindMethod(b.GetType(), method, 0);
            if (m != null) m.Invoke(b, null);
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                methods[key] = found;
            }
            return found;
        }

        // OnTriggerEnter reaches both objects when an enabled trigger first overlaps another collider.
        static void Triggers()
        {
            // Only OnTriggerEnter is sent, and neither object needs a Rigidbody; Unity also sends
            // OnTriggerStay and OnTriggerExit and needs a Rigidbody on one of the two.
            List<Collider> colliders = Physics.Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b)) now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
            {
                Send(pair.Item1, pair.Item2);
                Send(pair.Item2, pair.Item1);
            }
            touching = now;
        }
        static void Send(Collider to, Collider other)
        {
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = FindMethod(b.GetType(), "OnTriggerEnter", 1);
                if (m != null && Runs(b) && to.enabled) m.Invoke(b, new object[] { other });
            }
        }

        static void Kill(Object obj)
        {
            if (!obj) return;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject g = (GameObject)obj;
            foreach (Transform t in Tree(g.transform).ToList())
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(x => x.destroyed = true);
            }
            if (g.transform.parentValue != null) g.transform.parentValue.children.Remove(g.transform);
            roots.Remove(g);
        }

        /// <summary>Unloads every object of the scene.</summary>
        internal static void Clear()
        {
            roots.ToList().ForEach(Kill);
            destroyQueue.Clear();
            touching.Clear();
            pendingLoad = null;
        }

        // A deep copy of the hierarchy; references into the original point at the copies. As in the
        // engine, a game script's private fields are not copied.
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            foreach (Transform t in Tree(source.transform))
            {
                map[t.gameObject] = Activator.CreateInstance(typeof(GameObject), true);
                foreach (Component c in t.gameObject.components) map[c] = Activator.CreateInstance(c.GetType(), true);
            }
            foreach (var pair in map.ToList()) CopyFields(pair.Key, pair.Value, map);
            GameObject copy = (GameObject)map[source];
            copy.objectName = source.name + "(Clone)";
            copy.transform.parentValue = null;
            if (parent == null) roots.Add(copy);
            else
            {
                copy.transform.parentValue = parent;
                parent.children.Add(copy.transform);
            }
            return (T)map[original];
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
                        f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value is Delegate || value.GetType().IsValueType) return value;
            if (value is Object) return map.TryGetValue(value, out object mapped) ? mapped : value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
                return copy;
            }
            object result = Activator.CreateInstance(value.GetType(), true);
            // Dictionaries and plain objects are deep-copied into the clone here, whereas Unity's
            // serializer skips dictionaries, so a copy made by Unity would not carry their
            // entries.
            if (value is IDictionary dictionary)
                foreach (DictionaryEntry e in dictionary) ((IDictionary)result)[e.Key] = Copy(e.Value, map);
            else if (value is IList list)
                foreach (object item in list) ((IList)result).Add(Copy(item, map));
            else CopyFields(value, result, map);
            return result;
        }
    }
}
