// Stand-in for the Unity engine's player loop: the part of the host that runs the scene.
// Awake when a component is added to an active object in the scene (or when its object first
// becomes active), Start before its first frame, then Update and coroutine steps every frame while
// the object is active, OnDestroy on Destroy, OnApplicationQuit at Quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<Transform> Roots = new List<Transform>();
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();

        /// <summary>Hands a prefab to the host as an asset: out of the scene, found by Resources.Load(path).</summary>
        public static void AddAsset(string path, GameObject prefab)
        {
            Roots.Remove(prefab.transform);
            prefab.isAsset = true;
            Assets[path] = prefab;
        }

        public static IEnumerable<T> SceneComponents<T>()
        {
            return Roots.ToList().SelectMany(r => r.gameObject.GetComponentsInChildren<T>());
        }

        /// <summary>One frame: Time advances a fixed step, pending Starts run, then Updates and coroutines.</summary>
        public static void Frame()
        {
            // Time advances by the fixed Time.deltaTime, not by measured time. With 0.05, twenty
            // frames make about one second of Time.time.
            Time.time += Time.deltaTime;
            var behaviours = SceneComponents<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => !b.destroyed))
                Call(b, "Update");
            // Yielded values are ignored, so WaitForSeconds or a nested coroutine waits only one
            // frame. Coroutines pause while their behaviour is disabled or their object is
            // inactive. Unity keeps running them on a disabled behaviour and stops them when the
            // object is deactivated.
            foreach (var b in behaviours.Where(b => !b.destroyed))
                foreach (var c in b.coroutines.ToList())
                    if (!Run(() => c.routine.MoveNext())) b.coroutines.Remove(c);
        }

        public static void Run(float seconds)
        {
            for (var t = 0f; t < seconds; t += Time.deltaTime) Frame();
        }

        public static void Quit()
        {
            foreach (var b in SceneComponents<MonoBehaviour>().ToList())
                Call(b, "OnApplicationQuit");
        }

        /// <summary>Destroys the whole scene and forgets the assets.</summary>
        public static void Clear()
        {
            foreach (var root in Roots.ToList()) Destroy(root.gameObject);
            Assets.Clear();
        }

        internal static void Awaken(GameObject go)
        {
            if (!go.InScene || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var child in go.transform) Awaken(child.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            // Destruction is immediate, and OnDestroy runs inside this call. Unity delays
            // destruction until after the current Update loop.
            if (obj == null) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var component = (Component)obj;
                component.gameObject.components.Remove(component);
                Destroyed(component);
                return;
            }
            foreach (var child in go.transform) Destroy(child.gameObject);
            go.components.ForEach(Destroyed);
            go.destroyed = true;
            go.transform.parent = null;
            Roots.Remove(go.transform);
        }

        static void Destroyed(Component component)
        {
            var b = component as MonoBehaviour;
            if (b != null && b.awoken) Call(b, "OnDestroy");
            component.destroyed = true;
        }

        /// <summary>Instantiate: clones the hierarchy, points references inside it at the clones, gives each clone its own UnityEvents.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(original, map);
            // MemberwiseClone copies all fields shallowly, private ones too, so a list held in a
            // field is shared with the original. Unity copies only serialized fields.
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(component);
                        var unityEvent = value as UnityEvent;
                        if (unityEvent != null) field.SetValue(component, unityEvent.Copy());
                        else if (value is Object && map.ContainsKey((Object)value)) field.SetValue(component, map[(Object)value]);
                    }
            clone.name = original.name + "(Clone)";
            clone.isAsset = false;
            clone.transform.SetParent(parent);
            return clone;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var clone = (GameObject)original.CloneObject();
            map[original] = clone;
            clone.isAsset = true;
            clone.components = new List<Component>();
            foreach (var component in original.components)
            {
                var copy = (Component)component.CloneObject();
                copy.gameObject = clone;
                var behaviour = copy as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.awoken = behaviour.started = false;
                    behaviour.coroutines = new List<Coroutine>();
                }
                clone.components.Add(copy);
                map[component] = copy;
            }
            clone.transform = (Transform)map[original.transform];
            clone.transform.ResetChildren();
            foreach (var child in original.transform)
            {
                var childClone = CloneTree(child.gameObject, map);
                childClone.transform.SetParent(clone.transform);
                childClone.isAsset = false;
            }
            Roots.Remove(clone.transform);
            return clone;
        }

        static void Call(MonoBehaviour b, string method)
        {
            var type = b.GetType();
            MethodInfo info;
            if (!Methods.TryGetValue(type.FullName + "." + method, out info))
            {
                for (var t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                Methods[type.FullName + "." + method] = info;
            }
            // A Start that returns IEnumerator does not run as a coroutine, as it would in Unity.
            // Run's cast of its result to bool throws, and the error is logged.
            if (info != null) Run(() => info.Invoke(b, null));
        }

        // As in Unity, an exception in a script is logged and the host goes on.
        static bool Run(Func<object> step)
        {
            try
            {
                return (bool)(step() ?? false);
            }
            catch (Exception e)
            {
                Debug.LogError((e is TargetInvocationException ? e.InnerException : e).ToString());
                return false;
            }
        }
    }
}
