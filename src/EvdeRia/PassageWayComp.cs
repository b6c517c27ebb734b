/*
 * A one-time pickup that adds Passageway.AddCount bags. The first IOnAddBag sets passed, so
 * IColliderAble reports false from then on, and hides the object.
 */
using UnityEngine;

namespace EvdeRia
{
    public class PassageWayComp: MonoBehaviour, IAddBagAble,IColliderAble,IShouldEffect
    {
        private bool passed;

        public string IAnimName()
        {
            return string.Empty;
        }

        public float IAnimTime()
        {
            return 0f;
        }

        public int IBagCountShouldAdd()
        {
            return GameEntry.Config.GetInt("Passageway.AddCount");
        }

        public bool IColliderAble()
        {
            return !passed;
        }

        public int IEffectId()
        {
            return 0;
        }

        public AddBagType IGetAddType()
        {
            return AddBagType.Add;
        }

        public void IOnAddBag(Transform other)
        {
            // Set before hiding so that any later collision query already sees the passage as
            // used.
            passed = true;
            gameObject.SetActive(false);
        }

        public bool IVibrate()
        {
            return true;
        }
    }
}
