/*
 * Moves the player along the level spline while in the stage state. Entering switches the camera
 * to the stage viewport and fires a GetStage player event. Each update leaves the state if either
 * of two exit checks passes, and otherwise moves the owner. The first check compares the stop
 * index with the current fashion level; the second looks at the owner's spline position. On exit,
 * the AB-test flag chooses between EndLine and PrepareToStage.
 */
using UnityEngine;

namespace EvdeRia
{
	/// <summary> UseStateMchine Now
	///  PlayerStage stateFsm
	/// </summary>
    public class MyPLayerBehaviorStage : MyPlayerBehavior
    {
        protected internal override void OnEnter(MyPlayerEntity owner, ML.Fsm.MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM)
        {
            base.OnEnter(owner, mLFSM);
            owner.CameraFollower.StageViewPort();
            GameEntry.Event.Fire(this,new PlayerEventData(PlayerEventType.GetStage,CachedOwner));
        }

        protected internal override void OnUpdate(MyPlayerEntity owner, ML.Fsm.MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, float dt)
        {
            base.OnUpdate(owner, mLFSM, dt);
            //如果已经到达且不是最后一个，那么就执行完毕。
            if (owner.StepLevelStopArrived >= owner.CurrentFashionLevelIndex &&
                owner.CurrentFashionLevelIndex <= DataTableHelper.GetFashionLevelCount()-1)
            {
                changeState(mLFSM);
                return;
            }

            // TF is the spline's normalized 0 to 1 parameter, so 0.999 treats reaching the very
            // end of the track as arrival even when the level check above never passes.
            if (m_CurvySpline.GetNearestPointTF(owner.Root.CachedTransform.position) >= 0.999f)
            {
                changeState(mLFSM);
                return;
            }
            owner.Move(dt);
        }


        private void changeState(ML.Fsm.MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM)
        {
            if (!GameEntry.GameData.ABTest_EndBag())
            {
                ChangeState(mLFSM,MyPlayerFState.EndLine);
            }
            else
            {
                ChangeState(mLFSM, MyPlayerFState.PrepareToStage);
            }
        }
    }
}
