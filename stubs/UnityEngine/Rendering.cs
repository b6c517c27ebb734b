// Stand-in for Unity's rendering types (Unity engine): Screen (1080x1920), Camera, Renderer, Material, MaterialPropertyBlock, Shader, Mesh,
// MeshFilter, Texture, Texture2D, TextAsset, Sprite, TextMesh, RenderSettings, ColorUtility, LayerMask, ScriptableObject.
// Nothing is drawn: they hold their values.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static partial class Screen
    {
        public static int width
        {
            // Fixed at 1080 by 1920 in this stub, unlike Unity, which reports the size of the
            // actual window or device screen.
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public partial class Camera : Behaviour
    {
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        private const float FieldOfView = 60f;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled)
                        {
                            return c;
                        }
                    }
                }
                return null;
            }
        }

        // Perspective projection onto the Screen: z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            // The field of view is fixed at 60 degrees here, unlike Unity, which uses the camera's
            // own fieldOfView, and that can be changed.
            float halfHeight = (float)Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad) * (p.z == 0f ? 1e-5f : p.z);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            return new Vector3((p.x / halfWidth * 0.5f + 0.5f) * Screen.width, (p.y / halfHeight * 0.5f + 0.5f) * Screen.height, p.z);
        }
    }

    public partial class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        private readonly Dictionary<int, MaterialPropertyBlock> m_Blocks = new Dictionary<int, MaterialPropertyBlock>();

        public Material material
        {
            get
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new[] { new Material() };
                }
                return m_Materials[0];
            }
        }

        public Material sharedMaterial
        {
            // Returns the same instance as material in this stub, unlike Unity, where reading
            // material makes and keeps a per-renderer copy, so material and sharedMaterial then
            // differ.
            get { return material; }
        }

        public Material[] materials
        {
            // Copies only the array, not the materials, unlike Unity, where the materials getter
            // also instantiates per-renderer copies of them.
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // The renderer's own block (key -1) and one block per material slot.
        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            GetPropertyBlock(properties, -1);
        }

        public void GetPropertyBlock(MaterialPropertyBlock properties, int materialIndex)
        {
            MaterialPropertyBlock block;
            m_Blocks.TryGetValue(materialIndex, out block);
            properties.CopyFrom(block);
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            block.CopyFrom(properties);
            m_Blocks[-1] = block;
        }
    }

    public partial class MeshRenderer : Renderer
    {
    }

    public partial class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];

        public Mesh sharedMesh { get; set; }
    }

    public partial class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public sealed partial class MaterialPropertyBlock
    {
        private readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();

        internal void CopyFrom(MaterialPropertyBlock other)
        {
            m_Values.Clear();
            if (other != null)
            {
                foreach (KeyValuePair<int, object> pair in other.m_Values)
                {
                    m_Values[pair.Key] = pair.Value;
                }
            }
        }

        public void SetTexture(int nameID, Texture value)
        {
            m_Values[nameID] = value;
        }

        public void SetVector(int nameID, Vector4 value)
        {
            m_Values[nameID] = value;
        }

        public void SetColor(int nameID, Color value)
        {
            m_Values[nameID] = value;
        }

        public Color GetColor(int nameID)
        {
            object v;
            return m_Values.TryGetValue(nameID, out v) && v is Color ? (Color)v : new Color(0f, 0f, 0f, 0f);
        }

        public Texture GetTexture(int nameID)
        {
            object v;
            return m_Values.TryGetValue(nameID, out v) ? v as Texture : null;
        }

        public Vector4 GetVector(int nameID)
        {
            object v;
            return m_Values.TryGetValue(nameID, out v) && v is Vector4 ? (Vector4)v : new Vector4(0f, 0f, 0f, 0f);
        }
    }

    public sealed partial class Shader : Object
    {
        private static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_Ids.TryGetValue(name, out id))
            {
                id = s_Ids.Count + 1;
                s_Ids[name] = id;
            }
            return id;
        }
    }

    public sealed partial class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public int[] triangles { get; set; } = new int[0];

        public Vector3[] normals { get; set; } = new Vector3[0];
    }

    public sealed partial class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }

    public sealed partial class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public partial class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public sealed partial class Sprite : Object
    {
        public Rect rect { get; private set; }

        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is ignored in this stub, unlike Unity, which stores it and reports it
            // through the sprite's pivot.
            return new Sprite { rect = rect, texture = texture };
        }
    }

    public sealed partial class TextMesh : Component
    {
    }

    public sealed partial class RenderSettings : Object
    {
        public static bool fog { get; set; }

        public static Color fogColor { get; set; }

        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;

        public static float fogDensity { get; set; }
    }

    public enum FogMode
    {
        Exponential = 2,
        ExponentialSquared = 3
    }

    public partial class ColorUtility
    {
        private static readonly Dictionary<string, string> s_Names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "red", "FF0000" }, { "cyan", "00FFFF" }, { "blue", "0000FF" }, { "darkblue", "0000A0" }, { "lightblue", "ADD8E6" },
            { "purple", "800080" }, { "yellow", "FFFF00" }, { "lime", "00FF00" }, { "fuchsia", "FF00FF" }, { "white", "FFFFFF" },
            { "silver", "C0C0C0" }, { "grey", "808080" }, { "black", "000000" }, { "orange", "FFA500" }, { "brown", "A52A2A" },
            { "maroon", "800000" }, { "green", "008000" }, { "olive", "808000" }, { "navy", "000080" }, { "teal", "008080" },
            { "aqua", "00FFFF" }, { "magenta", "FF00FF" }
        };

        /// <summary>#RGB, #RGBA, #RRGGBB, #RRGGBBAA or a colour name.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 1f);
            if (string.IsNullOrEmpty(htmlString))
            {
                return false;
            }
            string hex;
            if (htmlString[0] == '#')
            {
                hex = htmlString.Substring(1);
            }
            else if (!s_Names.TryGetValue(htmlString, out hex))
            {
                return false;
            }
            if (hex.Length == 3 || hex.Length == 4)
            {
                string wide = string.Empty;
                foreach (char c in hex)
                {
                    wide += new string(c, 2);
                }
                hex = wide;
            }
            if (hex.Length != 6 && hex.Length != 8)
            {
                return false;
            }
            uint v;
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
            {
                return false;
            }
            if (hex.Length == 6)
            {
                v = (v << 8) | 0xFF;
            }
            color = new Color(((v >> 24) & 0xFF) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }

    public partial struct LayerMask
    {
        private static readonly List<string> s_Layers = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null
        };

        /// <summary>Built-in layers keep Unity's numbers; any other name gets the next user layer (8...) on first use.</summary>
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for any name not defined in the layer settings instead of assigning
            // a new layer as this stub does.
            int index = s_Layers.IndexOf(layerName);
            if (index < 0)
            {
                if (s_Layers.Count >= 32)
                {
                    return -1;
                }
                s_Layers.Add(layerName);
                index = s_Layers.Count - 1;
            }
            return index;
        }
    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Only the constructor runs here, unlike Unity, where CreateInstance also calls Awake
            // and OnEnable on the new object.
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}
