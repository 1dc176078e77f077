// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): a plain replacement that lets the game's scripts build
// and run without Unity. Only the members the game, the example and the tests call.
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

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return (aNull || bNull) ? (aNull && bNull) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o && this == o; }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Clones the object's hierarchy and components, then wakes the clones.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned here; Unity's Instantiate also accepts a component
            // and returns the matching component of the clone.
            GameObject copy = Clone((GameObject)original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf) copy.Activate(true);
            return copy;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // A shallow copy: fields that point at objects inside the original hierarchy still
                // point there, where Unity redirects such references to the clone's own objects.
                Component clone = (Component)((Object)c).MemberwiseClone();
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
                go.transform.SetParent(null);
                EngineHost.objects.Remove(go);
                foreach (Component c in go.components) c.destroyed = true;
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            // Takes effect at once and sends neither OnDisable nor OnDestroy, whereas Unity
            // destroys at the end of the frame after calling them.
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get; internal set; } = true;

        public Transform transform { get; }

        public GameObject gameObject { get { return this; } }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Only a RectTransform among the types is taken: it becomes the object's transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Activate(value);
        }

        // Wakes and enables (or disables) the behaviours of this object and its active children.
        internal void Activate(bool active)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    b.Send("Awake");
                }
                if (b.enabled) b.Send(active ? "OnEnable" : "OnDisable");
            }
            foreach (Transform child in transform.children.Where(c => c.gameObject.activeSelf).ToList()) child.gameObject.Activate(active);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour b && activeInHierarchy)
            {
                b.awoken = true;
                b.Send("Awake");
                if (b.enabled) b.Send("OnEnable");
            }
            return component;
        }

        /// <summary>Calls the named method, private ones too, on every behaviour of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no behaviour has is skipped silently here; Unity's default options log
            // an error when nothing receives the message.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Send(methodName, value);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity also accepts a path with slashes to find a child.
            return EngineHost.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public override string name { get { return gameObject.name; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal void Send(string method, object value = null)
        {
            MethodInfo info;
            if (!methods.TryGetValue((GetType(), method), out info))
            {
                info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(GetType(), method)] = info;
            }
            if (info == null) return;
            try
            {
                info.Invoke(this, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            if (c.Advance()) EngineHost.coroutines.Add(c);
            return c;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_Euler;

        internal Transform parent { get; private set; }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Kept in [0, 360) as Unity reports it.</summary>
        public Vector3 localEulerAngles
        {
            get { return m_Euler; }
            set { m_Euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Quaternion localRotation { get { return new Quaternion { eulerAngles = m_Euler }; } }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = ParentEuler() + m_Euler }; }
            set { localEulerAngles = value.eulerAngles - ParentEuler(); }
        }

        /// <summary>The parent's position plus localPosition; rotation and scale do not move children.</summary>
        public Vector3 position
        {
            get { return (parent == null ? Vector3.zero : parent.position) + localPosition; }
            set { localPosition = value - (parent == null ? Vector3.zero : parent.position); }
        }

        public int childCount { get { return children.Count; } }

        static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
        }

        Vector3 ParentEuler() { return parent == null ? Vector3.zero : parent.rotation.eulerAngles; }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            position = world;
        }

        public void SetSiblingIndex(int index)
        {
            if (parent == null) return;
            parent.children.Remove(this);
            parent.children.Insert(Math.Clamp(index, 0, parent.children.Count), this);
        }

        public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }

        /// <summary>
        /// relativeTo is ignored and the angles are simply added to localEulerAngles; in Unity,
        /// Space.World turns the object about the world axes.
        /// </summary>
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z)); }

        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
    }

    public class RectTransform : Transform
    {
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;

        /// <summary>Runs to the next yield; false once the routine has ended.</summary>
        internal bool Advance()
        {
            if (!routine.MoveNext()) return false;
            resumeAt = routine.Current is WaitForSeconds wait ? EngineHost.time + wait.seconds : 0f;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame
    {
    }

    public class AsyncOperation
    {
    }
}
