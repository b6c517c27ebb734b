/*
 * Makes a wardrobe a pickup whose outcome, Right or Wrong, is picked at random in Start. The
 * outcome chooses the animation name and the config key for the bag count. Once added to the bag,
 * it makes IColliderAble return false, swings both doors open, punches its scale and deactivates
 * itself 0.7 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace EvdeRia
{
    public class SceneWardrobeComp : MonoBehaviour, IAddBagAble, IShouldEffect, IColliderAble, IStopMove
    {
        /// <summary>
        /// The value stays Right until Start runs the random pick.
        /// </summary>
        private AddBagType addBagType = AddBagType.Right;
        private Transform leftDoor;
        private Transform rightDoor;
        private bool collidered = false;
        public string IAnimName()
        {
            return addBagType==AddBagType.Right ?"Ani_Victory1":"Ani_Fail1";
        }

        public int IBagCountShouldAdd()
        {
            // For example, Right reads Wardrobe.AddCount and Wrong reads Wardrobe.SubCount.
            return GameEntry.Config.GetInt(addBagType==AddBagType.Right?"Wardrobe.AddCount":"Wardrobe.SubCount");
        }

        public int IEffectId()
        {
            return 0;
        }

        public AddBagType IGetAddType()
        {
            return addBagType;
        }

        public void IOnAddBag(Transform other)
        {
            // This is set first so that IColliderAble refuses further contacts during the 0.7
            // seconds before the object is hidden.
            collidered = true;
            leftDoor.DOLocalRotate(new Vector3(0, 75, 0), 0.2f);
            rightDoor.DOLocalRotate(new Vector3(0, -75, 0), 0.2f);
            // The punch is 30% of the current scale, so a uniform scale of 2 punches by 0.6 on
            // each axis.
            transform.DOPunchScale(transform.localScale * 0.3f, 0.3f, 2, 0.1f);
            StartCoroutine(delayInActive());
        }

        public bool IVibrate()
        {
            return true;
        }

        private void Start()
        {
            // Only a result of 1 gives Right, and anything else gives Wrong, so the type is always
            // one of those two values.
            addBagType = ML.MathUtil.Random(0, 2) == 1 ? AddBagType.Right : AddBagType.Wrong;
            // Both door children must exist under these names before IOnAddBag runs, since it
            // animates them directly.
            leftDoor = transform.Find("Wardrobe1_L");
            rightDoor = transform.Find("Wardrobe1_R");
        }

        private IEnumerator delayInActive()
        {
            // The 0.7-second wait outlasts the 0.2-second door swing and the 0.3-second punch, so
            // both finish before the object is hidden.
            yield return new WaitForSeconds(0.7f);
            gameObject.SetActive(false);
        }

        public bool IColliderAble()
        {
            return !collidered;
        }

        public float IStopInterval()
        {
            // The stop interval and the animation time are both 0.9 seconds.
            return 0.9f;
        }

        public float IAnimTime()
        {
            return 0.9f;
        }
    }
}
