// Part of the engine stand-in's Android bridge: marks a C# class that answers for a Java class
// of an Android plugin, e.g. [AndroidJavaStandIn("com.landetro.ads.ADManager")].
using System;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AndroidJavaStandIn : Attribute
    {
        public AndroidJavaStandIn(string javaClassName)
        {
            JavaClassName = javaClassName;
        }

        public string JavaClassName { get; private set; }

        internal static Type Find(string javaClassName)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in types)
                {
                    AndroidJavaStandIn attribute = (AndroidJavaStandIn)GetCustomAttribute(type, typeof(AndroidJavaStandIn));
                    if (attribute != null && attribute.JavaClassName == javaClassName)
                    {
                        return type;
                    }
                }
            }
            // An unknown name raises a plain Exception, where Unity throws AndroidJavaException.
            throw new Exception("java.lang.ClassNotFoundException: " + javaClassName);
        }
    }
}
