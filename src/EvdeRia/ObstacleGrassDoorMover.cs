/*
 * A sliding door that costs bags on contact and then shatters. Awake sets a swing of 1.5 units
 * each side of centre, taking 2 seconds per leg. IOnAddBag marks the door stopped so it no longer
 * reports collisions, then kills the slide and demolishes the mesh with RayFire.
 */
using DG.Tweening;
using GameFramework.Event;
using RayFire;
using UnityEngine;

namespace EvdeRia
{
    public class ObstacleGrassDoorMover : ObstacleXMove, IAddBagAble, IShouldEffect, IColliderAble, IPlaySoundAble
    {
        private RayfireRigid moverRayfire;
        private bool stop;
        
        protected override void Awake()
        {
            // base.Awake runs first so the sequence and mover exist, and ObstacleXMove.Start later
            // builds the loop from these values.
            base.Awake();
            min = -1.5f;
            max = 1.5f;
            moveTime = 2f;
            moverRayfire = mover.GetComponent<RayfireRigid>();
        }
        
        public void Rayfire()
        {
            // Killed without completing, so the door breaks where it currently stands.
            sequence.Kill(false);
            moverRayfire.demolitionType = DemolitionType.Runtime;
            moverRayfire.Activate();
            moverRayfire.Demolish();
        }

        public int IBagCountShouldAdd()
        {
            return GameEntry.Config.GetInt("ObstacleDoor.SubCount");
        }

        public AddBagType IGetAddType()
        {
            return AddBagType.Wrong;
        }

        public void IOnAddBag(Transform other)
        {
            stop = true;
            Rayfire();
        }

        public int IEffectId()
        {
            return 0;
        }

        public string IAnimName()
        {
            return "Ani_LevelDown";
        }

        public bool IColliderAble()
        {
            return !stop;
        }

        public bool IVibrate()
        {
            return true;
        }

        public float IAnimTime()
        {
            return 0.3f;
        }

        public int ISoundIdToPlay()
        {
            return 1006;
        }

        public bool IPlaySingle()
        {
            return false;
        }
    }
}
