// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform),
// written from the calls in src/: not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Anything a scene holds: objects, their components, clips and sprites
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.Destroy();
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>
        /// Clones the original's object with its children and components under parent; references to objects inside
        /// the original point to their clones
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject copy = source.Clone(parent, clones);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            object value = f.GetValue(pair.Key);
                            f.SetValue(pair.Value, value is Object o && clones.TryGetValue(o, out Object clone) ? clone : value);
                        }
                    }
                }
            }
            copy.Wake();
            return (T)clones[original];
        }

        /// <summary>
        /// The live components of the type, in objects active in the hierarchy, as an array of that type
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            Object[] result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    /// <summary>
    /// An object of the scene: a RectTransform and other components, active or not
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(typeof(RectTransform));
            Engine.Objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            if (activeInHierarchy)
            {
                component.Wake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Runs Awake on the components that are active in the hierarchy and have not woken yet
        /// </summary>
        internal void Wake()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component component in components.ToList())
            {
                component.Wake();
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Wake();
            }
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> clones)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            RectTransform from = (RectTransform)transform, to = (RectTransform)copy.transform;
            clones[this] = copy;
            clones[from] = to;
            to.parent = parent;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            foreach (Component component in components.Where(c => c != from))
            {
                clones[component] = copy.Attach(component.GetType());
            }
            foreach (Transform child in from.children.ToList())
            {
                child.gameObject.Clone(to, clones);
            }
            return copy;
        }

        internal void Destroy()
        {
            if (destroyed)
            {
                return;
            }
            destroyed = true;
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Destroy();
            }
            components.ForEach(c => c.destroyed = true);
            transform.parent = null;
            Engine.Objects.Remove(this);
        }
    }

    /// <summary>
    /// A part of a GameObject
    /// </summary>
    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
        }
    }

    public class Behaviour : Component
    {
    }

    /// <summary>
    /// A script: the frame loop calls its Awake, Start and Update
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Place in the hierarchy: position is the parent's position plus localPosition; parents neither rotate nor scale
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// The parent; setting it keeps the local values
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return new Vector3(origin.x + localPosition.x, origin.y + localPosition.y, origin.z + localPosition.z); }
            set { localPosition = new Vector3(value.x - origin.x, value.y - origin.y, value.z - origin.z); }
        }

        Vector3 origin
        {
            get { return parent == null ? new Vector3(0, 0, 0) : parent.position; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }
    }

    /// <summary>
    /// Every object's transform: its rect is sizeDelta centred on it, anchoredPosition is localPosition's x and y
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
