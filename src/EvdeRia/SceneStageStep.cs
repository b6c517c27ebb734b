/*
 * One stage at the level end, identified by the number in its object name. Awake adds NPCComp to
 * children whose names start with Man or Fan. It adds SceneEndDoor to EndDoor children, with this
 * level as the door's sound value, and links an enter trigger and a stop trigger back to this
 * step. When the player arrives, IOnArrived tells every NPC on the step to react and face the
 * player.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvdeRia
{
    public class SceneStageStep : MonoBehaviour, IReceiveCheckPoint
    {
        private List<NPCComp> nPCComps = new List<NPCComp>();
        public int Level;
        private Transform fx;

        public int IGetStepLevel()
        {
            return Level;
        }

        public void IOnArrived(GameObject other)
        {
            foreach (var npcComp in nPCComps)
            {
                npcComp.OnPlayerEnter(other);
            }
        }

        public void IOnCheckPointEnter(CheckPointType checkPointType, GameObject gameObject)
        {
        }
        
        public void IOnEnterStop(GameObject other)
        {
            
        }

        private void Awake()
        {
            var step = gameObject.name.Replace("Step", string.Empty).Trim();
            // "Step 3" becomes "3" and Level becomes 3; int.Parse throws on any name that is not
            // Step plus a whole number.
            Level = int.Parse(step);
            
            
            for (var index = 0; index < transform.childCount; index++)
            {
                var tf = transform.GetChild(index);
                if (tf.name.Trim().StartsWith("Man") || tf.name.Trim().StartsWith("Fan"))
                {
                    var npc = tf.gameObject.AddComponent<NPCComp>();
                    nPCComps.Add(npc);
                }

                if (tf.name.Trim().StartsWith("EndDoor"))
                {
                    var door = tf.gameObject.AddComponent<SceneEndDoor>();
                    door.OpenDoorSound = this.Level;
                }
            }

            var enterTrigger = Utils.AddComponentToSingleGoInScene<SceneStageStepEnterTrigger>("EnterTrigger", gameObject);
            // Each trigger link is set only when the helper returned a component.
            if (enterTrigger != null)
            {
                enterTrigger.ReceiveCheckPoint = this;
                enterTrigger.SceneStageStep = this;
            }
            
            var stopTrigger = Utils.AddComponentToSingleGoInScene<SceneStageStepStopTrigger>("StopTrigger", gameObject);
            if (stopTrigger != null)
            {
                stopTrigger.SceneStageStep = this;
            }
        }
    }
}
