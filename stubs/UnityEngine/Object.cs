// Stand-in for the Unity engine (UnityEngine): the object model that the game's scripts use
// (objects, components, hierarchy). It is not the engine: nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        internal Object CloneObject()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// Only a GameObject can be cloned here, since a component throws on the cast. Unity clones
        /// the component's object and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)Host.Clone((GameObject)(Object)original, parent);
        }

        public static void Destroy(Object obj)
        {
            Host.Destroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Host.SceneComponents<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isAsset;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            activeSelf = true;
            // Each object gets a RectTransform, whereas a new GameObject in Unity has a plain
            // Transform.
            transform = new RectTransform();
            components.Add(transform);
            transform.gameObject = this;
            Host.Roots.Add(transform);
        }

        public Transform transform { get; internal set; }
        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool InScene
        {
            get { return !destroyed && !transform.Root.gameObject.isAsset; }
        }

        /// <summary>
        /// OnEnable and OnDisable are never called; activating an object only runs pending Awakes.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Host.Awaken(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        /// <summary>
        /// Returns a List, where Unity returns an array.
        /// </summary>
        public List<T> GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (!includeInactive && !activeInHierarchy) return found;
            found.AddRange(components.OfType<T>());
            foreach (var child in transform)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public List<T> GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls no OnEnable or OnDisable, unlike Unity's
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        // As in Unity, the coroutine runs to its first yield at once, then one step a frame.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine runs even on an inactive object, where Unity refuses to start it and
            // logs an error.
            var coroutine = new Coroutine { routine = routine };
            if (routine.MoveNext()) coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
    }

    public class ScriptableObject : Object
    {
    }

    public class Transform : Component, IEnumerable<Transform>
    {
        List<Transform> children = new List<Transform>();
        Transform _parent;

        internal void ResetChildren()
        {
            children = new List<Transform>();
            _parent = null;
        }

        /// <summary>
        /// This is a plain value, so moving a parent does not move its children. Unity derives
        /// position through the hierarchy.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        internal Transform Root
        {
            get { return _parent == null ? this : _parent.Root; }
        }

        public void SetParent(Transform newParent)
        {
            (_parent == null ? Host.Roots : _parent.children).Remove(this);
            _parent = newParent;
            (_parent == null ? Host.Roots : _parent.children).Add(this);
            Host.Awaken(gameObject);
        }

        public Transform Find(string path)
        {
            var current = this;
            foreach (var part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.gameObject.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public IEnumerator<Transform> GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
    }
}
