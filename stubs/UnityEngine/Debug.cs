// Stand-in for UnityEngine.Debug and the inspector attributes (Unity engine): log to Console.Out and to Debug.Lines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Debug
    {
        /// <summary>Stand-in: every logged line, for tests.</summary>
        public static readonly List<string> Lines = new List<string>();

        private static void Write(string line)
        {
            lock (Lines)
            {
                Lines.Add(line);
            }
            Console.Out.WriteLine(line);
        }

        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        internal static void LogException(Exception exception)
        {
            Write("Exception: " + exception);
        }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                LogError("Assertion failed");
            }
        }
    }

    public abstract partial class PropertyAttribute : Attribute
    {
        public int order { get; set; }
    }

    public sealed partial class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public partial class HeaderAttribute : PropertyAttribute
    {
        /// <summary>
        /// The header text is dropped, unlike Unity, which keeps it in the header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public partial class SpaceAttribute : PropertyAttribute
    {
        /// <summary>
        /// The height is dropped, unlike Unity, which keeps it in the height field.
        /// </summary>
        public SpaceAttribute(float height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// The bounds are dropped, unlike Unity, which keeps them in the min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
