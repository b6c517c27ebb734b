/*
 * Launches a rose toward a random spot near the scene object named EndPoint when it is shown. One
 * random offset in the range -10 to 10 is added to both the end point's x and z. The direction to
 * that spot is normalized, its y is replaced with a random lift from 0 to 1, and an impulse of six
 * times that vector is applied.
 */
using System;
using DG.Tweening;
using GameFramework;
using UnityEngine;
using UnityGameFramework.Runtime;
using Utility = GameFramework.Utility;

namespace EvdeRia
{
	/// <summary>
	/// fly to the EndPoint
	/// </summary>
    public class RoseEntity : Entity
    {
        private float power = 10f;

        public Transform EndPoint;
        private Rigidbody rb;
        private Vector3 dir;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            rb = transform.GetComponent<Rigidbody>();
        }

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            EndPoint = GameObject.Find("EndPoint").transform;
            int min = -10, max = 10;
            double offset = Utility.Random.GetRandomDouble();
            // Maps the random 0 to 1 value into -10 to 10: 0.25 gives 0.25 * 20 - 10 = -5.
            offset = (offset * (max - min)) + min;
            double x = EndPoint.position.x + offset;
            double z = EndPoint.position.z + offset;
            Vector3 target = new Vector3((float)x, 0, (float)z);
            dir = target - transform.position;
            dir.Normalize();
            dir.y = (float)Utility.Random.GetRandomDouble();
            rb.WakeUp();
            rb.AddForce(dir * 6, ForceMode.Impulse);
        }


        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
        }
    }
}
