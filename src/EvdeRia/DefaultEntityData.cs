// =========================================
// 描  述：增加了发送者和拥有者的数据，同时储存了本地位置和本地角度
//==========================================

using UnityEngine;

namespace EvdeRia
{
    /// <summary>
    /// 默认实体数据
    /// </summary>
    public class DefaultEntityData : EntityData
    {
        /// <summary>
        /// 发送者唯一编号
        /// </summary>
        public int Senderid;

        /// <summary>
        /// 拥有者唯一编号
        /// </summary>
        public int OwnerId;

        /// <summary>
        /// 本地位置
        /// </summary>
        public Vector3 LocalPosition = Vector3.zero;

        /// <summary>
        /// 本地角度
        /// </summary>
        public Vector3 LocalEuler = Vector3.zero;

        /// <summary>
        /// Takes a fresh negative serial id from the entity component.
        /// </summary>
        public DefaultEntityData(int typeId) : base(typeId)
        {
        }

        /// <summary>
        /// Uses the given id as is; it must not clash with an entity already shown.
        /// </summary>
        public DefaultEntityData(int entityId, int typeId) : base(entityId, typeId)
        {
        }
    }
}
