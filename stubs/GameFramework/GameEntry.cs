// Stand-in for GameFramework's Unity runtime core (UnityGameFramework.Runtime): the GameEntry component registry, GameFrameworkComponent, Log, the Transform extensions and the components that only need to exist.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Registry of the framework components placed in the launch scene (each registers itself in Awake).
    /// </summary>
    public static class GameEntry
    {
        private static readonly List<GameFrameworkComponent> s_GameFrameworkComponents = new List<GameFrameworkComponent>();

        /// <summary>
        /// The component whose type is T exactly, else the first one assignable to T, else null.
        /// </summary>
        public static T GetComponent<T>() where T : GameFrameworkComponent
        {
            return (T)GetComponent(typeof(T));
        }

        private static GameFrameworkComponent GetComponent(Type type)
        {
            foreach (GameFrameworkComponent component in s_GameFrameworkComponents)
            {
                if (component.GetType() == type)
                {
                    return component;
                }
            }

            foreach (GameFrameworkComponent component in s_GameFrameworkComponents)
            {
                if (type.IsAssignableFrom(component.GetType()))
                {
                    return component;
                }
            }

            return null;
        }

        /// <summary>
        /// Stand-in: forgets every registered component (tests call it between runs).
        /// </summary>
        public static void Shutdown()
        {
            s_GameFrameworkComponents.Clear();
        }

        internal static void RegisterComponent(GameFrameworkComponent gameFrameworkComponent)
        {
            if (gameFrameworkComponent == null)
            {
                Log.Error("Game Framework component is invalid.");
                return;
            }

            Type type = gameFrameworkComponent.GetType();
            for (int i = 0; i < s_GameFrameworkComponents.Count; i++)
            {
                if (s_GameFrameworkComponents[i].GetType() != type)
                {
                    continue;
                }

                // A destroyed one (from an earlier run) gives way to the new one.
                if (s_GameFrameworkComponents[i] == null)
                {
                    s_GameFrameworkComponents[i] = gameFrameworkComponent;
                    return;
                }

                Log.Error("Game Framework component type '{0}' is already exist.", type.FullName);
                return;
            }

            s_GameFrameworkComponents.Add(gameFrameworkComponent);
        }
    }

    public abstract class GameFrameworkComponent : MonoBehaviour
    {
        protected virtual void Awake()
        {
            GameEntry.RegisterComponent(this);
        }
    }

    public sealed class BaseComponent : GameFrameworkComponent
    {
    }

    public sealed class DataNodeComponent : GameFrameworkComponent
    {
    }

    public sealed class DebuggerComponent : GameFrameworkComponent
    {
    }

    public sealed class DownloadComponent : GameFrameworkComponent
    {
    }

    public sealed class FileSystemComponent : GameFrameworkComponent
    {
    }

    public sealed class FsmComponent : GameFrameworkComponent
    {
    }

    public sealed class NetworkComponent : GameFrameworkComponent
    {
    }

    public sealed class WebRequestComponent : GameFrameworkComponent
    {
    }

    /// <summary>
    /// Framework log, written to UnityEngine.Debug.
    /// </summary>
    public static class Log
    {
        public static void Warning(string format, params object[] args)
        {
            Debug.LogWarning(Format(format, args));
        }

        public static void Error(string format, params object[] args)
        {
            Debug.LogError(Format(format, args));
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : GameFramework.Utility.Text.Format(format, args);
        }
    }

    public static class UnityExtension
    {
        public static void SetLocalPositionY(this Transform transform, float newValue)
        {
            Vector3 v = transform.localPosition;
            v.y = newValue;
            transform.localPosition = v;
        }

        public static void SetLocalScaleY(this Transform transform, float newValue)
        {
            Vector3 v = transform.localScale;
            v.y = newValue;
            transform.localScale = v;
        }

        public static void SetLocalScaleZ(this Transform transform, float newValue)
        {
            Vector3 v = transform.localScale;
            v.z = newValue;
            transform.localScale = v;
        }
    }
}
