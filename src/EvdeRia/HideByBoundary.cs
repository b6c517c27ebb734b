/*
 * Whatever leaves this trigger is hidden through the entity manager if it carries an Entity.
 * Otherwise a warning is logged and the object is destroyed outright.
 */
using UnityEngine;
namespace EvdeRia
{
    using UnityGameFramework.Runtime;
    /// <summary>
    /// 当隐藏掉落平台掉入时隐藏自身
    /// </summary>
    public class HideByBoundary : MonoBehaviour
    {
        void OnTriggerExit(Collider other)
        {
            GameObject go = other.gameObject;
            Entity entity = go.GetComponent<Entity>();
            if (entity == null)
            {
                Log.Warning("Unknown GameObject '{0}', you must use entity only.", go.name);
                Destroy(go);
                return;
            }
            GameEntry.Entity.HideEntity(entity);
        }
    }
}
