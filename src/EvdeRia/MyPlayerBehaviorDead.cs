/*
 * Plays out the player's death. Entering marks the player dead, stops the root, reads the death
 * reason from the FSM data and plays a sound. It then either cross-fades to a death animation or,
 * for a bridge death, slides the body sideways and drops the collider far down. Falldown and
 * Bridge deaths count as in water and sink the character each update. A coroutine run on Game
 * fails the game two seconds later, and exit restores the animator speed, body offset and collider
 * centre.
 */
using System.Collections;
using DG.Tweening;
using ML.Fsm;
using EvdeRia.protobuf;
using UnityEngine;

namespace EvdeRia
{
	/// <summary> UseStateMchine Now
	///  PlayerDead stateFsm
	/// </summary>

    public class MyPlayerBehaviorDead : MyPlayerBehavior
    {
        private bool inWater;
        private DeadReason deadReason;
        protected internal override void OnEnter(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM)
        {
            base.OnEnter(owner, mLFSM);
            CachedOwner.SetState(PlayerState.Dead);
            CachedOwner.Root.SetStop(true);
            // Whoever switches to this state must first store a DeadReason under
            // DataKey_DeadReason, since unboxing an absent value from object throws.
            deadReason = (DeadReason) mLFSM.GetData(MyPlayerFsm.DataKey_DeadReason);
            inWater = deadReason == DeadReason.Falldown||deadReason == DeadReason.Bridge;
            GameEntry.Sound.PlaySound(inWater ? 1015 : 1004);
            if (deadReason != DeadReason.Bridge)
            {
                CachedOwner.characterController.Move(Vector3.zero);
                CachedOwner.CachedAnimator.CrossFade("Ani_Death",0.3f);
            }
            else
            {
                // The sign of the touch target picks the side: a negative x, left of the road
                // centre, moves the body to local x -1, otherwise to +1.
                bool left = CachedOwner.Root.positionOnTouch.x < 0;
                CachedOwner.BodyTransform.DOLocalMoveX(left ? -1 : 1, 0.3f);
                // Moving the centre to y -10 puts the capsule well below the body; OnExit returns
                // it to 0.97.
                CachedOwner.characterController.center = new Vector3(0, -10f, 0);
                CachedOwner.CachedAnimator.speed = 0;
                CachedOwner.CameraFollower.Target = null;
            }
            Game.instance.StartCoroutine(Fail());
        }

        protected internal override void OnUpdate(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, float dt)
        {
            base.OnUpdate(owner, mLFSM, dt);
            if (!inWater)
            {
                return;
            }
            // Example: Falldown sinks 0.5 units per second, so from y 0 it reaches the -7.5 floor
            // after 15 seconds, while Bridge at 4 takes about 1.9 seconds.
            float sinkSpeed = deadReason == DeadReason.Falldown ? 0.5f : 4f;
            if (CachedOwner.CachedTransform.position.y <= -7.5f)
            {
                return;
            }
            CachedOwner.characterController.Move(Vector3.down*sinkSpeed*dt);
        }

        protected internal override void OnExit(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, bool isShutdown)
        {
            base.OnExit(owner, mLFSM, isShutdown);
            CachedOwner.CachedAnimator.speed = 1;
            CachedOwner.BodyTransform.SetLocalPositionX(0);
            CachedOwner.characterController.center = new Vector3(0, 0.97f, 0);
        }

        IEnumerator Fail()
        {
            yield return new WaitForSeconds(2);
            Game.instance.FailGame(null);
        }
    }
}
