/*
 * A gem pickup worth one gem that turns at 90 degrees per second. IOnAdd spawns an effect entity
 * at the gem's position and then hides the gem. It asks for vibration and a sound but no
 * animation.
 */
using FluffyUnderware.Curvy.ThirdParty;
using UnityEngine;

namespace EvdeRia
{
    public class SceneGem : MonoBehaviour, IAddGem, IShouldEffect, IPlaySoundAble
    {
        private void Update()
        {
            transform.AddLocalEulerY(90 * Time.deltaTime);
        }

        public string IAnimName()
        {
            return string.Empty;
        }

        public float IAnimTime()
        {
            return 0f;
        }

        public int IEffectId()
        {
            return 0;
        }

        public int IGemCountToAdd()
        {
            return 1;
        }

        public void IOnAdd(Transform other)
        {
            EntityExtension.ShowEffect(GameEntry.Entity, new EffectEntityData(3005){Position = transform.position,OwnerId = 0});
            // Deactivated rather than destroyed, so the gem stays in the scene as an inactive
            // object.
            gameObject.SetActive(false);
        }

        public bool IVibrate()
        {
            return true;
        }

        public int ISoundIdToPlay()
        {
            return 1005;
        }

        public bool IPlaySingle()
        {
            return false;
        }
    }
}
