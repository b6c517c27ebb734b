/*
 * Shows a bag lying on the road for three seconds. On show, it stretches and turns the model,
 * disables the mesh collider, makes the rigidbody kinematic and starts a coroutine that hides the
 * entity. OnHide undoes each of those changes and stops the coroutine, so a pooled instance starts
 * from its prefab state when reused.
 */
using System.Collections;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class RoadBagEntity:Entity
    {
        public DefaultEntityData Data;

        MeshCollider collider;
        Rigidbody rigidbody;
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            // Components are fetched once here; OnShow and OnHide rely on them being present.
            collider = GetComponent<MeshCollider>();
            rigidbody = GetComponent<Rigidbody>();
        }
        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            CachedTransform.SetLocalScaleY(1.3f);
            CachedTransform.SetLocalScaleZ(1.4f);
            CachedTransform.SetLocalEulerZ(90f);
            CachedTransform.SetLocalEulerY(90f);
            collider.enabled = false;
            rigidbody.isKinematic = true;
            StartCoroutine(DelayHide());
        }

        protected override void OnHide(bool isShutdown, object userData)
        {
            base.OnHide(isShutdown, userData);
            CachedTransform.SetLocalScaleY(1f);
            CachedTransform.SetLocalScaleZ(1f);
            CachedTransform.SetLocalEulerZ(0);
            CachedTransform.SetLocalEulerY(0);
            collider.enabled = true;
            rigidbody.isKinematic = false;
            StopAllCoroutines();
        }

        IEnumerator DelayHide()
        {
            yield return new WaitForSeconds(3);
            GameEntry.Entity.HideEntity(this);
        }
    }
}
