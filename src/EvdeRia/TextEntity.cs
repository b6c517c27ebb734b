using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
[RequireComponent(typeof(TextMesh))]
    public class TextEntity : Entity
    {
        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            // The cast throws if userData is not DefaultEntityData.
            DefaultEntityData defaultData = (DefaultEntityData)userData;
            // Attach  It To Player(Root? or Not Root)
            
                // I think don't use the parenterTranfrom -- SetParent &&  Attach will cause problem
                GameEntry.Entity.AttachEntity(Entity, defaultData.OwnerId);
        }

        protected override void OnAttachTo(EntityLogic parentEntity, Transform parentTransform, object userData)
        {
            base.OnAttachTo(parentEntity, parentTransform, userData);
            // Floats one unit above the parent after attaching.
            transform.localPosition = new Vector3(0,1,0);
        }
       
    }
}
