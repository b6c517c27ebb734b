/*
 * Adds DynamicStairsItems to its children and gives them alternating starting directions,
 * beginning from a random one.
 */
namespace EvdeRia
{
    using UnityEngine;
    public class DynamicStairsGroup : MonoBehaviour
    {
        void Start()
        {
            bool stratUp = ML.MathUtil.Random(0, 2) > 0;
            foreach (DynamicStairsItems item in transform.AddComponetToChildren<DynamicStairsItems>())
            {
                item.StartUp = stratUp;
                stratUp = !stratUp;
            }
        }
    }
}
