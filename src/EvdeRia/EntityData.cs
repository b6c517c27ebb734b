// =========================================
// 描  述：实体数据的基类
//==========================================

using System;
using UnityEngine;

namespace EvdeRia
{
    /// <summary>
    /// 实体数据基类
    /// </summary>
    [Serializable]
    public abstract class EntityData
    {
        /// <summary>
        /// 实体的编号
        /// </summary>
        [SerializeField]
        private int m_Id;

        /// <summary>
        /// 实体的类型编号
        /// </summary>
        [SerializeField]
        private int m_TypeId;

        /// <summary>
        /// 实体的位置
        /// </summary>
        [SerializeField]
        private Vector3 m_Position = Vector3.zero;

        /// <summary>
        /// 实体的旋转角度
        /// </summary>
        [SerializeField]
        private Quaternion m_Rotation = Quaternion.identity;

        /// <summary>
        /// 实体数据构造函数
        /// </summary>
        /// <param name="typeId">实体类型编号</param>
        public EntityData(int typeId)
        {
            // Ids come from GenerateSerialId, so they run -1, -2, -3 and so on in creation order;
            // GameEntry.Entity must exist before any data is built this way.
            m_Id = GameEntry.Entity.GenerateSerialId();
            m_TypeId = typeId;
        }

        /// <summary>
        /// 实体数据构造函数
        /// </summary>
        /// <param name="entityId">实体编号</param>
        /// <param name="typeId">实体类型编号</param>
        public EntityData(int entityId, int typeId)
        {
            // Takes the id as given instead of drawing one from the serial counter.
            m_Id = entityId;
            m_TypeId = typeId;
        }

        /// <summary>
        /// 获取实体编号
        /// </summary>
        public int Id
        {
            // Read-only after construction; ShowEntity uses it as the framework entity id, and
            // other data refers to it through OwnerId.
            get
            {
                return m_Id;
            }
        }

    
        /// <summary>
        /// 获取或设置实体类型编号
        /// </summary>
        public int TypeId
        {
            // ShowEntity looks up the DREntity row by this value to pick the asset, so changing it
            // before showing changes what is loaded.
            get
            {
                return m_TypeId;
            }
            set
            {
                m_TypeId = value;
            }
        }

        /// <summary>
        /// 获取或设置实体位置
        /// </summary>
        public Vector3 Position
        {
            // Starts at Vector3.zero unless set, for example by EntityDataFactory from its
            // position argument.
            get
            {
                return m_Position;
            }
            set
            {
                m_Position = value;
            }
        }

        /// <summary>
        /// 获取或设置实体旋转角度
        /// </summary>
        public Quaternion Rotation
        {
            // Starts as Quaternion.identity, meaning no rotation, unless a caller such as
            // CryGirlEntity copies a transform's rotation in.
            get
            {
                return m_Rotation;
            }
            set
            {
                m_Rotation = value;
            }
        }


    }
}
