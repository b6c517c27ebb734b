// ===============================
// 描 述： 实体类的拓展方式
// =============================
using System;
using UnityEngine;
using UnityGameFramework.Runtime;
using EntityLogic = UnityGameFramework.Runtime.EntityLogic;

namespace EvdeRia
{
    /// <summary>
    /// 实体类的拓展方式
    /// </summary>
    public static class EntityExtension
    {
        /// <summary>
        /// Shared by all EntityComponent instances and starts at 0; it only counts downward.
        /// </summary>
        private static int s_SerialId;

        /// <summary>
        /// 取得实体
        /// </summary>
        /// <param name="entityId">实体编号</param>
        /// <returns>相对应的实体，若无，则返回null</returns>
        public static Entity GetGameEntity(this EntityComponent entityComponent, int entityId)
        {
            // A missing id yields null; Effect checks for it before attaching, and MergeBagEntity
            // hides itself when it gets null.
            UnityGameFramework.Runtime.Entity entity = entityComponent.GetEntity(entityId);
            if (entity == null)
            {
                return null;
            }

            // Cast directly, so a logic of any other type throws instead of returning null.
            return (Entity)entity.Logic;
        }

        /// <summary>
        /// 隐藏实体
        /// </summary>
        /// <param name="entity">实体</param>
        public static void HideEntity(this EntityComponent entityComponent, Entity entity)
        {
            // Passes the framework entity that the logic belongs to, since the component's own
            // overload takes that rather than the logic.
            entityComponent.HideEntity(entity.Entity);
        }

        /// <summary>
        /// 绑定父实体
        /// </summary>
        /// <param name="entity">父实体</param>
        /// <param name="ownerId">子级Id</param>
        /// <param name="parentTransformPath">父物体路径</param>
        /// <param name="userData">自定义数据</param>
        public static void AttachEntity(this EntityComponent entityComponent, Entity entity, int ownerId, string parentTransformPath = null, object userData = null)
        {
            // Forwards the framework entity behind the logic, together with the other arguments
            // unchanged.
            entityComponent.AttachEntity(entity.Entity, ownerId, parentTransformPath, userData);
        }

        /// <summary>
        /// 显示实体
        /// </summary>
        /// <param name="data">数据</param>
        public static void ShowPlayerPart(this EntityComponent entityComponent, PlayerPartEntityData data)
        {
            // Every Show helper here goes through the private ShowEntity and differs only in logic
            // class, entity group and priority; parts use the PlayerPart group at 90.
            entityComponent.ShowEntity(typeof(PlayerPartEntity), "PlayerPart", 90, data);
        }

        /// <summary>
        /// 显示实体
        /// </summary>
        /// <param name="data">数据</param>
        public static void ShowPlayerRoot(this EntityComponent entityComponent, PlayerRootData data)
        {
            entityComponent.ShowEntity(typeof(PlayerRootEntity), "Default", 90, data);
        }

        /// <summary>
        /// 显示实体
        /// </summary>
        /// <param name="data">数据</param>
        public static void ShowPlayer(this EntityComponent entityComponent, PlayerEntityData data)
        {
            // Player data is shown with MyPlayerEntity logic, the same class that
            // ShowUIShopContent uses in another group.
            entityComponent.ShowEntity(typeof(MyPlayerEntity), "Default", 90, data);
            
        }


     

    

        /// <summary>
        /// 显示特效实体
        /// </summary>
        /// <param name="data">数据</param>
        public static void ShowEffect(this EntityComponent entityComponent, EffectEntityData data)
        {
            // Effects and roses take priority 80, lower than the 90 used by players and bags.
            entityComponent.ShowEntity(typeof(Effect), "Default", 80, data);
        }

        public static void ShowRose(this EntityComponent entityComponent, DefaultEntityData data)
        {
            entityComponent.ShowEntity(typeof(RoseEntity), "Default", 80, data);
        }


        /// <summary>
        /// 显示购物袋实体
        /// </summary>
        /// <param name="data">数据</param>
        public static void ShowShoppingBag(this EntityComponent entityComponent, ShoppingBagEntityData data)
        {
            // Shopping, merge and road bags all share the Bag group at 90 and differ only in logic
            // class.
            entityComponent.ShowEntity(typeof(ShoppingBagEntity), "Bag", 90, data);
        }

        public static void ShowMegeBag(this EntityComponent entityComponent, ShoppingBagEntityData data)
        {
            entityComponent.ShowEntity(typeof(MergeBagEntity), "Bag", 90, data);
        }

        public static void ShowRoadBag(this EntityComponent entityComponent, DefaultEntityData data)
        {
            entityComponent.ShowEntity(typeof(RoadBagEntity), "Bag", 90, data);
        }

        public static void ShowCryGril(this EntityComponent entityComponent, DefaultEntityData data)
        {
            entityComponent.ShowEntity(typeof(CryGirlEntity), "Default", 90, data);
        }

        public static void ShowSceneGround(this EntityComponent entityComponent, DefaultEntityData data)
        {
            // The scene ground is the only entity here with priority 0 and the BackGround group.
            entityComponent.ShowEntity(typeof(SceneGroundEntity), "BackGround", 0, data);
        }
        /// <summary>
        /// 显示UIShop显示实体数据形象
        /// </summary>
        /// <param name="data">数据</param>
        public static void ShowUIShopContent(this EntityComponent entityComponent, UIShopContentEntityData data)
        {
            // Uses the UIShop group at 110, the highest priority in this class.
            entityComponent.ShowEntity(typeof(MyPlayerEntity), "UIShop", 110, data);
        }


        private static void ShowEntity(this EntityComponent entityComponent, Type logicType, string entityGroup, int priority, EntityData data)
        {
            // Null data only logs a warning; nothing is shown and nothing is thrown.
            if (data == null)
            {
                Log.Warning("Data is invalid.");
                return;
            }
            // The entity table row is keyed by TypeId, not Id; for example, a part shown by
            // LoadPartAsset uses its part id here to find its asset.
            DREntity drEntity = GameEntry.DataTable.GetDataTable<DREntity>().GetDataRow(data.TypeId);
            if (drEntity == null)
            {
                Log.Warning("Can not load entity id '{0}' from data table.", data.TypeId.ToString());
                return;
            }

            // data.Id becomes the framework entity id, and data itself is passed as userData,
            // which OnShow methods such as Effect's cast back to their data type.
            entityComponent.ShowEntity(data.Id, logicType, AssetUtility.GetEntityAsset(drEntity.AssetName), entityGroup, priority, data);
        }

        /// <summary>
        /// 生成实体的序列编号
        /// </summary>
        /// <returns>实体的序列编号</returns>
        public static int GenerateSerialId(this EntityComponent entityComponent)
        {
            // Pre-decrement gives -1 on the first call, then -2, -3 and so on, so the ids
            // generated start out negative.
            return --s_SerialId;
        }

  
    }
}
