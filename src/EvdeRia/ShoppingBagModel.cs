/*
 * Looks up a player-part record by key name and keeps its parsed DRPlayerPart.
 */
using UnityEngine;
using UnityEngine.Assertions;

namespace EvdeRia
{
    public class ShoppingBagModel
    {
        public DRPlayerPart PartData;

        public ShoppingBagModel(string keyName)
        {
            PartData = GameEntry.PlayerPart.GetDataByKeyName(keyName).Parse();
        }
    }
}
