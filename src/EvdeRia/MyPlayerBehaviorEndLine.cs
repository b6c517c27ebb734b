/*
 * Plays the finish sequence. Entering halts the character controller, fires a GetEndline event and
 * starts a coroutine that cross-fades to a dance, plays a sound and reports success after 2.5
 * seconds. Each update turns the camera by 10 degrees per second and spins the body at 140 degrees
 * per second until its local Y angle reaches 180.
 */
using System.Collections;
using ML.Fsm;
using UnityEngine;

namespace EvdeRia
{
	/// <summary> UseStateMchine Now
	/// Sometimes StateFsm has bug because of this one
	/// </summary>
    public class MyPlayerBehaviorEndLine : MyPlayerBehavior
    { 
        
        protected internal override void OnEnter(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM)
        {
            base.OnEnter(owner, mLFSM);
            CachedOwner.characterController.Move(Vector3.zero);
            GameEntry.Event.Fire(this,new PlayerEventData(PlayerEventType.GetEndline,CachedOwner));
            CachedOwner.StartCoroutine(PlayerDance());
            
        }

        protected internal override void OnUpdate(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, float dt)
        {
            base.OnUpdate(owner, mLFSM, dt);
            //相机旋转
            CachedOwner.CameraFollower.AddRotateEulerY(dt*10);
            // Unity reports localEulerAngles.y within 0 to 360, so a spin starting at 0 passes 180
            // and stops after about 1.3 seconds.
            if (CachedOwner.BodyTransform.localEulerAngles.y >= 180f)
            {
                return;
            }
            // 角色自旋
            CachedOwner.BodyTransform.AddLocalEulerY(dt*140);
        }

        IEnumerator PlayerDance()
        {
             CachedOwner.CachedAnimator.CrossFade("Ani_Dance1",0.5f);
             GameEntry.Sound.PlaySound(1012);
             yield return new WaitForSeconds(2.5f);
             Game.instance.SuccessGame(null);
        }
    }
}
