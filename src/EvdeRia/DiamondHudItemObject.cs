/*
 * Wraps a DiamondHudItem for the framework object pool. Create takes a wrapper from the reference
 * pool and binds the item as its target, and Release destroys the item's GameObject when the pool
 * discards the wrapper.
 */
using GameFramework;
using GameFramework.ObjectPool;

namespace EvdeRia
{
    public class DiamondHudItemObject : ObjectBase
    {
        public static DiamondHudItemObject Create(object target)
        {
            var hpBarItemObject = ReferencePool.Acquire<DiamondHudItemObject>();
            hpBarItemObject.Initialize(target);
            return hpBarItemObject;
        }

        protected override void Release(bool isShutdown)
        {
            var hpBarItem = (DiamondHudItem)Target;
            if (hpBarItem == null)
            {
                return;
            }

            UnityEngine.Object.Destroy(hpBarItem.gameObject);
        }
    }
}
