/*
 * Pause before the stage: the player stops and idles, then a coroutine plays the final clip and
 * flies all shopping bags off. After 2.15 s it resumes the move clip and enters either EndLine
 * with the stage camera or Stage directly, depending on the A/B flag.
 */
using ML.Fsm;
using System.Collections;
using UnityEngine;

namespace EvdeRia
{

    public class MyPlayerBehaviourPrepareToStage : MyPlayerBehavior
    {
        protected internal override void OnEnter(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM)
        {
            base.OnEnter(owner, mLFSM);
            // The SetStop(false) near the end of PlayerMove is the only place this stop is
            // released.
            owner.Root.SetStop(true);
            owner.CachedAnimator.CrossFade("Ani_Idle", 0.3f);
            owner.CameraFollower.FlashViewPort(0.1f);
            owner.StartCoroutine(PlayerMove());
        }
        IEnumerator PlayerMove()
        {
            yield return new WaitForSeconds(0.5f);
            CachedOwner.CachedAnimator.CrossFade("Ani_Final", 0.3f);
            yield return new WaitForSeconds(0.15f);
            CachedOwner.FlyAllShoppingBagOnly();
            yield return new WaitForSeconds(1.5f);
            CachedOwner.CachedAnimator.CrossFade(CachedOwner.GetCurrentCharactor().MoveAnim, 0.3f);
            CachedOwner.Root.SetStop(false);
            if (GameEntry.GameData.ABTest_EndBag())
            {
                ChangeState(CachedFSM, MyPlayerFState.EndLine);
                CachedOwner.CameraFollower.StageViewPort();
            }
            else
            {
                ChangeState(CachedFSM, MyPlayerFState.Stage);
            }

        }
    }
}
