/*
 * Keeps the shopping-bag entities shown on a player in step with the player's bag score, using two
 * interchangeable strategies over a shared abstract base. Each strategy records the entity ids it
 * has shown. When the count rises it adds entities through the player, and when it falls it drops
 * the most recently added ones. The merge strategy splits the score into single bags and merged
 * bags, reloads both lists, then repositions every bag by its index in the combined list. The
 * no-merge strategy shows one bag per score point. Reset and RemoveBagId only change the tracked
 * ids; the player does the actual showing and dropping.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GameFramework.Event;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    /// <summary>
    /// Base for the bag display strategies; it holds the player that every subclass calls to show,
    /// drop and place bag entities.
    /// </summary>
    public abstract class PlayerShowShoppingBagAB
    {
        protected PlayerEntity player;
        
        public abstract void ClearShoppingBagEntityIds();
        public PlayerShowShoppingBagAB(PlayerEntity player)
        {
            this.player = player;
        }
        
        /// <summary>
        /// Called with the score before and after a change. Subclasses work out how many bag
        /// entities to add or drop from these values or from the player's current score.
        /// </summary>
        public abstract void OnAddShoppingBagScore(int oldCount, int newCount, ChangeBagCountWay chnageBagCountWay = ChangeBagCountWay.None);
        
        /// <summary>
        /// In the shown subclasses this only forgets the tracked ids; the entities themselves are
        /// not dropped here.
        /// </summary>
        public virtual void Reset()
        {
            ClearShoppingBagEntityIds();
        }

        public abstract List<int> GetShoppingBagEntityIds();

        /// <summary>
        /// Lets a bag removed elsewhere stop being tracked, so later count changes do not try to
        /// drop it again.
        /// </summary>
        public abstract void RemoveBagId(int bagId);
    }

    /// <summary>
    /// 展示购物袋的方式 合并购物袋
    /// </summary>
    public class PlayerShowShoppingBagABMerge : PlayerShowShoppingBagAB
    {
        public List<int> level1BagEntityIds = new List<int>();
        public List<int> level2BagEntityIds = new List<int>();
        private const int Level2BagId = 2100;
        private const int Level2BagId2 = 2101;
        /// <summary>
        /// Number of single bags that merge into one level-2 bag. The constructor replaces this
        /// default with the config value, which must be positive because it is used as a divisor
        /// and a modulus.
        /// </summary>
        private int bagCount4Merge = 10;
        
        /// <summary>
        /// Reused buffer returned by GetShoppingBagEntityIds; its contents are replaced on every
        /// call.
        /// </summary>
        private List<int> allBagEntityIds = new List<int>(40);
        
        public PlayerShowShoppingBagABMerge(PlayerEntity player) : base(player)
        {
            bagCount4Merge = GameEntry.Config.GetInt("MergeOfBag.Count");
        }

        public override void ClearShoppingBagEntityIds()
        {
            level1BagEntityIds.Clear();
            level2BagEntityIds.Clear();
        }

        public override void RemoveBagId(int bagId)
        {
            if (level1BagEntityIds.Contains(bagId))
            {
                level1BagEntityIds.Remove(bagId);
            }

            if (level2BagEntityIds.Contains(bagId))
            {
                level2BagEntityIds.Remove(bagId);
            }
        }

        public override List<int> GetShoppingBagEntityIds()
        {
            allBagEntityIds.Clear();
            allBagEntityIds.AddRange(level1BagEntityIds);
            allBagEntityIds.AddRange(level2BagEntityIds);

            // Callers get the shared buffer, ordered level-1 ids then level-2 ids. The next call
            // rewrites it, so copy it if it must outlive that call.
            return allBagEntityIds;
        }

        public override void OnAddShoppingBagScore(int oldCount, int newCount, ChangeBagCountWay chnageBagCountWay = ChangeBagCountWay.None)
        {
            // Only the sign of this delta is used; it decides how removed bags leave, not how many
            // are removed.
            var deltaCount = newCount - oldCount;
            
            var bagId = player.GetSelectedShoppingBagId();
            // Counts come from the player's current score, not from newCount. For example, with 10
            // bags per merge and a score of 23, three level-1 bags and two level-2 bags are shown.
            var level1Count = player.CurrentShoppingBagScore % bagCount4Merge;
            var level2Count = player.CurrentShoppingBagScore / bagCount4Merge;

            ReloadBagCount(level1Count, bagId, level1BagEntityIds, deltaCount < 0);
            // Level-2 bags always use the fixed type 2100 and are flagged special, while level-1
            // bags use the player's selected bag.
            ReloadBagCount(level2Count, Level2BagId, level2BagEntityIds, deltaCount < 0, true);
            
            // Runs after both lists change, because each bag's slot depends on its index across
            // both lists.
            ReplaceBag();
        }

        /// <summary>
        /// 重置购物袋数量
        /// </summary>
        /// <param name="newCount"></param>
        /// <param name="bagId">购物袋Id</param>
        /// <param name="old"></param>
        /// <param name="less">是否是减少的方式掉落的 和撞击掉落保持一样是感觉偏飞出去 其他的方式就是缩小的方式给以销毁</param>
        private void ReloadBagCount(int newCount, int bagId, List<int> old, bool less, bool special = false)
        {
            // Brings the list to newCount entities by working from its end. Surplus ids are
            // dropped last-in first-out, and missing bags are shown with their list index as
            // position. For example, 5 tracked with newCount 2 drops the last three; 1 tracked
            // with newCount 4 shows three at indexes 1, 2 and 3.
            var oldCount = old.Count;
            var delta = newCount - oldCount;
            var deltaAbs = Mathf.Abs(delta);

            if (delta < 0)
            {
                if (old.Count <= 0)
                {
                    return;
                }
                //卸载购物袋
                for (int i = 0; i < deltaAbs; i++)
                {
                    var bagEntityId = old[old.Count - 1];
                    // A falling score makes bags leave the Obstacle way. Any other cause uses the
                    // Clean way. For example, a score rising from 29 to 30 with 10 per merge takes
                    // level-1 from 9 to 0, so those nine are cleaned while one level-2 bag
                    // appears.
                    player.DropShoppingBag(bagEntityId, less ? ChangeBagCountWay.Obstacle : ChangeBagCountWay.Clean);
                    old.Remove(bagEntityId);
                }
            }
            else
            {
                //加载新的购物袋
                for (int i = 0; i < deltaAbs; i++)
                {
                    var data = player.ShowShoppingBag(bagId, old.Count, special: special);
                    old.Add(data.Id);
                }
            }
        }

        /// <summary>
        /// 重新整理摆放购物袋
        /// </summary>
        private void ReplaceBag()
        {
            var allBagEntities = GetShoppingBagEntityIds();
            for (var i = 0; i < allBagEntities.Count; i++)
            {
                var entityId = allBagEntities[i];
                var entity = GameEntry.Entity.GetGameEntity(entityId) as ShoppingBagEntity;
                if (null == entity)
                {
                    continue;
                }
                
                // The index i across the combined list decides the slot, so level-2 bags sit after
                // all level-1 bags and shift whenever the level-1 count changes. Missing entities
                // are skipped but still use up their index.
                var data = player.CreateShoppingBagDataOfIndex(i, null, entity.Data.TypeId, entity.Data.Special);
                entity.ChangeParent(data.OwnerId,data.ParentTrans, data);
            }
        }

        private void ShowTempBagForMerge(ShoppingBagEntityData followData)
        {
            var existBagCount = level1BagEntityIds.Count;
            for (var i = 0; i < 10; i++)
            {
                var bagId = player.GetSelectedShoppingBagId();
                Transform parent;
                int floorIndex;
                int placeIndex = player.ShoppingBagPlaceInfo(existBagCount+i, out floorIndex, out parent);
                Vector3 localPos  = player.ShoppingBagLocalPositionOfFloor(placeIndex, floorIndex);
                Vector3 localEuler = player.ShoppingBagLocalEulerOfFloor(placeIndex, floorIndex);
                var data = new ShoppingBagEntityData(null, bagId)
                {
                    ParentTrans = parent,
                    LocalPosition = localPos,
                    LocalEuler = localEuler,
                    Special = false,
                    ShowWay = ChangeBagCountWay.TmpForMerge,
                    FollowBagData = followData,
                };
                player.Internal_ShowShoppingBagEntity(data);
            }
        }
    }

    /// <summary>
    /// 展示购物袋的方式 不使用合并购物袋 所有的购物袋都是同一个样式
    /// </summary>
    public class PlayerShowShoppingBagABNoMerge : PlayerShowShoppingBagAB
    {
        /// <summary>
        /// One entity id per score point, in the order the bags were shown.
        /// </summary>
        List<int> entityIds = new List<int>();
        
        public PlayerShowShoppingBagABNoMerge(PlayerEntity player):base(player)
        {
        }

        public override List<int> GetShoppingBagEntityIds()
        {
            return entityIds;
        }

        public override void ClearShoppingBagEntityIds()
        {
            entityIds.Clear();
        }

        public override void RemoveBagId(int bagId)
        {
            if (entityIds.Contains(bagId))
            {
                entityIds.Remove(bagId);
            }
        }

        public override void OnAddShoppingBagScore(int oldCount, int newCount, ChangeBagCountWay chnageBagCountWay = ChangeBagCountWay.None)
        {
            int delta = newCount - oldCount;
            int deltaAbs = Mathf.Abs(delta);

            var bagId = player.GetSelectedShoppingBagId();
            
            // A zero delta enters this branch and shows nothing.
            if (delta >= 0)
            {
                for (int i = 0; i < deltaAbs; i++)
                {
                    var data = player.ShowShoppingBag(bagId, entityIds.Count);
                    entityIds.Add(data.Id);
                }
            }
            else
            {
                //卸载购物袋
                for (int i = 0; i < deltaAbs; i++)
                {
                    // Stops early once nothing is left, so a decrease larger than the tracked
                    // count drops only the bags that exist.
                    if (entityIds.Count <= 0)
                    {
                        return;
                    }
                    var bagEntityId = entityIds[entityIds.Count - 1];
                    // Drops here always use the Obstacle way, whatever caused the decrease.
                    player.DropShoppingBag(bagEntityId, ChangeBagCountWay.Obstacle);
                    entityIds.Remove(bagEntityId);
                }
            }
        }
    }
}
