/*
 * A fan obstacle that costs two bags of the Wrong kind and plays a blow-up animation, without
 * vibration. Its blade child, ElectricFan1_B, spins constantly.
 */
using UnityEngine;

namespace EvdeRia
{
    public class SceneElectricFun : MonoBehaviour, IAddBagAble, IShouldEffect, IPlaySoundAble
    {
        private Transform mover;
        public int IBagCountShouldAdd()
        {
            return 2;
        }

        public AddBagType IGetAddType()
        {
            return AddBagType.Wrong;
        }

        public void IOnAddBag(Transform other)
        {
        }

        public int IEffectId()
        {
            return 0;
        }

        public string IAnimName()
        {
            return "Ani_BlowUp";
        }

        private void Start()
        {
            mover = transform.Find("ElectricFan1_B");
        }

        private void Update()
        {
            // 180 * 5 gives 900 degrees per second, two and a half turns; mover is set in Start,
            // which runs before the first Update.
            mover.AddLocalEulerY(Time.deltaTime * 180 * 5);
        }

        public bool IVibrate()
        {
            return false;
        }

        public float IAnimTime()
        {
            return 0.3f;
        }

        public int ISoundIdToPlay()
        {
            return 1027;
        }

        public bool IPlaySingle()
        {
            return false;
        }
    }
}
