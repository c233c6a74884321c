// Stand-in for Unity's GameObject: a node of the scene with its components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> s_roots = new List<GameObject>();
        private readonly List<Component> m_components = new List<Component>();
        private bool m_active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Transform transform = new Transform();
            transform.Attach(this);
            if (inScene)
            {
                s_roots.Add(this);
            }
        }

        /// <summary>The scene's root objects, in creation order.</summary>
        public static List<GameObject> Roots
        {
            get { return s_roots.ToList(); }
        }

        internal IEnumerable<Component> Components
        {
            get { return m_components.ToList(); }
        }

        public Transform transform
        {
            get { return (Transform)m_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                return m_active && !destroyed && (transform.parent == null ? s_roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Turning an object on only runs any Awake that has not run yet, and no OnEnable or
        /// OnDisable is sent, while Unity sends one of them on each change.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            m_active = value;
            if (!wasActive && activeInHierarchy)
            {
                AwakeTree();
            }
        }

        internal void SetActiveSilently(bool value)
        {
            m_active = value;
        }

        internal void AwakeTree()
        {
            if (!activeSelf)
            {
                return;
            }
            foreach (Component component in Components)
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.DoAwake();
                }
            }
            foreach (Transform child in transform.Children)
            {
                child.gameObject.AwakeTree();
            }
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Transform child in transform.Children)
            {
                child.gameObject.MarkDestroyed();
            }
        }

        internal static void AddRoot(GameObject gameObject)
        {
            if (!s_roots.Contains(gameObject))
            {
                s_roots.Add(gameObject);
            }
        }

        internal static void RemoveRoot(GameObject gameObject)
        {
            s_roots.Remove(gameObject);
        }

        /// <summary>Removes every object of the scene, as loading a new scene does.</summary>
        public static void ClearScene()
        {
            foreach (GameObject root in s_roots.ToList())
            {
                // Marks the objects destroyed without sending OnDestroy, which Unity sends when a
                // scene unloads.
                root.MarkDestroyed();
            }
            s_roots.Clear();
        }

        internal void AddComponentInstance(Component component)
        {
            m_components.Add(component);
        }

        internal void RemoveComponentInstance(Component component)
        {
            m_components.Remove(component);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return m_components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return m_components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.Attach(this);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy)
            {
                // Only Awake runs here, while Unity also sends OnEnable to a new enabled behaviour
                // on an active object.
                behaviour.DoAwake();
            }
            return component;
        }

        /// <summary>
        /// Finds an active object of the scene by name, or by a path whose first part is a root
        /// object, e.g. "UIActivityDraw/DrawTrans/DrawBtn".
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, 2);
            foreach (GameObject root in s_roots.ToList())
            {
                if (!root.activeInHierarchy)
                {
                    continue;
                }
                if (root.name == parts[0])
                {
                    if (parts.Length == 1)
                    {
                        return root;
                    }
                    Transform found = root.transform.Find(parts[1]);
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
                if (parts.Length == 1)
                {
                    Transform found = FindInTree(root.transform, name);
                    if (found != null)
                    {
                        return found.gameObject;
                    }
                }
            }
            return null;
        }

        private static Transform FindInTree(Transform parent, string name)
        {
            foreach (Transform child in parent.Children)
            {
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindInTree(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Calls the named method, public or not, on every component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // When no component has the method, nothing happens, while Unity by default logs an
            // error.
            foreach (Component component in Components)
            {
                for (Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                    if (method != null)
                    {
                        method.Invoke(component, method.GetParameters().Length == 0 ? new object[0] : new[] { value });
                        break;
                    }
                }
            }
        }
    }
}
