/*
 * Player state for normal running. On entry it subscribes to the player's fashion-level and effect
 * events, the global entity-show event and the FSM change-state and enter-bridge events, and
 * OnExit removes all of them. Each update checks, in order, a fall below the track, a negative bag
 * score and crossing the stage or end line, leaving for Dead, Stage or PrepareToStage; otherwise
 * the player moves and turns toward its direction. A single stored coroutine restores the move
 * clip after an effect or level-change animation.
 */
using GameFramework.Event;
using LitJson;
using ML.Fsm;
using System.Collections;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class MyPlayerBehaviorMove : MyPlayerBehavior
    {
        readonly string LevelUpAnimName = "Ani_LevelUp";
        readonly string LevelDownAnimName = "Ani_LevelDown";
        /// <summary>
        /// Effect shown on reaching the top fashion level, captured in OnShowEntitySuccess so it
        /// can be hidden when the level drops.
        /// </summary>
        Effect level4Effect = null;
        /// <summary>
        /// Each new restore coroutine stops the previous one, so an older, shorter delay cannot cut
        /// a newer animation short.
        /// </summary>
        Coroutine coroutineMove;
        /// <summary>
        /// True from the start of an effect animation until ChangeMoveAnim's delay ends; while
        /// true, level-change clips are skipped.
        /// </summary>
        bool effectAnimFirst = false;
        /// <summary>
        /// An effect with no animation name is ignored. Otherwise its clip fades in over 0.4 s, and
        /// the move clip returns after IAnimTime.
        /// </summary>
        void Player_OnShouldEffectEnter(IShouldEffect effect)
        {
            var animName = effect.IAnimName();
            if (string.IsNullOrEmpty(animName) == false)
            {
                effectAnimFirst = true;
                CachedOwner.CachedAnimator.CrossFade(animName, 0.4f);
                if (coroutineMove != null)
                    CachedOwner.StopCoroutine(coroutineMove);
                coroutineMove = CachedOwner.StartCoroutine(ChangeMoveAnim(effect.IAnimTime()));
            }
        }
        /// <summary>
        /// The show event is global, so it is narrowed to Effect entities whose data carries this
        /// behaviour's hash code as Senderid, as set only by the top-level effect request below.
        /// </summary>
        void OnShowEntitySuccess(object sender, GameEventArgs e)
        {
            var ne = (ShowEntitySuccessEventArgs)e;
            if (ne.EntityLogicType != typeof(Effect))
            {
                return;
            }
            var userData = (EffectEntityData)ne.UserData;
            if (userData == null) return;
            if (userData.Senderid != this.GetHashCode()) return;

            this.level4Effect = (Effect)ne.Entity.Logic;
        }
        void Player_OnFashionLevelChanged(int level, int lastLevel)
        {
            // Equal levels count as a drop and play the level-down sound and clip.
            var levelUp = lastLevel < level;
            GameEntry.Sound.PlaySound(levelUp ? 1010 : 1016);

            if (effectAnimFirst == false)
            {
                CachedOwner.CachedAnimator.CrossFade(levelUp ? LevelUpAnimName : LevelDownAnimName, 0.1f);
                if (coroutineMove != null)
                    CachedOwner.StopCoroutine(coroutineMove);
                coroutineMove = CachedOwner.StartCoroutine(ChangeMoveAnim(0.3f));
                effectAnimFirst = false;
            }

            // If GetFashionLevelCount returns 4, a change to level 4 shows the effect on the
            // player, and a later change to another level hides it if it is still available.
            if (level == DataTableHelper.GetFashionLevelCount())
            {
                GameEntry.Entity.ShowEffect(new EffectEntityData(3003)
                {
                    OwnerId = CachedOwner.Data.Id,
                    LocalPosition = Vector3.zero,
                    KeepTime = 0,
                    Senderid = this.GetHashCode()
                });
            }
            else
            {
                if (level4Effect != null && level4Effect.Available)
                {
                    GameEntry.Entity.HideEntity(level4Effect);
                }
            }
        }

        /// <summary>
        /// Returns to the character's move clip only while the bag score is 0 or more; negative
        /// scores are handled by OnUpdate's switch to Dead.
        /// </summary>
        IEnumerator ChangeMoveAnim(float delay)
        {
            yield return new WaitForSeconds(delay);
            effectAnimFirst = false;
            if (CachedOwner.CurrentShoppingBagScore > -1)
            {
                CachedOwner.CachedAnimator.CrossFade(CachedOwner.GetCurrentCharactor().MoveAnim, 0.3f);
            }
        }

        protected internal override void OnEnter(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM)
        {
            base.OnEnter(owner, mLFSM);
            GameEntry.Event.Subscribe(ShowEntitySuccessEventArgs.EventId, OnShowEntitySuccess);
            owner.CameraFollower.HomeViewPort();
            owner.CachedAnimator.CrossFade(CachedOwner.GetCurrentCharactor().MoveAnim, 0.3f);
            owner.OnFashionLevelChanged += Player_OnFashionLevelChanged;
            owner.OnShouldEffectEnter += Player_OnShouldEffectEnter;
            SubscribeEvent(MyPlayerFsm.Event_ChangeState, Player_OnChangeStateEvent);
            SubscribeEvent(MyPlayerFsm.Event_EnterBridge, Player_OnEnterBridgeEvent);
        }

        private void Player_OnEnterBridgeEvent(MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, object sender, object data)
        {
            // The bridge component is stored before the switch so the Bridge state's OnEnter can
            // read it under the same key.
            mLFSM.SetData(MyPlayerFsm.DataKey_Bridge, data);
            ChangeState(mLFSM, MyPlayerFState.Bridge);
        }

        private void Player_OnChangeStateEvent(MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, object sender, object data)
        {
            var changeStateEvent = (MyPlayerFsmChangeStateEvent)data;
            ChangeState(mLFSM, changeStateEvent.MyPlayerFState);
        }

        protected internal override void OnUpdate(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, float dt)
        {
            base.OnUpdate(owner, mLFSM, dt);
            // The fall check comes first, so a player who falls with a negative score is recorded
            // as Falldown, not Zero. The pending restore coroutine is stopped so it cannot change
            // the clip after death.
            if (owner.CachedTransform.position.y <= -5.2f)
            {
                if (coroutineMove != null)
                    owner.StopCoroutine(coroutineMove);
                mLFSM.SetData(MyPlayerFsm.DataKey_DeadReason, DeadReason.Falldown);
                ChangeState(mLFSM, MyPlayerFState.Dead);
                var pos = owner.CachedTransform.position;
                pos.y = -4.9f;
                GameEntry.Entity.ShowEffect(new EffectEntityData(3004)
                {
                    Position = pos,
                    OwnerId = 0,
                });
            }
            else if (owner.CurrentShoppingBagScore < 0)
            {
                if (coroutineMove != null)
                    owner.StopCoroutine(coroutineMove);
                mLFSM.SetData(MyPlayerFsm.DataKey_DeadReason, DeadReason.Zero);
                ChangeState(mLFSM, MyPlayerFState.Dead);
            }
            else if (owner.State == PlayerState.OverStageLine || owner.State == PlayerState.OverEndLine)
            {
                // The A/B flag picks the direct Stage state or the bag-flying PrepareToStage
                // state, which checks the same flag again before going on.
                if (GameEntry.GameData.ABTest_EndBag())
                {
                    ChangeState(mLFSM, MyPlayerFState.Stage);
                }
                else
                {
                    ChangeState(mLFSM, MyPlayerFState.PrepareToStage);
                }
            }
            else
            {
                owner.Move(dt);

                // Zeroing y keeps the turn to yaw only; Lerp at 0.1 closes a tenth of the
                // remaining angle each frame, so turning speed depends on frame rate.
                var dir = owner.MoveDir;
                dir.y = 0;
                var targetRot = Quaternion.LookRotation(dir);
                owner.BodyTransform.rotation = Quaternion.Lerp(owner.BodyTransform.rotation, targetRot, 0.1f);
            }
        }

        protected internal override void OnExit(MyPlayerEntity owner, MLFSM<MyPlayerEntity, MyPlayerFState> mLFSM, bool isShutdown)
        {
            base.OnExit(owner, mLFSM, isShutdown);
            // Clears the yaw left by the turning in OnUpdate.
            owner.BodyTransform.localRotation = Quaternion.Euler(Vector3.zero);
            owner.OnFashionLevelChanged -= Player_OnFashionLevelChanged;
            owner.OnShouldEffectEnter -= Player_OnShouldEffectEnter;
            GameEntry.Event.Unsubscribe(ShowEntitySuccessEventArgs.EventId, OnShowEntitySuccess);
            UnsubscribeEvent(MyPlayerFsm.Event_ChangeState, Player_OnChangeStateEvent);
            UnsubscribeEvent(MyPlayerFsm.Event_EnterBridge, Player_OnEnterBridgeEvent);
        }
    }
}
