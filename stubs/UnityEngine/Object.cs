// Stand-in for Unity's UnityEngine.Object: a named object; Instantiate deep-copies a GameObject
// tree with its components, Destroy detaches and deactivates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name = string.Empty;
        internal bool destroyed;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.IsDestroyed;
            bool yNull = ReferenceEquals(y, null) || y.IsDestroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        /// <summary>
        /// Compares references only, so a destroyed object never Equals null here, while Unity's
        /// Equals treats it as null, just as == does.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        internal virtual bool IsDestroyed
        {
            get { return destroyed; }
        }

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // Anything that is neither a GameObject nor a Component comes back as the same
                // instance, where Unity would make a copy.
                return original;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object clone in map.Values)
            {
                Component component = clone as Component;
                if (component != null && !(component is Transform))
                {
                    RemapFields(component, map);
                }
            }
            GameObject.AddRoot(copy);
            if (copy.activeSelf)
            {
                copy.AwakeTree();
            }
            return original is Component ? map[original] : copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            if (parent != null)
            {
                copy.transform.AttachTo(parent);
            }
            foreach (Component component in source.Components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component clone = (Component)component.CloneMembers();
                clone.Attach(copy);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.Children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        internal object CloneMembers()
        {
            return MemberwiseClone();
        }

        private static void RemapFields(Component clone, Dictionary<Object, Object> map)
        {
            for (Type type = clone.GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(clone);
                    Object reference = value as Object;
                    if (reference != null && map.ContainsKey(reference))
                    {
                        field.SetValue(clone, map[reference]);
                    }
                    else if (value is Delegate)
                    {
                        // Handlers added at run time are not part of the copied object.
                        field.SetValue(clone, null);
                    }
                    else if (value is IList && !(value is Array))
                    {
                        // Lists come back empty instead of holding copies of the items, as Unity
                        // gives for a serialized list, and arrays stay shared with the original.
                        field.SetValue(clone, Activator.CreateInstance(value.GetType()));
                    }
                }
            }
        }

        public static void Destroy(Object obj)
        {
            // Takes effect at once and sends no OnDisable or OnDestroy, whereas Unity destroys the
            // object at the end of the frame and sends both.
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.transform.parent = null;
                gameObject.SetActive(false);
                GameObject.RemoveRoot(gameObject);
                gameObject.MarkDestroyed();
            }
            else if (obj is Component && !(obj is Transform))
            {
                ((Component)obj).Detach();
                obj.destroyed = true;
            }
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }
}
