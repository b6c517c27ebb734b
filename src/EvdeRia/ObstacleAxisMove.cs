/*
 * Base for obstacles that slide along one axis. Awake caches the transform and creates an empty
 * DOTween sequence, which a subclass fills in Start.
 */
using DG.Tweening;
using UnityEngine;

namespace EvdeRia
{
    public class ObstacleAxisMove : MonoBehaviour
    {
        protected DG.Tweening.Sequence sequence;

        protected float min;
        protected float max;
        protected Transform mover;

        protected bool upper;
        protected float moveTime = 1f;
        protected float delay = 1f;

        protected virtual void Awake()
        {
            mover = transform;
            sequence = DOTween.Sequence();
        }
    }

}
