/*
 * Makes a standing thief a pickup built on the trash behaviour. Start loops an idle animation, and
 * the bag count comes from ThiefsIdle.SubCount. When added to the bag, the thief stays visible and
 * only stops accepting further collisions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{

    public class ThiefsIdleComp : SceneTrashComp,IColliderAble
    {
        private Animator CachedAnimator;
        readonly string CachedAnimName = "Ani_Thiefldle1";
        bool collidered = false;

        // Start is called before the first frame update
        void Start()
        {
            CachedAnimator = GetComponent<Animator>();
            // An Animator is required on this same GameObject, and the idle state is cross-faded
            // in over 0.1 on layer 0.
            CachedAnimator.CrossFade(CachedAnimName, 0.1f, 0);
           
        }

        public override int IBagCountShouldAdd()
        {
            return GameEntry.Config.GetInt("ThiefsIdle.SubCount");
        }

        public override void IOnAddBag(Transform other)
        {
            // Unlike the base class, this override does not deactivate the object; it only flags
            // it so IColliderAble returns false afterwards.
            collidered = true;
        }

        public bool IColliderAble()
        {
            return !collidered;
        }

        IEnumerator DelayShowCachedAnim()
        {
            yield return new WaitForSeconds(1);
            CachedAnimator.CrossFade(CachedAnimName, 0.1f, 0);
        }
    }
}
