// Stand-in for Unity prefabs (Unity engine): ViewAsset.Load (stand-in API) turns a view text file (one line per object:
// "path: Item, Item, ...", see CONTRACTS.md) into a template GameObject that Object.Instantiate clones into the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class ViewAsset
    {
        private static readonly Dictionary<string, GameObject> s_Cache = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        private static readonly string[] s_NamespaceOrder = { "UnityEngine", "UnityEngine.UI", "TMPro", "EvdeRia" };

        /// <summary>Reads the view file at the asset path (relative to the project root); null if there is none.
        /// The same asset name gives the same cached template (an asset: no lifecycle runs on it).</summary>
        public static GameObject Load(string assetName)
        {
            GameObject cached;
            if (s_Cache.TryGetValue(assetName, out cached) && cached)
            {
                return cached;
            }
            string path = Path.Combine(Application.ProjectRoot, assetName);
            if (!File.Exists(path))
            {
                return null;
            }
            bool wasBuilding = EngineLoop.BuildingAsset;
            EngineLoop.BuildingAsset = true;
            try
            {
                GameObject root = Build(File.ReadAllLines(path, Encoding.UTF8), assetName);
                s_Cache[assetName] = root;
                return root;
            }
            finally
            {
                EngineLoop.BuildingAsset = wasBuilding;
            }
        }

        private sealed class PendingField
        {
            public Component Target;
            public string Field;
            public string Value;
            public int Line;
        }

        private static GameObject Build(string[] lines, string assetName)
        {
            GameObject root = null;
            Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
            List<PendingField> fields = new List<PendingField>();
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Trim();
                if (line.Length == 0 || line[0] == '#')
                {
                    continue;
                }
                int colon = line.IndexOf(':');
                string path = (colon < 0 ? line : line.Substring(0, colon)).Trim().Trim('/');
                string rest = colon < 0 ? string.Empty : line.Substring(colon + 1);
                List<string> items = Split(rest, ',');
                int slash = path.LastIndexOf('/');
                GameObject parent = null;
                if (root == null)
                {
                    if (slash >= 0)
                    {
                        throw Error(assetName, n, "the first line must be the root object");
                    }
                }
                else
                {
                    string parentPath = slash < 0 ? null : path.Substring(0, slash);
                    if (parentPath == null || !byPath.TryGetValue(parentPath, out parent))
                    {
                        throw Error(assetName, n, "parent of '" + path + "' is not declared before it");
                    }
                }
                GameObject go = new GameObject(slash < 0 ? path : path.Substring(slash + 1));
                if (parent != null)
                {
                    go.transform.SetParent(parent.transform, false);
                    if (parent.transform is RectTransform)
                    {
                        go.MakeRectTransform();
                    }
                }
                else
                {
                    root = go;
                }
                byPath[path] = go;
                foreach (string rawItem in items)
                {
                    string item = rawItem.Trim();
                    if (item.Length == 0)
                    {
                        continue;
                    }
                    if (item == "inactive")
                    {
                        go.m_ActiveSelf = false;
                        continue;
                    }
                    int eq = item.IndexOf('=');
                    int paren = item.IndexOf('(');
                    if (eq > 0 && (paren < 0 || eq < paren))
                    {
                        string key = item.Substring(0, eq).Trim();
                        string value = item.Substring(eq + 1).Trim();
                        switch (key)
                        {
                            case "tag": go.tag = Unquote(value); break;
                            case "layer": go.layer = int.Parse(value, CultureInfo.InvariantCulture); break;
                            case "pos": go.transform.localPosition = (Vector3)ParseVector(value, 3); break;
                            case "rot": go.transform.localEulerAngles = (Vector3)ParseVector(value, 3); break;
                            case "scale": go.transform.localScale = (Vector3)ParseVector(value, 3); break;
                            default: throw Error(assetName, n, "unknown flag '" + key + "'");
                        }
                        continue;
                    }
                    string typeName = (paren < 0 ? item : item.Substring(0, paren)).Trim();
                    Type type = FindType(typeName);
                    if (type == null)
                    {
                        throw Error(assetName, n, "unknown component type '" + typeName + "'");
                    }
                    if (IsUi(type))
                    {
                        go.MakeRectTransform();
                    }
                    Component c = go.AddComponent(type);
                    if (paren >= 0)
                    {
                        int close = item.LastIndexOf(')');
                        string body = item.Substring(paren + 1, (close < 0 ? item.Length : close) - paren - 1);
                        foreach (string assignment in Split(body, ';'))
                        {
                            int e = assignment.IndexOf('=');
                            if (assignment.Trim().Length == 0)
                            {
                                continue;
                            }
                            if (e < 0)
                            {
                                throw Error(assetName, n, "expected field=value in '" + assignment + "'");
                            }
                            fields.Add(new PendingField { Target = c, Field = assignment.Substring(0, e).Trim(), Value = assignment.Substring(e + 1).Trim(), Line = n });
                        }
                    }
                }
            }
            if (root == null)
            {
                throw Error(assetName, 0, "no objects");
            }
            foreach (PendingField f in fields)
            {
                Assign(f, root, byPath, assetName);
            }
            return root;
        }

        private static bool IsUi(Type type)
        {
            return type.IsDefined(typeof(NeedsRectTransformAttribute), true) || type == typeof(RectTransform)
                || type.Namespace == "UnityEngine.UI" || type.Namespace == "TMPro";
        }

        private static Exception Error(string assetName, int line, string message)
        {
            return new InvalidDataException(assetName + "(" + (line + 1) + "): " + message);
        }

        // Splits at separators that are outside quotes, parentheses and brackets.
        private static List<string> Split(string text, char separator)
        {
            List<string> parts = new List<string>();
            StringBuilder current = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            foreach (char ch in text)
            {
                if (ch == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && (ch == '(' || ch == '['))
                {
                    depth++;
                }
                else if (!quoted && (ch == ')' || ch == ']'))
                {
                    depth--;
                }
                if (ch == separator && !quoted && depth == 0)
                {
                    parts.Add(current.ToString());
                    current.Length = 0;
                    continue;
                }
                current.Append(ch);
            }
            if (current.Length > 0)
            {
                parts.Add(current.ToString());
            }
            return parts;
        }

        private static string Unquote(string value)
        {
            value = value.Trim();
            return value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"' ? value.Substring(1, value.Length - 2) : value;
        }

        private static object ParseVector(string value, int size)
        {
            string[] p = Unquote(value).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            float[] v = new float[4];
            for (int i = 0; i < p.Length && i < 4; i++)
            {
                v[i] = float.Parse(p[i], CultureInfo.InvariantCulture);
            }
            return size == 2 ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
        }

        private static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (string assemblyName in new[] { "Game", "Plugins", "GameFramework" })
            {
                try
                {
                    Assembly.Load(assemblyName);
                }
                catch (Exception)
                {
                }
            }
            List<Type> candidates = new List<Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (t.FullName == name || t.Name == name))
                    {
                        candidates.Add(t);
                    }
                }
            }
            candidates.Sort((x, y) => Rank(x).CompareTo(Rank(y)));
            found = candidates.Count > 0 ? candidates[0] : null;
            s_Types[name] = found;
            return found;
        }

        private static int Rank(Type t)
        {
            int index = Array.IndexOf(s_NamespaceOrder, t.Namespace);
            int rank = index < 0 ? s_NamespaceOrder.Length : index;
            return t.Assembly == typeof(ViewAsset).Assembly ? rank : rank + 10;
        }

        private static void Assign(PendingField f, GameObject root, Dictionary<string, GameObject> byPath, string assetName)
        {
            Type memberType = null;
            Action<object> set = null;
            for (Type t = f.Target.GetType(); t != null && set == null; t = t.BaseType)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                // Any instance field, public or private, an auto-property's backing field, or a
                // property with any setter can be set from the view file; Unity's serializer fills
                // only serialized fields and never calls property setters.
                FieldInfo field = t.GetField(f.Field, flags) ?? t.GetField("<" + f.Field + ">k__BackingField", flags);
                if (field != null)
                {
                    memberType = field.FieldType;
                    set = v => field.SetValue(f.Target, v);
                    break;
                }
                PropertyInfo prop = t.GetProperty(f.Field, flags);
                if (prop != null && prop.GetSetMethod(true) != null)
                {
                    memberType = prop.PropertyType;
                    set = v => prop.SetValue(f.Target, v, null);
                }
            }
            if (set == null)
            {
                throw Error(assetName, f.Line, f.Target.GetType().Name + " has no field '" + f.Field + "'");
            }
            try
            {
                set(Convert(f.Value, memberType, root, byPath));
            }
            catch (Exception e) when (!(e is InvalidDataException))
            {
                throw Error(assetName, f.Line, "cannot set " + f.Target.GetType().Name + "." + f.Field + " = " + f.Value + ": " + e.Message);
            }
        }

        private static object Convert(string value, Type type, GameObject root, Dictionary<string, GameObject> byPath)
        {
            value = value.Trim();
            if (value.StartsWith("[") && value.EndsWith("]"))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                List<object> items = new List<object>();
                foreach (string part in Split(value.Substring(1, value.Length - 2), ','))
                {
                    if (part.Trim().Length > 0)
                    {
                        items.Add(Convert(part, element, root, byPath));
                    }
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        array.SetValue(items[i], i);
                    }
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            if (value.StartsWith("@"))
            {
                string path = value.Substring(1).Trim().Trim('/');
                GameObject go;
                // A prefab field here names the view file by its path and receives the cached
                // template from Load, not a scene copy.
                if (path.StartsWith("Assets/") && path.EndsWith(".prefab"))
                {
                    // a reference to another view asset (a prefab field): its template
                    go = Load(path);
                    if (go == null)
                    {
                        throw new InvalidDataException("no view asset '" + path + "'");
                    }
                }
                else if (!byPath.TryGetValue(path, out go) && !byPath.TryGetValue(root.name + "/" + path, out go))
                {
                    throw new InvalidDataException("no object at path '" + path + "'");
                }
                if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object))
                {
                    return go;
                }
                if (typeof(Transform).IsAssignableFrom(type) && type.IsInstanceOfType(go.transform))
                {
                    return go.transform;
                }
                Component c = go.GetComponent(type);
                if (c == null)
                {
                    throw new InvalidDataException("object '" + path + "' has no " + type.Name);
                }
                return c;
            }
            string text = Unquote(value);
            if (type == typeof(string))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(text);
            }
            if (type == typeof(Color))
            {
                Color color;
                if (ColorUtility.TryParseHtmlString(text, out color))
                {
                    return color;
                }
                string[] p = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                return new Color(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture),
                    float.Parse(p[2], CultureInfo.InvariantCulture), p.Length > 3 ? float.Parse(p[3], CultureInfo.InvariantCulture) : 1f);
            }
            if (type == typeof(Vector2))
            {
                return ParseVector(text, 2);
            }
            if (type == typeof(Vector3))
            {
                return ParseVector(text, 3);
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
