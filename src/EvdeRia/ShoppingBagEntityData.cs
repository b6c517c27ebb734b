// =========================================
// 描  述：这里是存储Load购物袋用到的数据【注意，持续更新】
//==========================================

using System;
using UnityEngine;

namespace EvdeRia
{
    [Serializable]
    public class ShoppingBagEntityData : DefaultEntityData
    {
        /// <summary>
        /// 0为主面 1为副面
        /// </summary>
        public int MatBlockIndex;

        public int CachedBagId;

        public DRPlayerPart PartData;

        public Transform ParentTrans;

        public bool Special;

        /// <summary>
        /// MergeBagEntity reads this flag to choose its original texture over the scene's bag
        /// texture.
        /// </summary>
        public bool isfromShop;

        public IHandleShoppingBagAble HandleShoppingBagAble;

        public ChangeBagCountWay ShowWay;

        /// <summary>
        /// 联动，跟随此bag
        /// </summary>
        public ShoppingBagEntityData FollowBagData;

        /// <summary>
        /// A null partKeyName returns before any lookup, leaving PartData null and MatBlockIndex 0
        /// regardless of typeId.
        /// </summary>
        public ShoppingBagEntityData(string partKeyName,int typeId) : base(typeId)
        {
            if (partKeyName == null)
            {
                return;
            }
            PartData = GameEntry.PlayerPart.GetDataByKeyName(partKeyName).Parse();

            // Type id 2100 is the only one that switches to index 1; every other type keeps the
            // default 0.
            if (typeId == 2100)
            {
                MatBlockIndex = 1;
            }
        }
    }
}
