/*
 * The stop-point counterpart of the enter trigger. It forwards level and arrival queries to the
 * step that SceneStageStep.Awake assigns.
 */
using UnityEngine;

namespace EvdeRia
{
    public class SceneStageStepStopTrigger : MonoBehaviour, IStepLike
    {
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
            return CheckPointType.StopPoint;
        }
    }
}
