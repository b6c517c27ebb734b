/*
 * A scene prop that reacts when the player triggers it through the LuckyDoorComp add-bag path. On
 * a trigger it clears CanTrigger, plays the second animator clip, and spawns effect 3009 at a
 * child node after a short delay. It then crossfades back to the first clip. It also tells the
 * player side which pose to play and for how long, which sound to use, and whether to vibrate.
 */
namespace EvdeRia
{
    using UnityEngine;
    /// <summary>
    /// 摄影师
    /// </summary>
    public class CameraManComp : LuckyDoorComp, IStopMove, IPlaySoundAble
    {
        private string[] m_AnimationName = new string[] { "Ani_Fansldle1", "Ani_FansPhotograph1" };

        private string[] m_playerAnim = new string[]{
            "Ani_Pose_1",
            "Ani_Pose_2",
            "Ani_Pose_3"
        };
        private Animator m_CachedAnimator;
        protected Transform CacheCameraNode;

        void Start()
        {
            ResetCanTriggerTime = 2;
            m_CachedAnimator = transform.GetComponentInChildren<Animator>();
            bagNum = GameEntry.Config.GetInt("CameraMan.AddCount");
            m_CachedAnimator.CrossFade(m_AnimationName[0], 0.1f, 0);
            // The child is looked up by the name exactly as written here. ShowPhotographFbx places
            // the effect at this node's position and rotation.
            CacheCameraNode = transform.FindChildByChild("CametaNode");
        }

        public override void IOnAddBag(Transform other)
        {
            CanTrigger = false;
            // Both coroutines are started on Game.instance rather than on this component, so
            // deactivating this object does not stop them.
            Game.instance.StartCoroutine(ResetCanTrigger());
            m_CachedAnimator.CrossFade(m_AnimationName[1], 0.1f, 0);
            Game.instance.StartCoroutine(Photograph());
        }

        protected void ShowPhotographFbx()
        {

            GameEntry.Entity.ShowEffect(new EffectEntityData(3009)
            {
                Position = CacheCameraNode.position,
                Rotation = CacheCameraNode.rotation,
                OwnerId = 0,
            });

        }

        /// <summary>
        /// With two 0.2 s waits, the effect appears 0.2 s after the photograph clip starts, and the
        /// first clip returns 0.4 s after it starts.
        /// </summary>
        System.Collections.IEnumerator Photograph()
        {
            yield return new WaitForSeconds(0.2f);
            ShowPhotographFbx();
            yield return new WaitForSeconds(0.2f);
            m_CachedAnimator.CrossFade(m_AnimationName[0], 0.1f, 0);
        }

        public float IStopInterval()
        { return 1f; }

        public override string IAnimName()
        { return m_playerAnim[ML.MathUtil.Random(0, m_playerAnim.Length)]; }

        public override float IAnimTime()
        { return 1; }

        public int ISoundIdToPlay()
        {
            return 1013;
        }

        public bool IPlaySingle()
        {
            return false;
        }

        public override bool IVibrate()
        {
            return true;
        }

    }
}
