using UnityEngine;

namespace EvdeRia
{
    /// <summary>
    /// A marker that reports where the finish stage starts.
    /// </summary>
    public class SceneStageLine : MonoBehaviour, ICheckPoint
    {
        public CheckPointType IGetCheckPointTye()
        {
            return CheckPointType.StagePoint;
        }
    }
}
