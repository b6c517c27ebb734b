/*
 * A spinning bag pickup that adds Bag.AddCount bags of the Right kind and hides itself when
 * collected. Start finds the mesh through GetBagMesh, which subclasses override, and keeps it on
 * the current bag texture. It applies GameData.CurrentSceneBagTex if one was already set, and it
 * subscribes to SceneReplaceBagEvent so later replacements reach it too.
 */
using FluffyUnderware.Curvy;
using GameFramework.Event;
using UnityEngine;

namespace EvdeRia
{
    public class SceneBagComp : MonoBehaviour, IAddBagAble, IShouldEffect, IPlaySoundAble
    {
	    protected MaterialPropertyBlock prop;
	    protected int MainTexId;
	    protected Renderer mrenderer;

	    protected virtual Renderer GetBagMesh()
	    {
	        return transform.GetComponentInChildren<Renderer>(); 
	    }
	    
        private Quaternion RotateBySpline()
        {
            CurvySpline cs = LevelReader.instance.CurvySpline;
            float tf = cs.GetNearestPointTF(transform.position);
            Vector3 forward = cs.GetTangentFast(tf, Space.Self);
            return Quaternion.LookRotation(forward, Vector3.up);
        }

        void Start()
        {
	        // A property block changes the texture on this renderer only, without editing the
	        // shared material.
	        prop = new MaterialPropertyBlock();
	        MainTexId = Shader.PropertyToID("_MainTex");
	        mrenderer = GetBagMesh();
	        mrenderer.GetPropertyBlock(prop);


	        GameEntry.Event.Subscribe(SceneReplaceBagEvent.EventId,OnSceneReplaceBagEvent);
	        // Covers bags whose Start runs after a replacement event has already fired.
	        if (null != GameEntry.GameData.CurrentSceneBagTex)
	        {
		        ChangeTexture(GameEntry.GameData.CurrentSceneBagTex);
	        }
        }

        private void OnSceneReplaceBagEvent(object sender, GameEventArgs e)
        {
	        var replaceBagEvent = (SceneReplaceBagEvent) e;
	        ChangeTexture(replaceBagEvent.texture);
        }

        private void OnDestroy()
        {
	        GameEntry.Event.Unsubscribe(SceneReplaceBagEvent.EventId, OnSceneReplaceBagEvent);
        }

        void ChangeTexture(Texture texture)
        {
	        // A null texture is ignored, so the current texture stays.
	        if (null == texture)
	        {
		        return;
	        }
	        
	        prop.SetTexture(MainTexId, texture);
	        mrenderer.SetPropertyBlock(prop);
        }

        void Update()
        {
	        // Checked every frame, so a change to Collectable.rotate takes effect at once; at 90
	        // degrees per second, one full turn takes 4 seconds.
	        if (GameEntry.Config.GetBool("Collectable.rotate"))
	        {
                transform.AddLocalEulerY(90 * Time.deltaTime);
	        }
        }

        public string IAnimName()
        {
            return string.Empty;
        }

        public float IAnimTime()
        {
            return 0f;
        }

        public virtual int IBagCountShouldAdd()
        {
	        return GameEntry.Config.GetInt("Bag.AddCount");
        }

        public int IEffectId()
        {
            return 0;
        }

        public AddBagType IGetAddType()
        {
            return AddBagType.Right;
        }

        public void IOnAddBag(Transform other)
        {
            gameObject.SetActive(false);
        }

        public bool IVibrate()
        {
            return true;
        }

        public int ISoundIdToPlay()
        {
            return 1000;
        }

        public bool IPlaySingle()
        {
            return false;
        }
    }
}
