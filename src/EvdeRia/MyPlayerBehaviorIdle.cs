using ML.Fsm;
using UnityEngine;

namespace EvdeRia
{
	/// <summary> UseStateMchine Now
	/// Not Realy Used
	/// Because Some StateFsm  bugs are caused by this one
	/// </summary>
    public class MyPlayerBehaviorIdle : MyPlayerBehavior
    {
        protected internal override void OnEnter(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM)
        {
            base.OnEnter(owner, mLFSM);
            owner.CachedAnimator.Play("Ani_Idle");
            // Reset local euler Y and Z
            owner.BodyTransform.SetLocalEulerY(0);
            owner.BodyTransform.SetLocalEulerZ(0);
        }

        protected internal override void OnUpdate(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, float dt)
        {
            base.OnUpdate(owner, mLFSM, dt);
            // Stays idle until the first touch starts the game, then moves to Move.
            if (!Game.instance.GameStart)
            {
                return;
            }
            owner.SetState(PlayerState.Move);
            ChangeState(mLFSM,MyPlayerFState.Move);
        }
    }
}
