/*
 * A pickup that changes the texture on every bag. When an object tagged Player enters it, it hides
 * itself, stores its own texture as GameData.CurrentSceneBagTex and fires SceneReplaceBagEvent,
 * which SceneBagComp handles.
 */
using GameFramework.Event;
using UnityEngine;

namespace EvdeRia
{
    public class SceneReplaceBag : MonoBehaviour, IAddBagAble
    {
        private Texture texture;

        private void Start()
        {
            texture = transform.GetComponent<MeshRenderer>().material.mainTexture;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (!other.gameObject.tag.Equals("Player"))
            {
                return;
            }
            
            gameObject.SetActive(false);

            // Stored before the event fires, so bags that start later apply the same texture in
            // their Start.
            GameEntry.GameData.CurrentSceneBagTex = this.texture;
            
            GameEntry.Event.Fire(this, new SceneReplaceBagEvent(this.texture));
        }

        public int IBagCountShouldAdd()
        {
            return 1;
        }

        public AddBagType IGetAddType()
        {
            return AddBagType.Add;
        }

        public void IOnAddBag(Transform other)
        {
            
        }
    }

    public class SceneReplaceBagEvent : GameEventArgs
    {
        /// <summary>
        /// The id comes from the type's hash code, so every instance of this event shares it.
        /// </summary>
        public static readonly int EventId = typeof(SceneReplaceBagEvent).GetHashCode();
        
        public Texture texture;

        public SceneReplaceBagEvent(Texture texture)
        {
            this.texture = texture;
        }

        public override int Id => EventId;

        public override void Clear()
        {
            texture = null;
        }
    }
}
