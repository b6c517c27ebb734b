/*
 * Builds the data objects for player entities from the DRPlayer table. Every PlayerEntityData
 * overload ends in the one-argument version, which reads the DRPlayer row by playerId, logs an
 * error and returns null when the row is missing, and otherwise uses the row's EntityId as the
 * entity type. The other overloads only add position, root, target or shop settings on top and
 * pass a null straight back, so callers must check for null. PlayerRootData reads the same row but
 * takes its type id from the caller.
 */
namespace EvdeRia
{
    /// <summary>
    /// 实体数据的工厂
    /// </summary>
    public static class EntityDataFactory
    {
       

        /// <summary>
        /// 获得玩家实体的数据
        /// </summary>
        /// <param name="playerId">玩家Id</param>
        /// <param name="position">初始位置，如1000(在PlayerEntityData， Position= new Vector3(数值, 数值, 数值);)</param>
        /// <param name="targetId">attach的父亲ID</param>
        /// <param name="root">最外层的根实体</param>
        /// <returns>数据</returns>
        public static PlayerEntityData PlayerEntityData(int playerId, UnityEngine.Vector3 position, int targetId, PlayerRootEntity root)
        {
            // Builds on the single-argument overload; targetId is the entity the parts attach to.
            var data = PlayerEntityData(playerId);
            if (data == null) return null;
            data.Position = position;
            data.m_root = root;
            data.m_TargetId = targetId;
            return data;
        }

        /// <summary>
        /// Marks the data as coming from the shop; LoadPartAsset copies both isfromshop and
        /// m_DataType into every part it spawns.
        /// </summary>
        public static PlayerEntityData PlayerEntityData(int playerId, UnityEngine.Vector3 position,bool isFromShop)
        {
            var data = PlayerEntityData(playerId, position);
            if (data == null) return null;
            data.isfromshop = isFromShop;
            data.m_DataType = DataType.InShop;
            return data;
        }

        /// <summary>
        /// 获得玩家实体的数据
        /// </summary>
        /// <param name="playerId">玩家Id</param>
        /// <param name="position">attach的父亲初始位置</param>
        /// <returns></returns>
        public static PlayerEntityData PlayerEntityData(int playerId,UnityEngine.Vector3 position)
        {
            var data = PlayerEntityData(playerId);
            if (data == null) return null;
            data.Position = position;

            return data;
        }

        /// <summary>
        /// 获得玩家实体的数据
        /// </summary>
        /// <param name="playerId">玩家Id</param>
        /// <returns>PlayerEntityData</returns>
        public static PlayerEntityData PlayerEntityData(int playerId)
        {
            DRPlayer drPlayer = GameEntry.DataTable.GetDataTable<DRPlayer>().GetDataRow(playerId);
            if (drPlayer == null)
            {
                UnityGameFramework.Runtime.Log.Error("玩家配置表数据 编号 '{0}' 不存在", playerId);
                return null;
            }

            //创建一个玩家数据。实体Id
           var data=  new PlayerEntityData(drPlayer.EntityId)
            { DRPlayer = drPlayer, MoveSpeed = drPlayer.MoveSpeed, PlayerId = playerId };
            
            data.GetDRCharator(0);


            // The returned data already carries DRPlayer, MoveSpeed and PlayerId from the row; its
            // type id is drPlayer.EntityId, not playerId, and the table speed replaces the field
            // default of 6.
            return data;
        }
        
        /// <summary>
        /// 获得玩家实体的数据
        /// </summary>
        /// <param name="typeId">实体类型id</param>
        /// <param name="playerId">玩家Id</param>
        /// <returns>PlayerRootData</returns>
        public static PlayerRootData PlayerRootData(int typeId,int playerId)
        {
            DRPlayer drPlayer = GameEntry.DataTable.GetDataTable<DRPlayer>().GetDataRow(playerId);
            if (drPlayer == null)
            {
                UnityGameFramework.Runtime.Log.Error("玩家配置表数据 编号 '{0}' 不存在", playerId);
                return null;
            }

            // Only DRPlayer is filled in; position, owner and the other fields keep their
            // DefaultEntityData defaults.
            return new PlayerRootData(typeId) { DRPlayer = drPlayer};
        }
    }
}
