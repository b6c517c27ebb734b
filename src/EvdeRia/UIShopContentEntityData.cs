// =========================================
// 描  述：这里是store UIShopWindow自己player用到的数据【注意，持续更新】
//==========================================

namespace EvdeRia
{
    /// <summary>
    /// Shown through ShowUIShopContent, which uses MyPlayerEntity logic in the UIShop group at
    /// priority 110.
    /// </summary>
    public class UIShopContentEntityData : DefaultEntityData
    {
        public bool IsDefault;

        public UIShopContentEntityData(int typeId) : base(typeId)
        {
        }
    }
}
