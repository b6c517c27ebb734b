/*
 * Forwards an entry by a Player-tagged object to ReceiveCheckPoint as an EnterPoint check. It does
 * nothing while no receiver is assigned.
 */
namespace EvdeRia
{
    using UnityEngine;
    public class ScnenDoorOpenTrigger:MonoBehaviour
    {
        public IReceiveCheckPoint ReceiveCheckPoint;

        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player" && ReceiveCheckPoint != null)
            {
                ReceiveCheckPoint.IOnCheckPointEnter(CheckPointType.EnterPoint, other.gameObject);
            }
        }
    }
}
