/*
 * Loops the object along local X between min and max, forever.
 */
using DG.Tweening;
using UnityEngine;

namespace EvdeRia
{
    public class ObstacleXMove : ObstacleAxisMove
    {
        protected virtual void Start()
        {
            // upper stays false unless a subclass sets it, so the object starts at max; with the
            // grass door values one full loop takes 2+1+2+1 = 6 seconds.
            mover.SetLocalPositionX(upper ? min : max);
            
            sequence
                .Append(mover.DOLocalMoveX(upper ? max : min, moveTime))
                .AppendInterval(delay)
                .Append(mover.DOLocalMoveX(upper ? min : max, moveTime))
                .AppendInterval(delay)
                .SetLoops(-1);
        }

        private void OnDestroy()
        {
            sequence.Kill(false);
        }
    }
}
