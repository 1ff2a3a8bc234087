// Stand-in for the Unity engine's object model: GameObjects, components, their lifecycle and the
// frame loop. No engine runs here; this holds only what the game's scripts call, so that they run
// in a plain .NET process that a host (the Player or a test) steps frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Clones the original's hierarchy; fields that point inside it point at the clone's parts.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Clone(source, null, map);
            foreach (Object o in map.Values.ToArray())
            {
                if (o is Component && !(o is Transform))
                {
                    Engine.Remap((Component)o, map);
                }
            }
            // The rotation argument is ignored in this stub, unlike Unity, which gives the clone
            // that rotation.
            copy.transform.position = position;
            if (copy.activeSelf)
            {
                Engine.Propagate(copy, true);
            }
            return (T)map[original];
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Component
        {
            return Engine.objects.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        internal bool self = true;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, unlike Unity, where a new GameObject
            // gets a plain Transform.
            transform = new RectTransform();
            transform.go = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return self; }
        }

        public bool activeInHierarchy
        {
            get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy)
            {
                Engine.Propagate(this, !was);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy)
            {
                Engine.Enable(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            // The name is compared whole in this stub, unlike Unity, which reads a name containing
            // '/' as a path down the hierarchy.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// Calls the named method, with the value, on every component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, Engine.AnyInstance);
                // A method that no component has is skipped silently in this stub, unlike Unity,
                // which by default logs an error that the message had no receiver.
                if (m != null)
                {
                    m.Invoke(c, new[] { value });
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        /// <summary>
        /// The components of this object and its active children.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return go.components.OfType<T>().Concat(transform.children.Where(t => t.go.activeSelf)
                .SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        /// <summary>
        /// Re-parenting appends this at the end of the new parent's children.
        /// </summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                bool was = go.activeInHierarchy;
                // The local position is kept, so the world position changes, in this stub, unlike
                // Unity, where setting parent keeps the world position.
                Attach(value);
                if (was != go.activeInHierarchy)
                {
                    Engine.Propagate(go, !was);
                }
            }
        }

        public Vector3 position
        {
            // Only the parents' offsets are summed in this stub, unlike Unity, where a parent's
            // rotation and scale also move a child's world position.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        internal void Attach(Transform p)
        {
            if (parentT != null)
            {
                parentT.children.Remove(this);
            }
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
            }
        }

        public int GetSiblingIndex()
        {
            return parentT == null ? 0 : parentT.children.IndexOf(this);
        }

        public void Rotate(float x, float y, float z)
        {
            eulerAngles += new Vector3(x, y, z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledNow, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.Start(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine r in Engine.routines.Where(r => r.owner == this && r.name == methodName))
            {
                r.done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.calls.Add(new Engine.Call { owner = this, name = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            foreach (Engine.Call c in Engine.calls.Where(c => c.owner == this && c.name == methodName))
            {
                c.done = true;
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal float wait;
        internal int frame;
        internal bool done;

        internal void Next()
        {
            frame = Engine.frame;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            // Only WaitForSeconds delays in this stub; any other yielded value, such as a nested
            // IEnumerator or Coroutine, waits one frame, unlike Unity, which waits for the nested
            // routine to finish.
            WaitForSeconds w = routine.Current as WaitForSeconds;
            wait = w == null ? 0 : w.seconds;
        }
    }

    /// <summary>
    /// The host's side of the engine: a fresh world, and one frame at a time with its input.
    /// </summary>
    public static class Engine
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Call> calls = new List<Call>();
        internal static int frame;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal class Call
        {
            internal MonoBehaviour owner;
            internal string name;
            internal float due, rate;
            internal bool done;
        }

        /// <summary>
        /// Unloads the world (its components get OnDisable) and starts an empty one.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.transform.parent == null && g.activeSelf)
                {
                    g.SetActive(false);
                }
            }
            objects.Clear();
            routines.Clear();
            calls.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Time.timeScale = 1;
            Time.time = 0;
        }

        /// <summary>
        /// Runs one frame of the given seconds: Start (also for what a Start enables), Update,
        /// coroutines, invokes, tweens.
        /// </summary>
        public static void Frame(float seconds, bool mouseDown = false, bool mouseUp = false, bool escape = false)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = mouseDown;
            Input.up = mouseUp;
            Input.escape = escape;
            MonoBehaviour[] fresh;
            while ((fresh = Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (b.enabledNow && b.started)
                {
                    Send(b, "Update");
                }
            }
            foreach (Coroutine r in routines.ToArray())
            {
                if (!r.done && r.frame != frame && (r.wait -= Time.deltaTime) <= 0)
                {
                    r.Next();
                }
            }
            routines.RemoveAll(r => r.done);
            foreach (Call c in calls.ToArray())
            {
                if (!c.done && Time.time >= c.due)
                {
                    c.done = c.rate <= 0;
                    c.due += c.rate;
                    Send(c.owner, c.name);
                }
            }
            calls.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Step(Time.deltaTime, seconds);
            Input.down = Input.up = Input.escape = false;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(name, AnyInstance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = m;
            }
            return m;
        }

        static void Send(MonoBehaviour b, string message)
        {
            MethodInfo m = Method(b.GetType(), message);
            if (m != null)
            {
                m.Invoke(b, null);
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine r = new Coroutine { owner = owner, routine = routine, name = name };
            routines.Add(r);
            r.Next();
            return r;
        }

        internal static void Enable(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.enabledNow)
            {
                return;
            }
            b.enabledNow = true;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            Send(b, "OnEnable");
        }

        static void Disable(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || !b.enabledNow)
            {
                return;
            }
            b.enabledNow = false;
            Send(b, "OnDisable");
            foreach (Coroutine r in routines.Where(r => r.owner == b))
            {
                r.done = true;
            }
        }

        /// <summary>
        /// Tells the object and its active children that they became active or inactive.
        /// </summary>
        internal static void Propagate(GameObject g, bool on)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (on)
                {
                    Enable(c);
                }
                else
                {
                    Disable(c);
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                if (child.go.self && child.go.activeInHierarchy == on)
                {
                    Propagate(child.go, on);
                }
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.self = source.self;
            copy.transform.Attach(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                // Every field is copied by MemberwiseClone in this stub, non-serialized ones
                // included, and a List or other reference field stays shared with the original,
                // unlike Unity, which copies only serialized fields and gives the clone its own
                // lists.
                Component k = (Component)c.Copy();
                k.go = copy;
                if (k is MonoBehaviour)
                {
                    MonoBehaviour b = (MonoBehaviour)k;
                    b.awoken = b.enabledNow = b.started = false;
                }
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.go, copy.transform, map);
            }
            return copy;
        }

        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    // Only plain fields and arrays are remapped in this stub; references inside a
                    // List keep pointing at the original, unlike Unity, which remaps serialized
                    // lists too.
                    Object[] a = v as Object[];
                    if (v is Object && map.ContainsKey((Object)v))
                    {
                        f.SetValue(c, map[(Object)v]);
                    }
                    else if (a != null)
                    {
                        Array n = Array.CreateInstance(f.FieldType.GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++)
                        {
                            n.SetValue(a[i] != null && map.ContainsKey(a[i]) ? map[a[i]] : a[i], i);
                        }
                        f.SetValue(c, n);
                    }
                }
            }
        }
    }
}
