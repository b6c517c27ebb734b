/*
 * An exit door whose opening style comes from the number in its object name. Type 1 squashes both
 * leaves to zero width, and any other type swings them 90 degrees apart. In both cases a sound
 * plays, and the object deactivates when the right leaf's tween ends. Start connects it to the
 * OpenTrigger object so that a player entry calls IOnCheckPointEnter.
 */
namespace EvdeRia
{
    using UnityEngine;
    using DG.Tweening;
    public class SceneEndDoor : MonoBehaviour, IReceiveCheckPoint
    {
        int doorType = 1;
        Transform LeftDoor;
        Transform RightDoor;

        public int OpenDoorSound
        {
            get;
            set;
        }
        public void IOnCheckPointEnter(CheckPointType checkPointType, GameObject gameObject)
        {
            if (this.doorType == 1)
            {
                LeftDoor.DOScaleX(0, 0.2f);
                // Both leaves tween for 0.2 s, but only the right leaf's completion deactivates
                // the door.
                RightDoor.DOScaleX(0, 0.2f).onComplete=()=>{
                    this.gameObject.SetActive(false);
                };
            }
            else
            {
                LeftDoor.DOLocalRotate(new Vector3(0, -90, 0), 0.2f);
                RightDoor.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).onComplete=()=>{
                     this.gameObject.SetActive(false);
                };
            }
            PlayUISound();
        }

        public void PlayUISound()
        {
            GameEntry.Sound.PlaySound(this.ISoundIdToPlay());
        }

        public int ISoundIdToPlay()
        {
            // OpenDoorSound is an offset from 1019. It is 0 unless set elsewhere, and for example
            // 2 gives 1021.
            return 1019 + OpenDoorSound;
        }
        
        void Start()
        {
            // The name must be EndDoor followed by an integer, so EndDoor2 gives type 2. Any other
            // remainder makes int.Parse throw.
            this.doorType = int.Parse(this.name.Trim().Replace("EndDoor",string.Empty));
            LeftDoor = this.transform.Find("LeftDoor");
            RightDoor = this.transform.Find("RightDoor");
            ScnenDoorOpenTrigger openTrigger = Utils.AddComponentToSingleGoInScene<ScnenDoorOpenTrigger>("OpenTrigger", this.gameObject);
            // The door registers itself as the receiver only when a trigger component comes back.
            if (openTrigger != null)
            {
                openTrigger.ReceiveCheckPoint = this;
            }
        }

        void Update()
        {

        }
    }

}
