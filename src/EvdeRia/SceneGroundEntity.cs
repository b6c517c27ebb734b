/*
 * Entity that only displays the ground: init and show defer to the base entity and update is
 * empty, so it adds no behaviour of its own.
 */
using UnityGameFramework.Runtime;

namespace EvdeRia
{
	/// <summary>
	/// Ground Enitty -- For showing Ground
	/// </summary>
    public class SceneGroundEntity:Entity
    {
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            
        }

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            
        }
    }
}
