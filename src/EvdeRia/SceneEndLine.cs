/*
 * A marker checkpoint that reports itself as the level's end point.
 */
using UnityEngine;

namespace EvdeRia
{
    public class SceneEndLine : MonoBehaviour, ICheckPoint
    {
        public CheckPointType IGetCheckPointTye()
        {
            return CheckPointType.EndPoint;
        }
    }
}
