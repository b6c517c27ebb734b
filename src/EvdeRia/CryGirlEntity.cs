/*
 * Plays the level-up animation as soon as the entity is shown, crossfades to idle 0.3 seconds
 * later from a coroutine, and spawns effect type 3008 at the entity's own position and rotation.
 * The Animator is found once among the children in OnInit and reused by both crossfades, so OnShow
 * depends on OnInit having found one.
 */
using UnityEngine;

namespace EvdeRia
{
    public class CryGirlEntity: Entity
    {
        private  string[] m_AnimationName = { "Ani_LevelUp", "Ani_Idle" };
        private Animator m_CachedAnimator;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);

            m_CachedAnimator = CachedTransform.GetComponentInChildren<Animator>();
        }
        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            m_CachedAnimator.CrossFade(m_AnimationName[0], 0.1f, 0);

            StartCoroutine(DelayShowAnimIdle());

            ShowLevelUpFbx();
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {

        }

        private void ShowLevelUpFbx() 
        {
            // OwnerId 0 keeps Effect.OnShow from attaching this effect, and with the default
            // KeepTime it hides itself after 3 seconds.
            GameEntry.Entity.ShowEffect(new EffectEntityData(3008)
            {
                Position = CachedTransform.position,
                Rotation = CachedTransform.rotation,
                OwnerId = 0
            });
        }

   
        System.Collections.IEnumerator DelayShowAnimIdle() 
        {
            yield return new WaitForSeconds(0.3f);
            m_CachedAnimator.CrossFade(m_AnimationName[1], 0.1f, 0);
        }
    }
}
