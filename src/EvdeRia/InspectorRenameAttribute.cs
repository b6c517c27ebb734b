/*
 * Marks a field with a replacement label; as a PropertyAttribute it acts only through a matching
 * property drawer.
 */
using System;
using UnityEngine;

namespace EvdeRia
{
    [AttributeUsage(AttributeTargets.Field)]
    public class InspectorRenameAttribute : PropertyAttribute
    {
        public string name = "";

        public InspectorRenameAttribute(string name)
        {
            this.name = name;
        }
    }
}
