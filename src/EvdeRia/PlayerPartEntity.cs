/*
 * Registers a shown part with its owning player: when the show data's type is Default, the owner
 * is looked up by OwnerId and given this part through AddPart; other data types do nothing.
 */
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    // part of player
    public class PlayerPartEntity : Entity
    {
        public PlayerPartEntityData Data;

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            Data = userData as PlayerPartEntityData;
            var dataType = Data.m_DataType;
            switch (dataType)
            {
                case DataType.Default:
                    PlayerEntity player = (PlayerEntity)GameEntry.Entity.GetGameEntity(Data.OwnerId);
                    player.AddPart(this);
                    break;
            }
        }
    }
}
