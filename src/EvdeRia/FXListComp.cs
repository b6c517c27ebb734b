/*
 * Keeps its child effects hidden until an object on the Player layer first enters its trigger. At
 * that point it plays sound 1017 once and shows every child. hasOpen makes every later entry do
 * nothing.
 */
namespace EvdeRia
{
    using UnityEngine;
    public class FXListComp : MonoBehaviour
    {
        bool hasOpen = false;
        
        void Start()
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        void OnTriggerEnter(Collider other)
        {
            if (hasOpen==true) return;
            if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                hasOpen = true;
                GameEntry.Sound.PlaySound(1017);
                for (int i = 0; i < this.transform.childCount; i++)
                {
                    this.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
    }
}
