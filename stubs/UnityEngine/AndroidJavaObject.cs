// Stand-in for Unity's AndroidJavaObject. On Android it reaches the C# stand-in registered for
// the Java class name (AndroidJavaStandIn) and calls its methods and fields by name; on any other
// platform it throws, as a Java call off Android does.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;
        protected Type m_type;
        protected object m_instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_type = FindClass(className);
            m_instance = Activator.CreateInstance(m_type, Unwrap(args));
        }

        protected AndroidJavaObject(Type type, object instance)
        {
            m_type = type;
            m_instance = instance;
        }

        protected static Type FindClass(string className)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                throw new Exception("AndroidJavaObject is only available on Android (" + className + ")");
            }
            return AndroidJavaStandIn.Find(className);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(m_instance, BindingFlags.Instance, methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Convert<ReturnType>(Invoke(m_instance, BindingFlags.Instance, methodName, args));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, BindingFlags.Static, methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Convert<ReturnType>(Invoke(null, BindingFlags.Static, methodName, args));
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            return Convert<FieldType>(GetMember(m_instance, BindingFlags.Instance, fieldName));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Convert<FieldType>(GetMember(null, BindingFlags.Static, fieldName));
        }

        /// <summary>
        /// Does nothing, while Unity's Dispose frees the Java reference that the object holds.
        /// </summary>
        public void Dispose()
        {
        }

        private object Invoke(object target, BindingFlags kind, string methodName, object[] args)
        {
            args = args ?? new object[0];
            // Takes the first method with this name and argument count, so overloads with the same
            // number of arguments are not told apart by type, as they are in Unity's JNI signature
            // matching.
            MethodInfo method = m_type.GetMethods(kind | Any).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                // A missing method raises a plain Exception here, where Unity raises
                // AndroidJavaException.
                throw new Exception("java.lang.NoSuchMethodError: " + m_type.Name + "." + methodName);
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = Unwrap(args);
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] != null && !parameters[i].ParameterType.IsInstanceOfType(values[i]))
                {
                    values[i] = System.Convert.ChangeType(values[i], parameters[i].ParameterType);
                }
            }
            try
            {
                return method.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private object GetMember(object target, BindingFlags kind, string name)
        {
            FieldInfo field = m_type.GetField(name, kind | Any);
            if (field != null)
            {
                return field.GetValue(target);
            }
            PropertyInfo property = m_type.GetProperty(name, kind | Any);
            if (property != null)
            {
                return property.GetValue(target);
            }
            throw new Exception("java.lang.NoSuchFieldError: " + m_type.Name + "." + name);
        }

        private static object[] Unwrap(object[] args)
        {
            return (args ?? new object[0]).Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).m_instance ?? ((AndroidJavaObject)a).m_type : a).ToArray();
        }

        private static T Convert<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return value == null ? default(T) : (T)(object)new AndroidJavaObject(value.GetType(), value);
            }
            if (value == null)
            {
                return default(T);
            }
            return value is T ? (T)value : (T)System.Convert.ChangeType(value, typeof(T));
        }
    }
}
