/*
 * Bridge-crossing state entered from Move with a SceneBridgeComp in FSM data. It slows the root,
 * freezes its sideways input, plays a slow-walk clip and tilts the body with the touch position
 * until an exit-bridge event returns to Move. OnExit then resets speed, tilt and lateral position.
 */
using GameFramework;
using ML.Fsm;
using UnityEngine;

namespace EvdeRia
{
    public class MyPlayerBehaviourBridge : MyPlayerBehavior
    {
        SceneBridgeComp bridge;
        protected internal override void OnEnter(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM)
        {
            base.OnEnter(owner, mLFSM);
            this.bridge = (SceneBridgeComp)mLFSM.GetData(MyPlayerFsm.DataKey_Bridge);
            // A MoveSpeed of 9 gives a BuffSpeed of -6, which is minus two thirds of the base
            // speed.
            CachedOwner.Root.BuffSpeed = -CachedOwner.Data.MoveSpeed / 3 * 2;
            SubscribeEvent(MyPlayerFsm.Event_ExitBridge, Player_OnExitBridgeEvent);
            CachedOwner.Root.FreeszX = true;
            CachedOwner.CachedAnimator.CrossFade("Ani_SlowMove", 0.3f);
        }

        protected internal override void OnUpdate(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, float dt)
        {
            base.OnUpdate(owner, mLFSM, dt);
            var x = CachedOwner.Root.positionOnTouch.x;
            // The target roll is -30 degrees per unit of touch X, so an X of 0.5 aims for -15,
            // closing 5% of the gap each frame.
            var curZ = Mathf.LerpAngle(CachedOwner.BodyTransform.localEulerAngles.z, -x * 30, 0.05f);
            CachedOwner.BodyTransform.SetLocalEulerZ(curZ);
            CachedOwner.Root.MoveToRoadCenter(dt);
            owner.Move(dt);
        }

        protected internal override void OnExit(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, bool isShutdown)
        {
            base.OnExit(owner, mLFSM, isShutdown);
            CachedOwner.BodyTransform.SetLocalEulerZ(0);
            UnsubscribeEvent(MyPlayerFsm.Event_ExitBridge, Player_OnExitBridgeEvent);
            CachedOwner.Root.BuffSpeed = 0;
            CachedOwner.Root.FreeszX = false;
            // Resyncs the touch position to the root's move target so sideways input resumes from
            // where the root is heading.
            CachedOwner.Root.SetPositionOnTouchX(CachedOwner.Root.MoveTargetX);
        }

        private void Player_OnExitBridgeEvent(MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, object sender, object data)
        {
            ChangeState(mLFSM, MyPlayerFState.Move);
        }
    }
}
