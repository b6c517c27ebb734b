// Stand-in for Unity's Object.Instantiate cloning (Unity engine): deep copy of a GameObject hierarchy and of its
// components' fields; references to objects inside the copied hierarchy are remapped to their clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static GameObject CloneHierarchy(GameObject source)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> created = new List<GameObject>();
            bool wasBuilding = EngineLoop.BuildingAsset;
            EngineLoop.BuildingAsset = true;
            GameObject clone;
            try
            {
                clone = CopyObjects(source, null, map, created);
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                {
                    Component from = pair.Key as Component;
                    if (from != null && !(from is Transform))
                    {
                        CopyFields(from, pair.Value, map, from.GetType(), 0);
                    }
                }
            }
            finally
            {
                EngineLoop.BuildingAsset = wasBuilding;
            }
            clone.name = source.name + "(Clone)";
            if (!wasBuilding)
            {
                Scene scene = SceneManager.CurrentBuildScene;
                foreach (GameObject go in created)
                {
                    go.m_IsAsset = false;
                    go.m_Scene = scene;
                    EngineLoop.Register(go);
                }
                if (clone.activeInHierarchy)
                {
                    EngineLoop.Activate(clone);
                }
            }
            return clone;
        }

        private static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> created)
        {
            GameObject go = new GameObject(source.name);
            created.Add(go);
            map[source] = go;
            go.tag = source.tag;
            go.layer = source.layer;
            go.m_ActiveSelf = source.m_ActiveSelf;
            Transform st = source.transform;
            if (st is RectTransform)
            {
                go.MakeRectTransform();
                CopyFields(st, go.transform, map, typeof(RectTransform), 0);
            }
            Transform t = go.transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || !Object.IsAlive(c))
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)copy).m_Enabled = b.m_Enabled;
                }
            }
            foreach (Transform child in st.m_Children)
            {
                CopyObjects(child.gameObject, t, map, created);
            }
            return go;
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map, Type type, int depth)
        {
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                // Every instance field below the engine base classes is copied, private or public,
                // with or without SerializeField, unlike Unity's Instantiate, which copies only
                // serialized fields.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Readonly reference fields keep the clone's own value, but readonly
                    // value-type and string fields are still copied, while Unity serializes no
                    // readonly field.
                    if (f.IsInitOnly && !f.FieldType.IsValueType && f.FieldType != typeof(string))
                    {
                        continue;
                    }
                    object value = f.GetValue(from);
                    object fresh = f.GetValue(to);
                    f.SetValue(to, Convert(value, fresh, map, depth));
                }
            }
        }

        // Returns the value the clone's field gets: values and strings copied, engine objects remapped, arrays/Lists
        // copied element by element, [Serializable] classes deep-copied; other references keep the clone's own value.
        private static object Convert(object value, object fresh, Dictionary<object, object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return value;
            }
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : value;
            }
            // Nesting deeper than 8 keeps the clone's own value, where Unity's serializer stops at
            // its depth limit of 10.
            if (depth > 8)
            {
                return fresh;
            }
            if (type.IsArray)
            {
                Array src = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    copy.SetValue(Convert(src.GetValue(i), src.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in src)
                {
                    copy.Add(Convert(item, item, map, depth + 1));
                }
                return copy;
            }
            bool systemType = type.Namespace != null && type.Namespace.StartsWith("System");
            if (type.IsDefined(typeof(SerializableAttribute), false) && !systemType && !typeof(Delegate).IsAssignableFrom(type))
            {
                object copy;
                try
                {
                    copy = Activator.CreateInstance(type, true);
                }
                catch (MissingMethodException)
                {
                    copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                }
                CopyFields(value, copy, map, type, depth + 1);
                return copy;
            }
            return fresh;
        }
    }
}
