using UnityEngine;

namespace EvdeRia
{
    /// <summary>
    /// ThiefsMoveComp adds this to the walking thief, which subtracts by the "ThiefsMove.SubCount"
    /// key.
    /// </summary>
    public class ThiefsIdleComp1 : ThiefsIdleComp
    {

        private Animator CachedAnimator;
        // Start is called before the first frame update
        void Start()
        {
           
        }

        public override int IBagCountShouldAdd()
        {
            return GameEntry.Config.GetInt("ThiefsMove.SubCount");
        }
    }
}
