/*
 * Adds a component type to scene objects found by name, either to one object or to each direct
 * child of a group object. Lookup goes through Transform.Find under a given parent, or through
 * GameObject.Find across the active scene. When nothing matches, the methods return null instead
 * of adding anything.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace EvdeRia
{
    public static class Utils
    {
        /// <summary>
        /// 为场景中的一个组的节点的子组件集合添加组件T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rootName"></param>
        /// <param name="rootGo"></param>
        /// <returns></returns>
        public static T[] AddComponentToGrounpGoInScene<T>(string rootName, GameObject rootGo = null) where T : Component
        {
            Transform root = null;
            // With a parent, the name is a path relative to it, such as "Group/Items"; without
            // one, only active objects in the scene can be found by name.
            if (null != rootGo)
            {
                root = rootGo.transform.Find(rootName);
            }
            else
            {
                GameObject goRoot = GameObject.Find(rootName);
                if (null == goRoot)
                    return null;
                else
                    root = goRoot.transform;
            }
            if (root == null)
                return null;
            // Only direct children receive the component; grandchildren and the group object
            // itself do not.
            return Utils.AddComponetToChildren<T>(root);
        }
        /// <summary>
        /// 为场景中的组件添加节点
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <param name="rootGo"></param>
        /// <returns></returns>
        public static T AddComponentToSingleGoInScene<T>(string name, GameObject rootGo = null) where T : Component
        {
            Transform root = null;
            if (null != rootGo)
            {
                root = rootGo.transform.Find(name);
            }
            else
            {
                GameObject goRoot = GameObject.Find(name);
                if (null == goRoot)
                {
                    return default(T);
                }
                else
                    root = goRoot.transform;
            }
            if (root == null)
                return default(T);

            // AddComponent is called without first checking for an existing T on the object.
            return root.gameObject.AddComponent<T>();
        }
        /// <summary>
        /// 为节点的内部子组件添加组件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="root"></param>
        /// <returns></returns>
        public static T[] AddComponetToChildren<T>(Transform root) where T : Component
        {
            List<T> list = new List<T>();
            // Children are visited in sibling order, so the returned array lines up with GetChild
            // indices; with no children it is empty.
            for (int i = 0; i < root.childCount; i++)
            {
                var com = root.GetChild(i).gameObject.AddComponent<T>();
                list.Add(com);
            }
            return list.ToArray();
        }
    }
}
