/*
 * A door the player runs through that changes the bag count. Start reads the door kind from the
 * object name and the amount from config or from the child text, and the IAddBagAble members pass
 * those to the collision code. Once any door is taken, every LuckyDoorComp reports no collision
 * for ResetCanTriggerTime seconds through the shared static CanTrigger.
 */
using TMPro;
using UnityEngine;

namespace EvdeRia
{
    public class LuckyDoorComp : MonoBehaviour, IAddBagAble,IColliderAble,IShouldEffect
    {
        private TextMeshPro text;
        
        protected int bagNum;
        
        protected float ResetCanTriggerTime = 0.1F;
        /// <summary>
        /// Because it is static, taking one door blocks all doors until ResetCanTrigger sets it
        /// back.
        /// </summary>
        public static bool CanTrigger = true;
        public doorType DoorType = doorType.Right;
        private AddBagType AddBagType = AddBagType.Right;

        private bool vibrate = false;
        
        public int IBagCountShouldAdd()
        {
            return bagNum;
        }

        public AddBagType IGetAddType()
        {
            return AddBagType;
        }

        public virtual void IOnAddBag(Transform other)
        {
            gameObject.SetActive(false);
            LuckyDoorComp.CanTrigger = false;

            // Runs on Game.instance because this object was just deactivated, and Unity cannot run
            // a coroutine on an inactive object.
            Game.instance.StartCoroutine(ResetCanTrigger());
        }

        public bool IColliderAble()
        {
            return LuckyDoorComp.CanTrigger;
        }

        private void Start()
        {
            // Example: "Door3_A" splits to "Door3", loses "Door" and parses as 3, which is then
            // cast to both enums.
            string firstName = transform.name.Trim().Split('_')[0].Replace("Door", "").Trim();
            int doorTypeInt = 0;
            bool parseSucceed = int.TryParse(firstName, out doorTypeInt);
            // A name with no number keeps the defaults: the Right kind, bagNum 0 and no vibration.
            if (!parseSucceed)
            {
                return;
            }

            DoorType = (doorType) doorTypeInt;
            AddBagType = (AddBagType) doorTypeInt;
            vibrate = AddBagType == AddBagType.Right || AddBagType == AddBagType.Add || AddBagType == AddBagType.Mul;
			
            // Kinds above Wrong read their count from the child text and keep bagNum at 0 when that
            // text is not an integer. Kinds up to Wrong use the configured add or sub count instead.
            if (DoorType > doorType.Wrong)
            {
                text = transform.GetComponentInChildren<TextMeshPro>();
                if (text != null)
                {
                    int count = 1;
                    if (int.TryParse(text.text.Trim(), out count))
                    {
                        bagNum = count;
                        // Kinds Add, Sub, Mul and Div get a sign prefix, so text "2" on a Mul door
                        // becomes "x2"; other kinds get none.
                        text.text = string.Format("{0}{1}",GetDoorTypeChar(DoorType),count); 
                    }
                }
            }
            else
            {
                // Right doors use Door.AddCount, and every other kind up to Wrong uses
                // Door.SubCount.
                bagNum = AddBagType == AddBagType.Right ? GameEntry.Config.GetInt("Door.AddCount") : GameEntry.Config.GetInt("Door.SubCount");
            }
        }

        private string GetDoorTypeChar(doorType doorType)
        {
	        switch (doorType)
	        {
		        case doorType.Add:
			        return "+";
		        case doorType.Sub:
			        return "-";
		        case doorType.Mul:
			        return "x";
		        case doorType.Div:
			        return "÷";
	        }

	        return string.Empty;
        }
        
        protected System.Collections.IEnumerator ResetCanTrigger()
        {
            // 延迟一点时间应用
            yield return new WaitForSeconds(ResetCanTriggerTime);
            LuckyDoorComp.CanTrigger = true;
        }

        public int IEffectId()
        {
            return 0;
        }

        public virtual string IAnimName()
        {
            return string.Empty;
        }

        public virtual float IAnimTime()
        {
            return 0f;
        }

        public virtual bool IVibrate()
        {
            return vibrate;
        }
    }
}
