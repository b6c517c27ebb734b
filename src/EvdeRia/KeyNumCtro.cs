/*
 * Turns a set of child objects into a count display: SetKeyNum(n) switches on the first n of them
 * and switches off the rest. The list of children is filled once, either in Awake or on the first
 * SetKeyNum call, and is reused after that.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvdeRia
{
    public class KeyNumCtro : MonoBehaviour
    {
        public int Number;
        List<Transform> keyTranform;

        private void Awake()
        {
           
                keyTranform = new List<Transform>();
                keyTranform.AddRange(transform.GetComponentsInChildren<Transform>());
                // GetComponentsInChildren also returns this object's own Transform, which comes
                // first, so it is dropped to keep only descendants.
                keyTranform.RemoveAt(0);
            
        }

        public void SetKeyNum( int keynum )
        {
            // Builds the list lazily if SetKeyNum runs before Awake, which is while the object is
            // inactive, so inactive children are taken too.
            if (keyTranform == null)
            {
                keyTranform = new List<Transform>();
                keyTranform.AddRange(transform.GetComponentsInChildren<Transform>(true));
                keyTranform.RemoveAt(0);
            }

            Number = keynum;
            // Descendants are ordered by hierarchy. For example, with 5 entries and keynum 3,
            // indices 0 to 2 are activated and 3 to 4 are deactivated. A keynum of 0 or less hides
            // all of them.
            for ( int i = 0;i< keyTranform.Count; i++)
            {
                if (Number > i)
                {
                    keyTranform[i].gameObject.SetActive(true);
                }
                else
                {
                    keyTranform[i].gameObject.SetActive(false);
                }

            
            }
        }

        
    }

}
