// Stand-in for Unity's MonoBehaviour: the player loop calls Awake, Start and Update by name.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private bool m_awoken;
        private bool m_started;

        internal void DoAwake()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                InvokeMessage("Awake");
            }
        }

        internal void DoStartAndUpdate()
        {
            if (!m_started)
            {
                m_started = true;
                InvokeMessage("Start");
            }
            InvokeMessage("Update");
        }

        /// <summary>Calls a method of this behaviour by name, public or not, if it has one.</summary>
        internal bool InvokeMessage(string methodName, params object[] args)
        {
            for (Type type = GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == methodName && method.GetParameters().Length == args.Length)
                    {
                        method.Invoke(this, args);
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
