/// =========================================
/// 特效显示实体
/// =========================================

namespace EvdeRia
{
    /// <summary>
    /// 特效显示实体
    /// </summary>
    public class Effect : Entity
    {
        /// <summary>
        /// 特效实体数据
        /// </summary>
        public EffectEntityData Data;

        /// <summary>
        /// 已过时间
        /// </summary>
        float m_ElapseSeconds = 0f;

        /// <summary>
        /// 实体显示时调用
        /// </summary>
        /// <param name="userData">用户自定义数据</param>
        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            // Data stays null when userData isn't EffectEntityData, and the method then stops
            // before resetting the timer or attaching.
            Data = userData as EffectEntityData;            // 将 userData 赋值给 Data
            if (Data == null)
            {
                return;
            }

            // Reset on each show so time counted during an earlier showing of this instance does
            // not shorten the next one.
            m_ElapseSeconds = 0f;       // 将已过时间设置为 0

            // 如果父对象的编号不为 0 
            if (Data.OwnerId != 0 && null != GameEntry.Entity.GetGameEntity(Data.OwnerId))
            {
                // Attaching happens only when OwnerId is non-zero and that entity is currently
                // found; CryGirlEntity passes OwnerId 0, so its effect stays at its spawn
                // position.
                GameEntry.Entity.AttachEntity(Data.Id, Data.OwnerId);   // 将当前实体绑定到父对象之上
            }
        }

        /// <summary>
        /// 实体更新时调用
        /// </summary>
        /// <param name="elapseSeconds">逻辑流逝时间</param>
        /// <param name="realElapseSeconds">真实流逝时间</param>
        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            m_ElapseSeconds += elapseSeconds;   // 将已过时间加上当帧时间
            // A KeepTime of zero or less disables the timeout, leaving the effect shown until
            // something else hides it.
            if (Data.KeepTime <= 0)
            {
                return;
            }

            // 如果已过时间达到或超过保持的时间
            if (m_ElapseSeconds >= Data.KeepTime)
            {
                // With the default 3 seconds and about 0.0167 seconds per frame, this fires after
                // roughly 180 updates.
                GameEntry.Entity.HideEntity(this);  // 隐藏当前实体
            }
        }

        /// <summary>
        /// 绑定实体时调用
        /// </summary>
        /// <param name="parentEntity">父实体</param>
        /// <param name="parentTransform">父实体重点变换组件</param>
        /// <param name="userData">用户自定义数据</param>
        protected override void OnAttachTo(UnityGameFramework.Runtime.EntityLogic parentEntity, UnityEngine.Transform parentTransform, object userData)
        {
            base.OnAttachTo(parentEntity, parentTransform, userData);

            // Local offsets are applied after parenting, so they are relative to the parent
            // transform; the defaults of zero place the effect at the parent's origin.
            CachedTransform.localPosition = Data.LocalPosition;
            CachedTransform.localEulerAngles = Data.LocalEuler;
        }
    }
}
