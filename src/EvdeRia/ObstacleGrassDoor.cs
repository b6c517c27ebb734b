/*
 * On Start, attaches the moving, breakable door behaviour to the child MoveDoor1_B.
 */
using UnityEngine;

namespace EvdeRia
{
    public class ObstacleGrassDoor : MonoBehaviour
    {
        private void Start()
        {
            transform.Find("MoveDoor1_B").gameObject.AddComponent<ObstacleGrassDoorMover>();
        }
    }
}
