/*
 * Transform and GameObject helpers. They cover a recursive search by name through the hierarchy,
 * getting or adding components, and setters for one axis of local position or local Euler angles.
 * Each setter reads the vector, changes one component and writes the vector back.
 */
using UnityEngine;

namespace EvdeRia
{
    /// <summary>
    /// Unity 扩展（游戏自己的，界面和场景代码用 UnityExtension.FindChildByChild 等调用）
    /// </summary>
    public static class UnityExtension
    {
        /// <summary>
        /// 在所有子孙节点里（深度优先，含未激活的）按名字找，找不到返回 null
        /// </summary>
        public static Transform FindChildByChild(this Transform transform, string name)
        {
            // Depth-first, pre-order: each child is tested before its own subtree, and later
            // siblings are reached only if the earlier subtrees hold no match. For example, with a
            // first child A that has a grandchild named X and a later child named X, the
            // grandchild is returned.
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }

                Transform found = child.FindChildByChild(name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// 给每个直接子节点加组件 T（同 Utils.AddComponetToChildren）
        /// </summary>
        public static T[] AddComponetToChildren<T>(this Transform root) where T : Component
        {
            // Passes straight through to Utils, so both entry points give the same result.
            return Utils.AddComponetToChildren<T>(root);
        }

        /// <summary>
        /// 获取或增加组件
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }

            return component;
        }

        public static void SetLocalPositionX(this Transform transform, float x)
        {
            Vector3 v = transform.localPosition;
            v.x = x;
            transform.localPosition = v;
        }

        public static void SetLocalEulerX(this Transform transform, float x)
        {
            // Reads the angles as Unity reports them, in the 0 to 360 range, so setting x to -30
            // reads back as 330.
            Vector3 v = transform.localEulerAngles;
            v.x = x;
            transform.localEulerAngles = v;
        }

        public static void SetLocalEulerY(this Transform transform, float y)
        {
            Vector3 v = transform.localEulerAngles;
            v.y = y;
            transform.localEulerAngles = v;
        }

        public static void SetLocalEulerZ(this Transform transform, float z)
        {
            Vector3 v = transform.localEulerAngles;
            v.z = z;
            transform.localEulerAngles = v;
        }

        public static void AddLocalEulerY(this Transform transform, float y)
        {
            Vector3 v = transform.localEulerAngles;
            // Adds to the reported angle. For example, y of 350 plus 20 is written as 370, which
            // is the same rotation as 10.
            v.y += y;
            transform.localEulerAngles = v;
        }
    }
}
