// Stand-in for the Unity engine, not Unity's code: objects, components, prefab copies and the
// frame loop that the host runs. Positions ignore rotation and the parents' scale.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        [NonSerialized]
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies the hierarchy with its components' fields; references into the hierarchy lead to
        /// the copies, others stay. The copy is awake and in the scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(copies);

            // Only components carry fields to copy; the game objects were made by Copy.
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every field not marked NonSerialized is copied, including private ones
                        // without SerializeField, and lists and arrays stay shared with the
                        // original. Unity copies only serialized fields and gives the copy its own
                        // lists.
                        if (f.IsNotSerialized)
                            continue;
                        object value = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, value is Object o && copies.TryGetValue(o, out Object made) ? made : value);
                    }
                }
            }

            // Awake goes to every copied component, including those on inactive objects, whereas
            // Unity waits until the object is active.
            foreach (Component c in copy.GetComponentsInChildren())
                PlayerLoop.Send(c, "Awake");
            return copy;
        }

        /// <summary>
        /// Destroys the object at the end of the frame, or t seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            PlayerLoop.pending.Add((obj, Time.time + t));
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public Transform transform;

        /// <summary>Stand-in only: a prefab and its children stay out of the frame loop.</summary>
        public bool isPrefab;

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool inPrefab
        {
            get { return isPrefab || (transform.parent != null && transform.parent.gameObject.inPrefab); }
        }

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            all.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            // Awake is sent even when the object is inactive; Unity holds it until the object
            // becomes active.
            if (!inPrefab)
                PlayerLoop.Send(c, "Awake");
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal IEnumerable<Component> GetComponentsInChildren()
        {
            return components.Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren()));
        }

        /// <summary>
        /// Inactive children are searched too, while Unity skips them by default.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren().OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity also sends OnEnable or OnDisable, and Awake on first
            // activation.
            activeSelf = value;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return all.Find(g => g.tag == tag && !g.inPrefab && g.activeInHierarchy);
        }

        public static GameObject Find(string name)
        {
            return all.Find(g => g.name == name && !g.inPrefab && g.activeInHierarchy);
        }

        /// <summary>
        /// Calls the named method, private ones included, on every component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                received |= PlayerLoop.Send(c, methodName, value);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copies[this] = copy;
            copies[transform] = copy.transform;

            foreach (Component c in components.Where(c => !ReferenceEquals(c, transform)))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                copies[c] = made;
            }

            foreach (Transform child in transform.children)
                child.gameObject.Copy(copies).transform.parent = copy.transform;
            return copy;
        }

        internal void Remove()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Transform child in transform.children)
                child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    /// <summary>
    /// Has no enabled flag, so every component counts as enabled, unlike Unity's Behaviour.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool started;
    }

    public class Transform : Component
    {
        [NonSerialized]
        private Transform _parent;

        [NonSerialized]
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position;
                if (_parent != null)
                    _parent.children.Remove(this);
                _parent = value;
                if (value != null)
                    value.children.Add(this);
                position = p;
            }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(float x, float y, float z)
        {
            // Adds to the stored angles instead of composing a local-space rotation as Unity does,
            // so turns about several axes give different results.
            eulerAngles += new Vector3(x, y, z);
        }

        public void Rotate(Vector3 angles)
        {
            eulerAngles += angles;
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    /// <summary>
    /// Stand-in only: the host runs the frames. Awake runs when a component is added, Start before
    /// its first Update, Update each frame on active objects, and Destroy at the end of the frame.
    /// </summary>
    public static class PlayerLoop
    {
        internal static List<(Object obj, float at)> pending = new List<(Object, float)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            List<MonoBehaviour> live = GameObject.all.Where(g => !g.inPrefab && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour c in live.Where(c => !c.started))
            {
                c.started = true;
                Send(c, "Start");
            }
            foreach (MonoBehaviour c in live.Where(c => !c.destroyed && c.gameObject.activeInHierarchy))
                Send(c, "Update");

            Input.EndFrame();
            foreach ((Object obj, float at) entry in pending.Where(e => e.at <= Time.time).ToList())
            {
                pending.Remove(entry);
                // Neither branch sends OnDestroy, which Unity calls on each destroyed component.
                if (entry.obj is GameObject go && !go.destroyed)
                {
                    go.transform.parent = null;
                    go.Remove();
                }
                else if (entry.obj is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        /// <summary>Empties the scene, for a new one.</summary>
        public static void Clear()
        {
            GameObject.all.Clear();
            pending.Clear();
        }

        // Finds the method by name up the class chain, private ones included.
        internal static bool Send(Component c, string name, object value = null)
        {
            int count = value == null ? 0 : 1;
            if (!methods.TryGetValue((c.GetType(), name, count), out MethodInfo method))
            {
                for (Type t = c.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
                methods[(c.GetType(), name, count)] = method;
            }
            if (method == null)
                return false;

            object[] args = count == 0 ? null : new[] { Convert.ChangeType(value, method.GetParameters()[0].ParameterType) };
            method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }
}
