/*
 * A mud patch that removes Mud.SubCount bags as the Wrong kind, plays Ani_Hit2 for 0.3 seconds and
 * vibrates. Unlike the bag pickups it stays active after a hit, and each hit spawns an effect
 * entity at its position.
 */
using UnityEngine;

namespace EvdeRia
{
    public class SceneMudComp : MonoBehaviour, IAddBagAble, IShouldEffect, IPlaySoundAble
    {
        public string IAnimName()
        {
            return "Ani_Hit2";
        }

        public float IAnimTime()
        {
            return 0.3f;
        }

        public int IBagCountShouldAdd()
        {
            return GameEntry.Config.GetInt("Mud.SubCount");
        }

        public int IEffectId()
        {
            return 0;
        }

        public AddBagType IGetAddType()
        {
            return AddBagType.Wrong;
        }

        public void IOnAddBag(Transform other)
        {
            EntityExtension.ShowEffect(GameEntry.Entity, new EffectEntityData(3002){Position = transform.position,OwnerId = 0});
        }

        public bool IVibrate()
        {
            return true;
        }

        public int ISoundIdToPlay()
        {
            return 1011;
        }

        public bool IPlaySingle()
        {
            return false;
        }
    }
}
