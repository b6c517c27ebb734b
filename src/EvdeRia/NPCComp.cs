/*
 * A standing character on a stage step. It sits until SceneStageStep.IOnArrived calls
 * OnPlayerEnter, then plays one of two idle animations and keeps turning to face the player. A bag
 * handed in through ISetShoppingBag can later be dropped, which returns the bag to its original
 * parent and launches it.
 */
using FluffyUnderware.Curvy;
using GameFramework;
using GameFramework.Event;
using UnityEngine;

namespace EvdeRia
{
    public class NPCComp : MonoBehaviour, IHandleShoppingBagAble
    {
        private Animator CachedAnimator;
        private Transform cachedTransform;
        public Transform followTarget;
        private CurvySpline m_CurvySpline;
        public Vector3 followOffset;
        private Transform leftBagPoint, rightBagPoint;
        private bool left;

        private string[] AnimNames = new string[] {"Ani_Manidle2", "Ani_Manidle6"};
        private string AniDanceName = "Ani_ManDance";
        public int Index;
        private ShoppingBagEntity bagEntity;
        
        
        private void Awake()
        {
	        cachedTransform = transform;
            CachedAnimator = GetComponent<Animator>();
            // Reads LevelReader.instance, so a LevelReader must have woken before this component.
            m_CurvySpline = LevelReader.instance.CurvySpline;

            leftBagPoint = transform.FindChildByChild("Man_Idle7");
            rightBagPoint = transform.FindChildByChild("Man_Idle8");
        }

        private void Start()
        {
            GameEntry.Event.Subscribe(PlayerEventData.EventId, OnPlayerEvent);
            
            CachedAnimator.CrossFade("Ani_ManSit", 0.1f, 0);
        }

        private void Update()
        {
            if (followTarget != null)
            {
                // Only yaw is kept: the X and Z Euler angles are zeroed so the character turns on
                // the ground plane without tilting.
                cachedTransform.LookAt(followTarget,Vector3.up);
                cachedTransform.SetLocalEulerX(0);
                cachedTransform.SetLocalEulerZ(0);
            }
        }

        private void OnPlayerEvent(object sender, GameEventArgs e)
        {
        }

        private void OnDisable()
        {
            GameEntry.Event.Unsubscribe(PlayerEventData.EventId, OnPlayerEvent);
        }


        public void OnPlayerEnter(GameObject other)
        {
            // Yields 0 or 1, one index for each entry of AnimNames.
            var randomIndex = GameFramework.Utility.Random.GetRandom(0, 2);
            var name = AnimNames[randomIndex];
            CachedAnimator.CrossFade(name, 0.2f, 0);

            followTarget = other.transform;
        }
        
        public void DropShoppingBag()
        {
	        if (null == bagEntity)
	        {
		        return;
	        }
	        
	        // Reparenting first takes the bag out of this character's hierarchy before ImpulseFly
	        // throws it.
	        bagEntity.CachedTransform.parent = bagEntity.orignalParent;
	        bagEntity.ImpulseFly();
	        
            CachedAnimator.CrossFade("Ani_ManFinal1", 0.2f, 0);
        }

        public void Dance()
        {
            CachedAnimator.CrossFade(AniDanceName, 0.2f, 0);
        }

        public void ISetShoppingBag(ShoppingBagEntity bag)
        {
	        bagEntity = bag;
        }
    }
}
