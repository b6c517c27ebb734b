// Stand-in for GameFramework's base library (GameFramework namespace): GameFrameworkException, IReference/ReferencePool and the Utility helpers the game calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameFramework
{
    public class GameFrameworkException : Exception
    {
        public GameFrameworkException()
        {
        }

        public GameFrameworkException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// An object that can be kept in the reference pool; Clear resets it before reuse.
    /// </summary>
    public interface IReference
    {
        void Clear();
    }

    /// <summary>
    /// One queue of released objects per type; Acquire takes one back or makes a new one.
    /// </summary>
    public static class ReferencePool
    {
        private static readonly Dictionary<Type, Queue<IReference>> s_Pools = new Dictionary<Type, Queue<IReference>>();

        public static T Acquire<T>() where T : class, IReference, new()
        {
            Queue<IReference> queue;
            if (s_Pools.TryGetValue(typeof(T), out queue) && queue.Count > 0)
            {
                return (T)queue.Dequeue();
            }

            return new T();
        }

        public static void Release(IReference reference)
        {
            if (reference == null)
            {
                throw new GameFrameworkException("Reference is invalid.");
            }

            reference.Clear();
            Queue<IReference> queue;
            if (!s_Pools.TryGetValue(reference.GetType(), out queue))
            {
                queue = new Queue<IReference>();
                s_Pools.Add(reference.GetType(), queue);
            }

            queue.Enqueue(reference);
        }
    }

    public static partial class Utility
    {
        public static class Text
        {
            public static string Format(string format, params object[] args)
            {
                if (format == null)
                {
                    throw new GameFrameworkException("Format is invalid.");
                }

                return string.Format(CultureInfo.InvariantCulture, format, args);
            }
        }

        public static class Random
        {
            private static System.Random s_Random = new System.Random((int)DateTime.UtcNow.Ticks);

            /// <summary>
            /// A number in [minValue, maxValue).
            /// </summary>
            public static int GetRandom(int minValue, int maxValue)
            {
                return s_Random.Next(minValue, maxValue);
            }

            public static double GetRandomDouble()
            {
                return s_Random.NextDouble();
            }
        }

        /// <summary>
        /// JSON through LitJson (the helper GF's Unity runtime would plug in).
        /// </summary>
        public static class Json
        {
            public static string ToJson(object obj)
            {
                return LitJson.JsonMapper.ToJson(obj);
            }

            public static T ToObject<T>(string json)
            {
                return LitJson.JsonMapper.ToObject<T>(json);
            }
        }
    }
}
