// Stand-in for RayFire.RayfireRigid (RayFire plug-in): plain; holds its demolition type and logs Activate/Demolish (nothing breaks).
using UnityEngine;

namespace RayFire
{
    public enum DemolitionType
    {
        None,
        Runtime
    }

    public class RayfireRigid : MonoBehaviour
    {
        public DemolitionType demolitionType;

        /// <summary>Stand-in only: set by Activate and Demolish.</summary>
        public bool activated, demolished;

        public void Activate()
        {
            activated = true;
            Debug.Log("[RayFire] Activate " + name);
        }

        public void Demolish()
        {
            demolished = true;
            Debug.Log("[RayFire] Demolish " + name + " (" + demolitionType + ")");
        }
    }
}
