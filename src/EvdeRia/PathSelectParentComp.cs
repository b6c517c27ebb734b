/*
 * Makes every child a PathSelectComp linked back to this group; the group hides itself once any
 * child's path id is read.
 */
using FluffyUnderware.Curvy;
using UnityEngine;

namespace EvdeRia
{
    public class PathSelectParentComp : MonoBehaviour
    {
        void Start()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild( i).gameObject.GetOrAddComponent<PathSelectComp>().Init(this);
            }
        } 
        
        public void HideSelf()
        {
            gameObject.SetActive(false);
        }
    }
}
