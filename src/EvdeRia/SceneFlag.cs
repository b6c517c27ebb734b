/*
 * A pair of flags that flip once, the first time anything carrying an ICanCrossFlag component
 * enters its trigger.
 */
using DG.Tweening;
using UnityEngine;

namespace EvdeRia
{
    public class SceneFlag : MonoBehaviour
    {
        private Transform left;
        private Transform right;

        private bool crossed;

        private void Awake()
        {
            left = transform.FindChildByChild("LeftFlags1");
            right = transform.FindChildByChild("RightFlags1");

            // The flags start at -90 and 90 degrees on local Z.
            ResetFlag();
        }

        private void LaunchFlag()
        {
            var lEuler = left.localEulerAngles;
            lEuler.z = 180;
            
            var rEuler = right.localEulerAngles;
            rEuler.z = 0;
            
            // Each flag turns a quarter turn in 0.2 seconds: the left from -90 to 180 and the
            // right from 90 to 0.
            left.DOLocalRotate(lEuler, 0.2f);
            right.DOLocalRotate(rEuler, 0.2f);

        }

        private void ResetFlag()
        {
            left.SetLocalEulerZ(-90);
            right.SetLocalEulerZ(90);
        }

        private void OnTriggerEnter(Collider other)
        {
            if (crossed)
            {
                return;
            }
            var receiveFlag = other.GetComponent<ICanCrossFlag>();
            if (receiveFlag == null)
            {
                return;
            }

            // Set before launching, so later triggers do nothing.
            crossed = true;
            
            LaunchFlag();
        }
    }
}
