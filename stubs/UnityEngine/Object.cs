// Stand-in for Unity's engine (UnityEngine): the object model (objects, components, transforms),
// kept in plain lists. The frame loop that drives it is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int lastInstanceId;
        int instanceId = Interlocked.Increment(ref lastInstanceId);
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Set once the object is destroyed; it then compares equal to null.
        /// </summary>
        internal bool IsDestroyed { get; private set; }

        /// <summary>
        /// Counts up from 1 as objects are made, whereas Unity gives objects created at run time
        /// negative IDs.
        /// </summary>
        public int GetInstanceID()
        {
            return instanceId;
        }

        /// <summary>
        /// Destroys at the end of the frame, or t seconds of game time later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj)
                Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        /// <summary>
        /// A copy of a GameObject with its children and components, or of a component's
        /// GameObject (the copy's component is returned). References inside the copied hierarchy
        /// point at the copies.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject or a Component can be copied here: any other Object, such as a
            // ScriptableObject, fails on the cast to GameObject, and a null original fails on the
            // CopyTree call. Unity copies any Object and rejects null with an ArgumentException.
            var component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CopyTree(map);
            foreach (var clone in map.Values.OfType<Component>())
                clone.RemapReferences(map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.OnCreated();
            return component != null ? map[component] : copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform transform = copy is Component ? ((Component)copy).transform : ((GameObject)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        internal virtual void DestroyNow()
        {
            IsDestroyed = true;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy of every field, so a list or array field of the
        /// clone is the same instance as the original's. Unity's Instantiate gives the copy its own
        /// lists and arrays.
        /// </summary>
        internal Object CloneFields()
        {
            var clone = (Object)MemberwiseClone();
            clone.instanceId = Interlocked.Increment(ref lastInstanceId);
            return clone;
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
            // Uses the class name without its namespace, as in "Cube (GameObject)", whereas Unity
            // includes it, as in "Cube (UnityEngine.GameObject)".
            return name + " (" + GetType().Name + ")";
        }
    }

    public sealed class GameObject : Object
    {
        List<Component> components = new List<Component>();
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            components.Add(new Transform { gameObject = this });
            Engine.Objects.Add(this);
        }

        public string tag { get; set; }
        public int layer { get; set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return active && !IsDestroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        internal IEnumerable<Component> Components { get { return components; } }

        /// <summary>
        /// Runs Awake, OnEnable and OnDisable on this object and its children as their active
        /// state changes; deactivating stops their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.RefreshTree(this);
        }

        public bool CompareTag(string tagToCompare)
        {
            return tag == tagToCompare;
        }

        /// <summary>
        /// The first active object with this name, or with this path of names ("a/b").
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, 2);
            if (parts.Length == 1)
                return FindWhere(o => o.name == name);
            foreach (GameObject root in Engine.Objects.Where(o => o.name == parts[0] && o.activeInHierarchy).ToList())
            {
                Transform found = root.transform.Find(parts[1]);
                if (found != null && found.gameObject.activeInHierarchy)
                    return found.gameObject;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWhere(o => o.tag == tag);
        }

        internal static GameObject FindWhere(Func<GameObject, bool> match)
        {
            return Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && match(o));
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>
        /// This object's and its children's components, depth first; inactive objects only with
        /// includeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            return transform.SelfAndDescendants()
                .Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>())
                .ToArray();
        }

        public T AddComponent<T>() where T : Component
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
            Engine.InitSerializedFields(component);
            components.Add(component);
            Engine.OnComponentAdded(component);
            return component;
        }

        internal void RemoveComponent(Component component)
        {
            components.Remove(component);
        }

        /// <summary>
        /// Runs Awake and OnEnable for a new copy, once it is complete.
        /// </summary>
        internal void OnCreated()
        {
            foreach (Transform t in transform.SelfAndDescendants())
                Engine.Objects.Add(t.gameObject);
            Engine.RefreshTree(this);
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = (GameObject)CloneFields();
            map[this] = copy;
            copy.components = new List<Component>();
            foreach (Component component in components)
            {
                var clone = (Component)component.CloneFields();
                clone.gameObject = copy;
                clone.ResetEngineState();
                copy.components.Add(clone);
                map[component] = clone;
            }
            var transformCopy = copy.transform;
            foreach (Transform child in transform.Children)
            {
                GameObject childCopy = child.gameObject.CopyTree(map);
                childCopy.transform.SetParentKeepLocal(transformCopy);
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            if (IsDestroyed)
                return;
            foreach (Transform child in transform.Children.ToList())
                child.gameObject.DestroyNow();
            transform.SetParentKeepLocal(null);
            foreach (Component component in components.ToList())
                component.DestroyNow();
            Engine.Objects.Remove(this);
            base.DestroyNow();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Animation animation { get { return gameObject.animation; } }
        public Camera camera { get { return gameObject.camera; } }
        public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }

        public bool CompareTag(string tagToCompare)
        {
            return gameObject.CompareTag(tagToCompare);
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : class
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        /// <summary>
        /// Clears what the engine keeps for a component, for a fresh copy.
        /// </summary>
        internal virtual void ResetEngineState()
        {
        }

        /// <summary>
        /// After a copy, fields that pointed into the copied hierarchy point at the copies.
        /// </summary>
        internal void RemapReferences(Dictionary<Object, Object> map)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields whose declared type is an Object are remapped. A list or array
                    // holding objects of the copied hierarchy still points at the originals,
                    // whereas Unity remaps those references too.
                    if (!typeof(Object).IsAssignableFrom(field.FieldType))
                        continue;
                    var value = field.GetValue(this) as Object;
                    Object clone;
                    if (!ReferenceEquals(value, null) && map.TryGetValue(value, out clone) && field.FieldType.IsInstanceOfType(clone))
                        field.SetValue(this, clone);
                }
        }

        internal override void DestroyNow()
        {
            if (IsDestroyed)
                return;
            Engine.OnComponentDestroyed(this);
            // The transform stays in the list, as the object's first component, until the end.
            if (!(this is Transform))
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
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                Engine.RefreshComponent(this);
            }
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Creates an instance, with a non-public constructor too.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var instance = (T)Activator.CreateInstance(typeof(T), true);
            Engine.InitSerializedFields(instance);
            Engine.Send(instance, "Awake");
            Engine.Send(instance, "OnEnable");
            return instance;
        }
    }

    /// <summary>
    /// The world position, rotation and scale follow the parent's.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;

        internal List<Transform> Children { get { return children; } }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
            set { localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
            set { localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                // The local scale is left as it was, so the world scale changes under a scaled
                // parent. Unity also adjusts the local scale to keep the world scale.
                SetParentKeepLocal(value);
                position = worldPosition;
                rotation = worldRotation;
                if (gameObject != null && !gameObject.IsDestroyed)
                    Engine.RefreshTree(gameObject);
            }
        }

        internal void SetParentKeepLocal(Transform value)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null)
                value.children.Add(this);
        }

        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            parentTransform = null;
            children = new List<Transform>();
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// The child with this name, or with this path of names ("a/b"), active or not.
        /// </summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in children.ToList())
                foreach (Transform t in child.SelfAndDescendants())
                    yield return t;
        }

        /// <summary>
        /// Moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        /// <summary>
        /// Turns about an axis of the object's own, in degrees.
        /// </summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localRotationValue = localRotationValue * Quaternion.AngleAxis(angle, axis);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        /// <summary>
        /// Scales by the product of the scales along each axis, then rotates. Unity uses the full
        /// local-to-world matrix, so results differ when a rotated object sits under a parent whose
        /// scale is unequal across its axes.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
