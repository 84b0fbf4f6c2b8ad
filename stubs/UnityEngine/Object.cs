// Stand-in for Unity's engine (UnityEngine): the object model (objects, components, transforms)
// kept in plain lists, with no renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int lastInstanceId;
        readonly int instanceId = Interlocked.Increment(ref lastInstanceId);

        public string name { get; set; }

        /// <summary>
        /// Set once the object is destroyed; it then compares equal to null.
        /// </summary>
        internal bool IsDestroyed { get; private set; }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public static void Destroy(Object obj)
        {
            if (obj)
                obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            IsDestroyed = true;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.IsDestroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return this == o as Object;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Every live object of the scene, in creation order.
        /// </summary>
        static readonly List<GameObject> all = new List<GameObject>();

        readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            activeSelf = true;
            all.Add(this);
            AddComponent<Transform>();
        }

        public string tag { get; set; }
        public bool activeSelf { get; private set; }
        public Transform transform { get { return GetComponent<Transform>(); } }

        internal bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// The first active object with this name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return FindWhere(o => o.name == name);
        }

        internal static GameObject FindWhere(Func<GameObject, bool> match)
        {
            return all.FirstOrDefault(o => o.activeInHierarchy && match(o));
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a component by its class name, or returns null when no such component exists.
        /// </summary>
        public Component AddComponent(string className)
        {
            Type type = typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t =>
                t.Name == className && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
            return type == null ? null : AddComponent(type);
        }

        Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        internal void RemoveComponent(Component component)
        {
            components.Remove(component);
        }

        internal override void DestroyNow()
        {
            foreach (Transform child in transform.Children.ToList())
                child.gameObject.DestroyNow();
            foreach (Component component in components.ToList())
                component.DestroyNow();
            all.Remove(this);
            base.DestroyNow();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal override void DestroyNow()
        {
            gameObject.RemoveComponent(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Position and rotation are kept in world space; the parent gives the hierarchy.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.Children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.Children.Add(this);
            }
        }
    }
}
