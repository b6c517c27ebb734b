// Stand-in for UnityEngine.AndroidJavaObject/AndroidJavaClass (Unity engine): each Java class name is served by a C#
// class marked [AndroidJavaStandIn("java.class.Name")] (stand-in API); CallStatic is dispatched by reflection and logged
// as "[Java] className.method(args)"; AndroidJavaObject.UnitySendMessage queues a callback for the next frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Stand-in API: marks the C# class that answers for a Java class.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AndroidJavaStandInAttribute : Attribute
    {
        public AndroidJavaStandInAttribute(string javaClassName)
        {
            JavaClassName = javaClassName;
        }

        public string JavaClassName { get; private set; }
    }

    public partial class AndroidJavaObject
    {
        private readonly string m_ClassName;
        private readonly Type m_Type;
        private readonly object m_Instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            m_Type = FindStandIn(className);
            if (m_Type == null)
            {
                Debug.LogWarning("[Java] no stand-in for class " + className);
                return;
            }
            Debug.Log("[Java] new " + className + "(" + Describe(args) + ")");
            if (!(m_Type.IsAbstract && m_Type.IsSealed))
            {
                m_Instance = Activator.CreateInstance(m_Type, true);
            }
        }

        /// <summary>Stand-in API: the Java side calls back into the game (UnityPlayer.UnitySendMessage); delivered on the next frame.</summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            EngineLoop.Post(() =>
            {
                GameObject go = GameObject.Find(gameObjectName);
                if (go == null)
                {
                    Debug.LogWarning("UnitySendMessage: no GameObject " + gameObjectName);
                    return;
                }
                go.SendMessage(methodName, message);
            });
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args, true, typeof(void));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args, true, typeof(T));
        }

        private static Type FindStandIn(string className)
        {
            List<Assembly> assemblies = new List<Assembly>();
            try
            {
                assemblies.Add(Assembly.Load("Plugins"));
            }
            catch (Exception)
            {
            }
            assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null)
                    {
                        continue;
                    }
                    foreach (AndroidJavaStandInAttribute attr in t.GetCustomAttributes(typeof(AndroidJavaStandInAttribute), false))
                    {
                        if (attr.JavaClassName == className)
                        {
                            return t;
                        }
                    }
                }
            }
            return null;
        }

        private object Invoke(string methodName, object[] args, bool isStatic, Type returnType)
        {
            args = args ?? new object[0];
            Debug.Log("[Java] " + m_ClassName + "." + methodName + "(" + Describe(args) + ")");
            if (m_Type != null)
            {
                BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance | BindingFlags.Static);
                foreach (MethodInfo m in m_Type.GetMethods(flags))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != methodName || ps.Length != args.Length)
                    {
                        continue;
                    }
                    object[] converted = new object[args.Length];
                    for (int i = 0; i < args.Length; i++)
                    {
                        converted[i] = ConvertTo(args[i], ps[i].ParameterType);
                    }
                    object result;
                    try
                    {
                        result = m.Invoke(m.IsStatic ? null : m_Instance, converted);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException ?? e);
                        return Default(returnType);
                    }
                    return returnType == typeof(void) ? null : ConvertTo(result, returnType);
                }
            }
            // A name or argument count with no match logs a warning and gives 0, false or null,
            // unlike Unity, which throws when the Java method is not found.
            Debug.LogWarning("[Java] " + m_ClassName + " has no method " + methodName + " with " + args.Length + " argument(s)");
            return Default(returnType);
        }

        private static object ConvertTo(object value, Type type)
        {
            if (type == typeof(void) || type == typeof(object))
            {
                return value;
            }
            if (value == null)
            {
                return Default(type);
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(string))
            {
                return value.ToString();
            }
            try
            {
                return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return Default(type);
            }
        }

        private static object Default(Type type)
        {
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }

        private static string Describe(object[] args)
        {
            List<string> parts = new List<string>();
            foreach (object a in args ?? new object[0])
            {
                parts.Add(a == null ? "null" : a is string ? "\"" + a + "\"" : a is Array array ? "[" + Describe(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<object>(array))) + "]" : a.ToString());
            }
            return string.Join(", ", parts.ToArray());
        }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
