// Stand-in for Unity's Transform: parent and children, '/' paths, local position, scale and
// rotation. The world position is the parent's position plus the local position.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private Transform m_parent;
        private readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        internal IEnumerable<Transform> Children
        {
            get { return m_children.ToList(); }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public Transform parent
        {
            get { return m_parent; }
            // Unlike Unity's setter, which keeps the world position, this keeps localPosition, so
            // the world position moves with the new parent.
            set
            {
                if (value == m_parent)
                {
                    return;
                }
                bool wasActive = gameObject.activeInHierarchy;
                if (m_parent != null)
                {
                    m_parent.m_children.Remove(this);
                }
                m_parent = value;
                if (value == null)
                {
                    GameObject.AddRoot(gameObject);
                }
                else
                {
                    GameObject.RemoveRoot(gameObject);
                    value.m_children.Add(this);
                }
                if (!wasActive && gameObject.activeInHierarchy)
                {
                    gameObject.AwakeTree();
                }
            }
        }

        internal void AttachTo(Transform parent)
        {
            m_parent = parent;
            parent.m_children.Add(this);
        }

        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale are not applied.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        /// <summary>Finds a direct child by name, or a descendant by a '/' path of names.</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                current = current.m_children.FirstOrDefault(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToList().GetEnumerator();
        }
    }
}
