/*
 * A bridge that, on TakeDown, hides its Road child and hands its child rigidbodies to physics. It
 * tilts 60 degrees toward the given side and levels again after one physics step.
 */
namespace EvdeRia
{
    using UnityEngine;
    /// <summary>
    /// 摆动桥
    /// </summary>
    public class SceneBridgeComp : MonoBehaviour
    {
        Rigidbody[] boxes;
        Transform road;
        void Start()
        {
            // The rigidbodies are gathered once in Start, so a child added later is not released
            // by TakeDown.
            boxes = transform.GetComponentsInChildren<Rigidbody>();
            road = transform.Find("Road");
        }

        public void TakeDown(bool left)
        {
            this.road.gameObject.SetActive(false);
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].isKinematic = false;
            }

            transform.SetLocalEulerZ(left ? 60 : -60);
            this.StartCoroutine(RotateBack());
        }

        System.Collections.IEnumerator RotateBack()
        {
            // The tilt lasts only until the next fixed update, so physics runs one step with the
            // bridge tilted before it snaps back to 0.
            yield return new WaitForFixedUpdate();
            transform.SetLocalEulerZ(0);
        }

    }
}
