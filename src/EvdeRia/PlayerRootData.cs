// =========================================
// 描  述：这里是存储Load角色Root用到的数据【注意，持续更新】
//==========================================

namespace EvdeRia
{
    /// <summary>
    /// Carries the player table row for a root entity; its type id comes from whoever calls
    /// EntityDataFactory.PlayerRootData.
    /// </summary>
    public class PlayerRootData : DefaultEntityData
    {
        public DRPlayer DRPlayer;

        public PlayerRootData(int typeId) : base(typeId)
        {

        }
    }
}
