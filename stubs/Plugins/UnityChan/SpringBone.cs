// Stand-in for UnityChan.SpringBone (Unity-chan spring bone scripts): holds its child only, simulates nothing.
using UnityEngine;

namespace UnityChan
{
    /// <summary>
    /// 摆动骨骼，child 是它带动的子骨骼
    /// </summary>
    public class SpringBone : MonoBehaviour
    {
        public Transform child;
    }
}
