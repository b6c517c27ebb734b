/*
 * The entry trigger of a stage step, wired by SceneStageStep.Awake. It forwards level and arrival
 * queries to that step and reports an EnterPoint checkpoint for any collider that enters, with no
 * tag check.
 */
using UnityEngine;

namespace EvdeRia
{
    public class SceneStageStepEnterTrigger : MonoBehaviour, IStepLike
    {
        public IReceiveCheckPoint ReceiveCheckPoint;

        public SceneStageStep SceneStageStep;

        public int IGetStepLevel()
        {
            return SceneStageStep.IGetStepLevel();
        }

        public void IOnArrived(GameObject other)
        {
            SceneStageStep.IOnArrived(other);
        }

        public CheckPointType IStepCheckPoint()
        {
            return CheckPointType.EnterPoint;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (ReceiveCheckPoint != null)
            {
                ReceiveCheckPoint.IOnCheckPointEnter(CheckPointType.EnterPoint, other.gameObject);
            }
        }
    }
}
