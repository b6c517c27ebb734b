// =========================================
// 描  述：这里是存储Load角色用到的数据【注意，持续更新】
//==========================================

using UnityEngine;

namespace EvdeRia
{
    [System.Serializable]
    public class PlayerEntityData :DefaultEntityData
    {
        /// <summary>
        /// 是否是从商店界面LoadPart数据
        /// </summary>
        public bool isfromshop;
        /// <summary>
        /// 最外层的根Entity(娃娃公主root)，用于切装中的Attach   
        /// </summary>
        public PlayerRootEntity m_root { get; set; }
        /// <summary>
        /// 要LoadPart到的目标Entity的唯一ID（Attach和Hide）
        /// </summary>
        public int m_TargetId { get; set; }
        /// <summary>
        /// 玩家Id
        /// </summary>
        public int PlayerId;
        /// <summary>
        /// 玩家配表对象
        /// </summary>
        public DRPlayer DRPlayer;
        /// <summary>
        /// 移动速度
        /// </summary>
        public float MoveSpeed = 6f;
        /// <summary>
        /// 当前角色的数据类型，用来决定Load配件时，是加载已注册的贴图还是重新解析一次
        /// </summary>
        public DataType m_DataType = DataType.Default;

        /// <summary>
        /// Calls the single-argument base constructor, so Id is a fresh negative serial id and
        /// typeId selects the entity table row.
        /// </summary>
        public PlayerEntityData(int typeId) : base(typeId)
        {

        }
        /// <summary>
        /// 加载实体的配件
        /// </summary>
        /// <param name="id">资源id</param>
        /// <param name="def">是否为默认配件。区分是否是默认配件，是为了在将来换装时。</param>
        public void LoadPartAsset(int id, bool def = false)
        {
            // A part id of 0 is skipped. Otherwise the part is spawned at (1000, 1000, 1000) with
            // this player's Id as OwnerId, and with the shop flag and data type copied from this
            // player.
            if (id == 0) return;

            //加载配件
            GameEntry.Entity.ShowPlayerPart(new PlayerPartEntityData(id)
            {
                Position = new Vector3(1000, 1000, 1000),
                OwnerId = this.Id,
                IsDefault = def,
                IsShop = this.isfromshop,
                m_DataType = this.m_DataType
            });
        }

        

        /// <summary>
        /// 加载一整套时装的零件
        /// </summary>
        /// <param name="FashionIndex"></param>
        public void LoadPartsOfFashion(int FashionIndex)
        {
            // FashionIndex counts from 1 while the character slots count from 0, so fashion 1
            // reads slot 0.
            var charator = GetDRCharator(FashionIndex - 1);

            // Each part id in the row is loaded with def false; ids of 0 are skipped inside
            // LoadPartAsset.
            for (int i = 0, count = charator.PartIdCount; i < count; i++)
            {
                var partId= charator.GetPartIdAt(i);
                LoadPartAsset(partId);
            }
        }

        public DRCharator GetDRCharator(int index)
        {
            // Needs DRPlayer, which EntityDataFactory fills; the slot index maps to a character
            // id, and the DRCharator row is fetched by that id.
            var charatorId =  DRPlayer.GetCharactorAt(index);
            return GameEntry.DataTable.GetDataTable<DRCharator>().GetDataRow(charatorId);
        }
    }
}
