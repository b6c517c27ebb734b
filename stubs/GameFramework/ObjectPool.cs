// Stand-in for GameFramework's object pools (GameFramework.ObjectPool.ObjectBase/IObjectPool, UnityGameFramework.Runtime.ObjectPoolComponent): single-spawn pools of registered objects wrapping a target.
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.ObjectPool;

namespace GameFramework.ObjectPool
{
    /// <summary>
    /// A pooled object: wraps a target (for example a GameObject's component); Release destroys the target.
    /// </summary>
    public abstract class ObjectBase : IReference
    {
        /// <summary>
        /// This stub keeps only the target, whereas the library's ObjectBase also keeps a name, a
        /// lock flag, a priority and a last-use time for each pooled object.
        /// </summary>
        private object m_Target = null;

        public object Target
        {
            get
            {
                return m_Target;
            }
        }

        protected void Initialize(object target)
        {
            if (target == null)
            {
                throw new GameFrameworkException("Target is invalid.");
            }

            m_Target = target;
        }

        public virtual void Clear()
        {
            m_Target = null;
        }

        protected internal virtual void OnSpawn()
        {
        }

        protected internal virtual void OnUnspawn()
        {
        }

        protected internal abstract void Release(bool isShutdown);
    }

    public interface IObjectPool<T> where T : ObjectBase
    {
        void Register(T obj, bool spawned);

        T Spawn();

        void Unspawn(object target);
    }

    /// <summary>
    /// Objects not in use are handed out by Spawn; beyond the capacity, an object given back is released.
    /// </summary>
    internal sealed class ObjectPool<T> : IObjectPool<T> where T : ObjectBase
    {
        private readonly List<T> m_Objects = new List<T>();
        private readonly HashSet<T> m_InUse = new HashSet<T>();
        private readonly int m_Capacity;

        public ObjectPool(int capacity)
        {
            m_Capacity = capacity;
        }

        public void Register(T obj, bool spawned)
        {
            if (obj == null)
            {
                throw new GameFrameworkException("Object is invalid.");
            }

            m_Objects.Add(obj);
            if (spawned)
            {
                m_InUse.Add(obj);
                obj.OnSpawn();
            }
        }

        public T Spawn()
        {
            foreach (T obj in m_Objects)
            {
                if (!m_InUse.Contains(obj))
                {
                    m_InUse.Add(obj);
                    obj.OnSpawn();
                    return obj;
                }
            }

            return null;
        }

        public void Unspawn(object target)
        {
            T obj = m_Objects.Find(o => o.Target == target);
            if (obj == null || !m_InUse.Remove(obj))
            {
                throw new GameFrameworkException("Can not find target in object pool.");
            }

            obj.OnUnspawn();
            if (m_Objects.Count > m_Capacity)
            {
                m_Objects.Remove(obj);
                obj.Release(false);
                ReferencePool.Release(obj);
            }
        }
    }
}

namespace UnityGameFramework.Runtime
{
    public sealed class ObjectPoolComponent : GameFrameworkComponent
    {
        private readonly Dictionary<KeyValuePair<Type, string>, object> m_ObjectPools = new Dictionary<KeyValuePair<Type, string>, object>();

        /// <summary>
        /// Pools are told apart by object type and name.
        /// </summary>
        public IObjectPool<T> CreateSingleSpawnObjectPool<T>(string name, int capacity) where T : ObjectBase
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(typeof(T), name ?? string.Empty);
            if (m_ObjectPools.ContainsKey(key))
            {
                throw new GameFrameworkException(Utility.Text.Format("Already exist object pool '{0}'.", key));
            }

            ObjectPool<T> objectPool = new ObjectPool<T>(capacity);
            m_ObjectPools.Add(key, objectPool);
            return objectPool;
        }
    }
}
