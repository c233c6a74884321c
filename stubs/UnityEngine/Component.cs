// Stand-in for Unity's Component: a part of a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject == null ? null : m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject == null ? base.name : m_gameObject.name; }
            set
            {
                if (m_gameObject != null)
                {
                    m_gameObject.name = value;
                }
            }
        }

        internal override bool IsDestroyed
        {
            get { return destroyed || (!ReferenceEquals(m_gameObject, null) && m_gameObject.IsDestroyed); }
        }

        internal void Attach(GameObject gameObject)
        {
            m_gameObject = gameObject;
            gameObject.AddComponentInstance(this);
        }

        internal void Detach()
        {
            if (m_gameObject != null)
            {
                m_gameObject.RemoveComponentInstance(this);
            }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        /// <summary>
        /// Goes straight to the object's SendMessage, which does nothing when no component has the
        /// method, while Unity by default logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            m_gameObject.SendMessage(methodName, value);
        }
    }
}
