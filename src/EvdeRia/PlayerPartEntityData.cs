// =========================================
// 描  述：这里是存储Load配件用到的数据【注意，持续更新】
//==========================================

namespace EvdeRia
{
    public class PlayerPartEntityData : DefaultEntityData
    {
        public DRPlayerPart PartData;

        public bool IsDefault;

        /// <summary>
        /// 是否已商店界面LoadPart
        /// </summary>
        public bool IsShop;
        /// <summary>
        /// 当前角色的数据类型，用来决定Load配件时，是加载已注册的贴图还是重新解析一次
        /// </summary>
        public DataType m_DataType = DataType.Default;

        public PlayerPartEntityData(int typeId) : base(typeId)
        {
            // typeId doubles as the part id: it is parsed from PlayerPart here and also used by
            // ShowEntity to find the entity row, because LoadPartAsset passes each part id.
            PartData = GameEntry.PlayerPart.GetDataById(typeId).Parse();
        }
    }
}
