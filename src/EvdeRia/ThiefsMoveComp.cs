/*
 * Walks a thief back and forth between two marker points. Start reads the speed and wait time from
 * config and takes children 0 and 1 as the points and child 2 as the thief. It gives the thief a
 * ThiefsIdleComp1 so it can be picked up and works out how long the first leg takes. Update moves
 * the thief toward its target each frame. When the leg time runs out, the thief turns around
 * during the wait, then switches target and works out the new leg time.
 */
using UnityEngine;


namespace EvdeRia
{
    public class ThiefsMoveComp : MonoBehaviour
    {
        private Animator CachedAnimator;
        readonly string CachedAnimName = "Ani_ThiefWalk1";


        protected Transform CachedThief;
        protected Transform Point1;
        protected Transform Point2;
        protected float MoveTimeX = 1.5f;
        protected Vector3 MoveDir = Vector3.zero;
        protected float MoveTimeXAdd;
        protected float WaitTime = 0.5f;
        protected float MoveSpeed;

        /// <summary>
        /// IsLeft starts false, so the first target is Point2.
        /// </summary>
        protected bool IsLeft;
        void Start()
        {
            MoveSpeed = GameEntry.Config.GetFloat("ThiefsMove.MoveSpeed");
            WaitTime = GameEntry.Config.GetFloat("ThiefsMove.WaitTime");
            CachedAnimator = GetComponentInChildren<Animator>();
            CachedAnimator.CrossFade(CachedAnimName, 0.1f, 0);
            Point1 = transform.GetChild(0);
            Point2 = transform.GetChild(1);
            CachedThief = transform.GetChild(2);
            CachedThief.gameObject.GetOrAddComponent<ThiefsIdleComp1>();
            lookAtPositon = IsLeft?Point1.position:Point2.position;
            // Leg time is distance divided by speed, so 3 units at speed 2 gives 1.5 seconds.
            MoveTimeX=Mathf.Abs(Vector3.Distance(lookAtPositon,CachedThief.position))/MoveSpeed;
        }

        private void OnDisable()
        {
           
        }

        protected Vector3 lookAtPositon;
        protected float WaitTimeAdd = 0;
        // Update is called once per frame
        void Update()
        {
            float dt = Time.deltaTime;
            MoveTimeXAdd += dt;
            // Legs end by elapsed time, not by position, so the thief may stop a little short of
            // the point or slightly past it.
            if (MoveTimeXAdd > MoveTimeX)
            {
                WaitTimeAdd += dt;
                if (WaitTimeAdd < WaitTime)
                {
                    // While waiting, the thief eases 10% per frame toward facing back along the
                    // last move direction.
                    CachedThief.rotation = Quaternion.Lerp(CachedThief.rotation,
                                                           Quaternion.LookRotation(-MoveDir),
                                                           0.1f);
                    return;
                }
                // Both timers are reset together, so the next leg times from zero and the wait
                // starts fresh.
                WaitTimeAdd = 0;
                MoveTimeXAdd = 0;
                IsLeft = !IsLeft;
                lookAtPositon = IsLeft ? Point1.position : Point2.position;
                MoveTimeX = Mathf.Abs(Vector3.Distance(lookAtPositon,CachedThief.position)) / MoveSpeed ;
            }
            
            // MoveDir is recomputed each frame and also serves as the facing for the turn during
            // the wait.
            MoveDir=lookAtPositon-CachedThief.position;
            CachedThief.position += MoveDir.normalized*dt* MoveSpeed;
            // The target's height is pinned to Point1's after the move, so in the frame a new
            // target is chosen the thief still heads toward that point's own height.
            lookAtPositon .y= Point1.position.y;
            // The thief turns 20% per frame toward the move direction, twice as fast as the turn
            // during the wait.
            CachedThief.rotation = Quaternion.Lerp(CachedThief.rotation,
                                                  Quaternion.LookRotation(MoveDir),
                                                  0.2f);
            
        }
    }
}
