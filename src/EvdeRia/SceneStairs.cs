/*
 * Scrolls the texture of the child Stairs1_B along V at 3 units per second through the _MainTex_ST
 * offset, so the steps appear to move.
 */
using UnityEngine;

namespace EvdeRia
{
    public class SceneStairs : MonoBehaviour
    {
        private MaterialPropertyBlock prop;
        private int MainTex_STId;
        private Renderer mrenderer;
        private Vector4 uv;

        void Start()
        {
            // Tiling starts at 1,1 and offset at 0,0; only w, the V offset, changes after this.
            uv = new Vector4(1,1,0,0);
            prop = new MaterialPropertyBlock();
            MainTex_STId = Shader.PropertyToID("_MainTex_ST");
            mrenderer = transform.Find("Stairs1_B").GetComponent<Renderer>();
            mrenderer.GetPropertyBlock(prop);
        }

        private void Update()
        {
            uv.w += Time.deltaTime * 3;
            prop.SetVector(MainTex_STId,uv);
            mrenderer.SetPropertyBlock(prop);
        }
    }
}
