// =========================================
// 描  述：特效实体数据，增加了持续时间的属性。
//==========================================

namespace EvdeRia
{
    /// <summary>
    /// 特效实体类
    /// </summary>
    public class EffectEntityData : DefaultEntityData
    {
        /// <summary>
        /// 当前特效保持的时间
        /// </summary>
        float m_KeepTime;

        public EffectEntityData(int typeId) : base(typeId)
        {
            // Effect hides itself after this many seconds; zero or less keeps it shown until
            // hidden elsewhere.
            m_KeepTime = 3f;    // 将默认持续时间设置为 3 秒
        }

        /// <summary>
        /// 特效保持的时间
        /// </summary>
        public float KeepTime
        {
            get { return m_KeepTime; }
            set { m_KeepTime = value; }
        }
    }
}
