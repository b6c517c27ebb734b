/*
 * Base for entity logic. It keeps an Animator that subclasses set, and when the entity is shown it
 * moves the entity to the local position and rotation carried by EntityData.
 */
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    /// <summary>
    /// 所有实体逻辑的基类。Entity、CachedTransform、Visible 等来自 EntityLogic。
    /// </summary>
    public abstract class Entity : EntityLogic
    {
        /// <summary>
        /// 缓存的动画控制器，由子类在初始化时取得。
        /// </summary>
        public Animator CachedAnimator
        {
            get;
            protected set;
        }

        /// <summary>
        /// 显示时把实体放到数据给出的位置和朝向。
        /// </summary>
        protected override void OnShow(object userData)
        {
            base.OnShow(userData);

            // Any other user data is ignored, so the transform keeps whatever placement it already
            // had.
            EntityData entityData = userData as EntityData;
            if (entityData == null)
            {
                return;
            }

            CachedTransform.localPosition = entityData.Position;
            CachedTransform.localRotation = entityData.Rotation;
        }
    }
}
