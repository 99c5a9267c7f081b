// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform, with only what the game's scripts and the host's part use. No rotation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = NewId();
        internal bool destroyed;
        public virtual string name { get; set; }

        internal static int NewId() => ++nextId;

        // As in Unity, a destroyed object compares equal to null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() => Host.Live().SelectMany(go => go.components).OfType<T>().ToArray();

        /// <summary>
        /// The rotation argument is ignored here, while Unity applies it to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Host.Copy(original, null);
            copy.transform.position = position;
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent) => Host.Copy(original, parent);

        /// <summary>The game destroys whole objects only.</summary>
        public static void Destroy(Object obj) => Host.Destroy((GameObject)obj);

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = (target as GameObject)?.transform ?? ((Component)target).transform;
            while (t.parent) t = t.parent;
            t.gameObject.persistent = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.Register(this);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Host.Live().FirstOrDefault(go => go.name == name);

        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Host.ActiveChanged(this, !was);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)System.Activator.CreateInstance(type, true);
            Attach(c);
            Host.Added(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>() =>
            transform.Descendants().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        /// <summary>
        /// A tag that is not defined just gives false here, where Unity reports an error for a tag
        /// missing from its tag list.
        /// </summary>
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject && gameObject.activeInHierarchy && this is MonoBehaviour b) Host.Send(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int resumeFrame;
        internal double resumeTime;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            coroutines.Add(c);
            Host.Resume(this, c);
            return c;
        }

        public void StopAllCoroutines() => coroutines.Clear();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public Vector3 lossyScale => parentTransform ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale;

        public Vector3 position
        {
            get => parentTransform ? parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition) : localPosition;
            set
            {
                if (!parentTransform) { localPosition = value; return; }
                Vector3 d = value - parentTransform.position, s = parentTransform.lossyScale;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = world;
        }

        internal IEnumerable<Transform> Descendants() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Descendants()));
    }
}
