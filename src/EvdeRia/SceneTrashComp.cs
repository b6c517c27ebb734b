/*
 * Makes a scene object a wrong pickup. Its bag count comes from the Trash.SubCount config value,
 * and it has no animation name, a 0.3-second animation time and effect id 0. It also asks for
 * vibration and gives sound id 1002 with IPlaySingle false. When it is added to the bag, it
 * deactivates itself.
 */
using UnityEngine;
using DG.Tweening;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class SceneTrashComp : MonoBehaviour, IAddBagAble, IShouldEffect, IPlaySoundAble
    {
        public string IAnimName()
        {
            return string.Empty;
        }
        public float IAnimTime()
        {
            return 0.3f;
        }

        /// <summary>
        /// This is virtual so that subclasses can read their count from other config keys.
        /// </summary>
        public virtual int IBagCountShouldAdd()
        {
            return GameEntry.Config.GetInt("Trash.SubCount");
        }

        public int IEffectId()
        {
            return 0;
        }

        public AddBagType IGetAddType()
        {
            return AddBagType.Wrong;
        }

        public virtual void IOnAddBag(Transform other)
        {
            // Deactivating the object takes it out of the scene at once, with no delay.
            gameObject.SetActive(false);
        }

        public bool IVibrate()
        {
            return true;
        }

        public int ISoundIdToPlay()
        {
            return 1002;
        }

        public bool IPlaySingle()
        {
            return false;
        }
    }
}
