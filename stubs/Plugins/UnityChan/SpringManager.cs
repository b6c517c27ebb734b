// Stand-in for UnityChan.SpringManager (Unity-chan spring bone scripts): holds the bones only, simulates nothing.
using UnityEngine;

namespace UnityChan
{
    /// <summary>
    /// 管理一组摆动骨骼
    /// </summary>
    public class SpringManager : MonoBehaviour
    {
        public SpringBone[] springBones;
    }
}
