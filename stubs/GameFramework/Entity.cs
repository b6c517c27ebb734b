// Stand-in for GameFramework's entities (UnityGameFramework.Runtime.EntityComponent, Entity, EntityLogic): entity groups, show from view assets, hide, attach/detach, the logic lifecycle and the entity events.
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.Resource;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// The framework's handle on a shown entity instance; the game's code is its Logic.
    /// </summary>
    public sealed class Entity : MonoBehaviour
    {
        private int m_Id;
        private string m_EntityAssetName;
        private string m_EntityGroupName;
        private EntityLogic m_EntityLogic;

        public int Id
        {
            get
            {
                return m_Id;
            }
        }

        internal string EntityAssetName
        {
            get
            {
                return m_EntityAssetName;
            }
        }

        public EntityLogic Logic
        {
            get
            {
                return m_EntityLogic;
            }
        }

        internal string EntityGroupName
        {
            get
            {
                return m_EntityGroupName;
            }
        }

        internal Entity Parent;
        internal readonly List<Entity> Children = new List<Entity>();

        internal void OnInit(int entityId, string entityAssetName, string entityGroupName, Type entityLogicType, object userData)
        {
            m_Id = entityId;
            m_EntityAssetName = entityAssetName;
            m_EntityGroupName = entityGroupName;
            // UnityGameFramework also sets enabled back to true on a logic it keeps this way, but
            // this stub leaves enabled as it is.
            if (m_EntityLogic != null && m_EntityLogic.GetType() == entityLogicType)
            {
                return; // a recycled instance keeps its initialised logic
            }

            if (m_EntityLogic != null)
            {
                Destroy(m_EntityLogic);
            }

            // This stub first takes a logic component of exactly this type that is already on the
            // object, unlike UnityGameFramework, which always adds a new logic component.
            Component logic = gameObject.GetComponent(entityLogicType);
            if (logic == null || logic.GetType() != entityLogicType)
            {
                logic = gameObject.AddComponent(entityLogicType);
            }

            m_EntityLogic = (EntityLogic)logic;
            m_EntityLogic.Entity = this;
            m_EntityLogic.OnInit(userData);
        }
    }

    /// <summary>
    /// Base of the game's entity scripts.
    /// </summary>
    public abstract class EntityLogic : LogicBase
    {
        private Transform m_OriginalTransform = null;

        public Entity Entity
        {
            get;
            internal set;
        }

        protected EntityLogic() : base("Entity")
        {
        }

        protected internal virtual void OnShow(object userData)
        {
            MakeAvailable();
        }

        protected internal virtual void OnHide(bool isShutdown, object userData)
        {
            MakeUnavailable();
        }

        protected internal virtual void OnAttached(EntityLogic childEntity, Transform parentTransform, object userData)
        {
        }

        protected internal virtual void OnDetached(EntityLogic childEntity, object userData)
        {
        }

        /// <summary>
        /// Moves this entity under parentTransform.
        /// </summary>
        protected internal virtual void OnAttachTo(EntityLogic parentEntity, Transform parentTransform, object userData)
        {
            m_OriginalTransform = CachedTransform.parent;
            CachedTransform.SetParent(parentTransform);
        }

        /// <summary>
        /// Moves this entity back to where it was before it was attached.
        /// </summary>
        protected internal virtual void OnDetachFrom(EntityLogic parentEntity, object userData)
        {
            CachedTransform.SetParent(m_OriginalTransform);
            m_OriginalTransform = null;
        }
    }

    public sealed class EntityComponent : GameFrameworkComponent
    {
        private sealed class ShowTask
        {
            public int EntityId;
            public Type EntityLogicType;
            public string EntityAssetName;
            public string EntityGroupName;
            public object UserData;
        }

        private readonly Dictionary<string, Transform> m_EntityGroups = new Dictionary<string, Transform>();
        private readonly Dictionary<int, Entity> m_Entities = new Dictionary<int, Entity>();
        private readonly Dictionary<int, ShowTask> m_Loading = new Dictionary<int, ShowTask>();
        private readonly List<Entity> m_FreeInstances = new List<Entity>();
        private Transform m_InstanceRoot = null;

        private Transform InstanceRoot
        {
            get
            {
                if (m_InstanceRoot == null)
                {
                    m_InstanceRoot = new GameObject("Entity Instances").transform;
                    m_InstanceRoot.SetParent(transform);
                }

                return m_InstanceRoot;
            }
        }

        /// <summary>
        /// Adds a group (an object under the instance root holding its entities). The pool settings are kept by the
        /// real framework; here hidden instances are simply kept for reuse.
        /// </summary>
        public bool AddEntityGroup(string entityGroupName, float instanceAutoReleaseInterval, int instanceCapacity, float instanceExpireTime, int priority)
        {
            if (m_EntityGroups.ContainsKey(entityGroupName))
            {
                return false;
            }

            GameObject groupObject = new GameObject(Utility.Text.Format("Entity Group - {0}", entityGroupName));
            groupObject.transform.SetParent(InstanceRoot);
            m_EntityGroups.Add(entityGroupName, groupObject.transform);
            return true;
        }

        public void ShowEntity(int entityId, Type entityLogicType, string entityAssetName, string entityGroupName, int priority, object userData)
        {
            if (entityLogicType == null || !typeof(EntityLogic).IsAssignableFrom(entityLogicType))
            {
                throw new GameFrameworkException("Entity logic type is invalid.");
            }

            if (!m_EntityGroups.ContainsKey(entityGroupName))
            {
                throw new GameFrameworkException(Utility.Text.Format("Entity group '{0}' is not exist.", entityGroupName));
            }

            if (HasEntity(entityId))
            {
                throw new GameFrameworkException(Utility.Text.Format("Entity id '{0}' is already exist.", entityId));
            }

            if (IsLoadingEntity(entityId))
            {
                throw new GameFrameworkException(Utility.Text.Format("Entity '{0}' is already being loaded.", entityId));
            }

            ShowTask task = new ShowTask { EntityId = entityId, EntityLogicType = entityLogicType, EntityAssetName = entityAssetName, EntityGroupName = entityGroupName, UserData = userData };
            Entity free = m_FreeInstances.Find(e => e != null && e.EntityAssetName == entityAssetName && e.EntityGroupName == entityGroupName);
            if (free != null)
            {
                m_FreeInstances.Remove(free);
                ShowInstance(task, free);
                return;
            }

            m_Loading.Add(entityId, task);
            GameEntry.GetComponent<ResourceComponent>().LoadAsset(entityAssetName, priority, new LoadAssetCallbacks(OnLoadAssetSuccess, OnLoadAssetFailure), task);
        }

        public bool HasEntity(int entityId)
        {
            return m_Entities.ContainsKey(entityId);
        }

        public Entity GetEntity(int entityId)
        {
            Entity entity;
            return m_Entities.TryGetValue(entityId, out entity) ? entity : null;
        }

        public bool IsLoadingEntity(int entityId)
        {
            return m_Loading.ContainsKey(entityId);
        }

        public Entity GetParentEntity(int childEntityId)
        {
            Entity childEntity = GetEntity(childEntityId);
            if (childEntity == null)
            {
                throw new GameFrameworkException(Utility.Text.Format("Can not find child entity '{0}'.", childEntityId));
            }

            return childEntity.Parent;
        }

        private void HideEntity(int entityId, object userData)
        {
            if (m_Loading.Remove(entityId))
            {
                return;
            }

            Entity entity = GetEntity(entityId);
            if (entity == null)
            {
                throw new GameFrameworkException(Utility.Text.Format("Can not find entity '{0}'.", entityId));
            }

            InternalHideEntity(entity, userData);
        }

        public void HideEntity(Entity entity)
        {
            if (entity == null)
            {
                throw new GameFrameworkException("Entity is invalid.");
            }

            HideEntity(entity.Id, null);
        }

        public void HideAllLoadedEntities()
        {
            foreach (Entity entity in new List<Entity>(m_Entities.Values))
            {
                if (HasEntity(entity.Id) && GetEntity(entity.Id) == entity)
                {
                    InternalHideEntity(entity, null);
                }
            }
        }

        public void HideAllLoadingEntities()
        {
            m_Loading.Clear();
        }

        public void AttachEntity(int childEntityId, int parentEntityId)
        {
            AttachEntity(childEntityId, parentEntityId, (Transform)null, null);
        }

        public void AttachEntity(Entity childEntity, int parentEntityId)
        {
            AttachEntity(childEntity.Id, parentEntityId, (Transform)null, null);
        }

        public void AttachEntity(Entity childEntity, int parentEntityId, string parentTransformPath, object userData)
        {
            Entity parentEntity = GetEntity(parentEntityId);
            if (parentEntity == null)
            {
                throw new GameFrameworkException(Utility.Text.Format("Can not find parent entity '{0}'.", parentEntityId));
            }

            Transform parentTransform = null;
            if (!string.IsNullOrEmpty(parentTransformPath))
            {
                parentTransform = parentEntity.Logic.CachedTransform.Find(parentTransformPath);
                if (parentTransform == null)
                {
                    Log.Warning("Can not find transform path '{0}' from parent entity '{1}'.", parentTransformPath, parentEntity.Logic.Name);
                }
            }

            AttachEntity(childEntity.Id, parentEntityId, parentTransform, userData);
        }

        /// <summary>
        /// Attaches the child under parentTransform (the parent's root when null); a child attached elsewhere is detached first.
        /// </summary>
        public void AttachEntity(int childEntityId, int parentEntityId, Transform parentTransform, object userData)
        {
            if (childEntityId == parentEntityId)
            {
                throw new GameFrameworkException(Utility.Text.Format("Can not attach entity when child entity id equals to parent entity id '{0}'.", parentEntityId));
            }

            Entity childEntity = GetEntity(childEntityId);
            if (childEntity == null)
            {
                throw new GameFrameworkException(Utility.Text.Format("Can not find child entity '{0}'.", childEntityId));
            }

            Entity parentEntity = GetEntity(parentEntityId);
            if (parentEntity == null)
            {
                throw new GameFrameworkException(Utility.Text.Format("Can not find parent entity '{0}'.", parentEntityId));
            }

            if (childEntity.Parent != null)
            {
                DetachEntity(childEntityId, userData);
            }

            if (parentTransform == null)
            {
                parentTransform = parentEntity.Logic.CachedTransform;
            }

            childEntity.Parent = parentEntity;
            parentEntity.Children.Add(childEntity);
            childEntity.Logic.OnAttachTo(parentEntity.Logic, parentTransform, userData);
            parentEntity.Logic.OnAttached(childEntity.Logic, parentTransform, userData);
        }

        public void DetachEntity(int childEntityId)
        {
            DetachEntity(childEntityId, null);
        }

        public void DetachEntity(int childEntityId, object userData)
        {
            Entity childEntity = GetEntity(childEntityId);
            if (childEntity == null)
            {
                throw new GameFrameworkException(Utility.Text.Format("Can not find child entity '{0}'.", childEntityId));
            }

            Entity parentEntity = childEntity.Parent;
            if (parentEntity == null)
            {
                return;
            }

            childEntity.Parent = null;
            parentEntity.Children.Remove(childEntity);
            childEntity.Logic.OnDetachFrom(parentEntity.Logic, userData);
            parentEntity.Logic.OnDetached(childEntity.Logic, userData);
        }

        private void Update()
        {
            foreach (Entity entity in new List<Entity>(m_Entities.Values))
            {
                if (entity != null && GetEntity(entity.Id) == entity)
                {
                    entity.Logic.OnUpdate(Time.deltaTime, Time.unscaledDeltaTime);
                }
            }
        }

        /// <summary>
        /// Hides the children first, detaches from the parent, then OnHide, the event and recycling.
        /// </summary>
        private void InternalHideEntity(Entity entity, object userData)
        {
            while (entity.Children.Count > 0)
            {
                Entity child = entity.Children[0];
                if (HasEntity(child.Id))
                {
                    HideEntity(child.Id, userData);
                }
                else
                {
                    entity.Children.RemoveAt(0);
                }
            }

            if (!HasEntity(entity.Id))
            {
                return; // hidden by a child's callback
            }

            DetachEntity(entity.Id, userData);
            m_Entities.Remove(entity.Id);
            // This stub always passes false, unlike UnityGameFramework, which passes true when it
            // hides entities during shutdown.
            entity.Logic.OnHide(false, userData);
            Transform groupRoot;
            if (entity != null && m_EntityGroups.TryGetValue(entity.EntityGroupName, out groupRoot))
            {
                entity.transform.SetParent(groupRoot);
            }

            // The event here carries no data, unlike UnityGameFramework's, which gives the entity
            // id, asset name, group and user data.
            GameEntry.GetComponent<EventComponent>().Fire(this, new HideEntityCompleteEventArgs());
            // UnityGameFramework queues the hidden entity, then calls OnRecycle and returns it to
            // its group's object pool on a later update, but this stub does both at once.
            if (entity != null)
            {
                entity.Logic.OnRecycle();
                entity.gameObject.SetActive(false);
                m_FreeInstances.Add(entity);
            }
        }

        private void OnLoadAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            ShowTask task = (ShowTask)userData;
            if (!m_Loading.Remove(task.EntityId))
            {
                return; // hidden while loading
            }

            GameObject instance = (GameObject)UnityEngine.Object.Instantiate((GameObject)asset);
            Entity entity = instance.GetComponent<Entity>();
            if (entity == null)
            {
                entity = instance.AddComponent<Entity>();
            }

            ShowInstance(task, entity);
        }

        private void ShowInstance(ShowTask task, Entity entity)
        {
            entity.transform.SetParent(m_EntityGroups[task.EntityGroupName]);
            entity.OnInit(task.EntityId, task.EntityAssetName, task.EntityGroupName, task.EntityLogicType, task.UserData);
            m_Entities.Add(task.EntityId, entity);
            entity.Logic.OnShow(task.UserData);
            // UnityGameFramework's success event also gives the load duration, which this stub
            // leaves out.
            GameEntry.GetComponent<EventComponent>().Fire(this, new ShowEntitySuccessEventArgs { Entity = entity, EntityLogicType = task.EntityLogicType, UserData = task.UserData });
        }

        private void OnLoadAssetFailure(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            ShowTask task = (ShowTask)userData;
            if (!m_Loading.Remove(task.EntityId))
            {
                return;
            }

            Log.Warning("Show entity failure, asset name '{0}', error message '{1}'.", assetName, errorMessage);
            // The failure event here carries only the message, unlike UnityGameFramework's, which
            // also gives the entity id, logic type, asset name, group name and user data.
            GameEntry.GetComponent<EventComponent>().Fire(this, new ShowEntityFailureEventArgs { ErrorMessage = errorMessage });
        }
    }

    public sealed class ShowEntitySuccessEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(ShowEntitySuccessEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public Entity Entity { get; internal set; }

        public Type EntityLogicType { get; internal set; }

        public object UserData { get; internal set; }

        public override void Clear()
        {
            Entity = null;
            EntityLogicType = null;
            UserData = null;
        }
    }

    public sealed class ShowEntityFailureEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(ShowEntityFailureEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public string ErrorMessage { get; internal set; }

        public override void Clear()
        {
            ErrorMessage = null;
        }
    }

    public sealed class HideEntityCompleteEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(HideEntityCompleteEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }
}
