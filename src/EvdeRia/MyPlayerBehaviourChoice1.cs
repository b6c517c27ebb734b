/*
 * Pose state: the player keeps moving with touch X held at 0 until a Pose event arrives. It then
 * stops, turns sideways and plays three pose clips, each adding shopping bags, a sound, a
 * vibration and a fashion-level check, before returning to Move.
 */
using ML.Fsm;
using System.Collections;
using UnityEngine;

namespace EvdeRia
{
    public class MyPlayerBehaviourChoice1 : MyPlayerBehavior
    {
        string[] poseAnims = new string[] { "Ani_Pose_1", "Ani_Pose_2", "Ani_Pose_3" };
        bool pose = false;

        protected internal override void OnEnter(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM)
        {
            base.OnEnter(owner, mLFSM);
            pose = false;
            SubscribeEvent(MyPlayerFsm.Event_Pose, Player_OnPoseEvent);
        }

        protected internal override void OnUpdate(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, float dt)
        {
            base.OnUpdate(owner, mLFSM, dt);
            // Runs every frame, even while posing, so input cannot steer the player sideways in
            // this state.
            CachedOwner.Root.SetPositionOnTouchX(0);
            if (pose)
            {
                return;
            }
            else
            {
                CachedOwner.Move(dt);
            }
        }

        protected internal override void OnExit(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, bool isShutdown)
        {
            base.OnExit(owner, mLFSM, isShutdown);
            // Undoes the stop and the -90 degree turn applied by the pose sequence.
            CachedOwner.Root.SetStop(false);
            CachedOwner.BodyTransform.SetLocalEulerY(0);
        }

        void Player_OnPoseEvent(MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, object sender, object data)
        {
            // Unsubscribes on the first Pose event so a repeated event cannot start a second
            // sequence.
            UnsubscribeEvent(MyPlayerFsm.Event_Pose, Player_OnPoseEvent);
            CachedOwner.CameraFollower.TShowViewPort(0.1f);
            pose = true;
            CachedOwner.Root.SetStop(true);
            CachedOwner.CachedAnimator.CrossFade("Ani_Idle", 0.3f, 0);
            CachedOwner.StartCoroutine(Pose());
        }

        IEnumerator Pose()
        {
            // Timeline: a 0.5 s wait, three poses 0.5 s apart, then 0.5 s more, so Move starts 2.5
            // s after the event. The fashion level is rechecked after each batch of bags, so it
            // can change once per pose.
            yield return new WaitForSeconds(0.5f);
            CachedOwner.BodyTransform.SetLocalEulerY(-90);
            for (int i = 0; i < poseAnims.Length; i++)
            {
                CachedOwner.CachedAnimator.CrossFade(poseAnims[i], 0.3f, 0);
                CachedOwner.ShowShoppingBagMulti(10);
                GameEntry.Sound.PlaySound(1013);
                GameEntry.Native.VibrateNormal();
                CachedOwner.CheckAndUpdateFashionLevel();
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitForSeconds(0.5f);
            ChangeState(CachedFSM, MyPlayerFState.Move);
        }

    }
}
