/*
 * One selectable path tile. Its object name is its path id, and Update scrolls its texture.
 * Reading the id through GetPathID hides the whole parent group, so only one path is taken.
 */
using UnityEngine;

namespace EvdeRia
{
    public class PathSelectComp : MonoBehaviour, ISetPathID
    {
        private int _PathID;
        private PathSelectParentComp m_Parent;
        private MaterialPropertyBlock prop;
        private int MainTex_STId;
        private Renderer mrenderer;
        private Vector4 uv;

        void Start()
        {
            // int.Parse throws if the name is not a whole number, so each tile must be named like
            // "2".
            _PathID = int.Parse( gameObject.name);
            uv = new Vector4(1,1,0,0);
            prop = new MaterialPropertyBlock();
            MainTex_STId = Shader.PropertyToID("_MainTex_ST");
            mrenderer = transform.GetComponent<Renderer>();
            mrenderer.GetPropertyBlock(prop);
        }
        
        public void Init(PathSelectParentComp _parent)
        {
            m_Parent = _parent;
        }

        public int GetPathID()
        {
            m_Parent.HideSelf();
            return _PathID;
        }

        private void Update()
        {
            uv.w -= Time.deltaTime * 1;
            prop.SetVector(MainTex_STId,uv);
            mrenderer.SetPropertyBlock(prop);
        }
    }
}
