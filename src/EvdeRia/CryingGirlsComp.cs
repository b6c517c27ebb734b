/*
 * A crying prop that loops its crying clip from Start. When it is added, it hides itself and
 * spawns entity 4001 in its place through ShowCryGril, using its own position and rotation.
 */
namespace EvdeRia
{
    using UnityEngine;

    public class CryingGirlsComp : SceneTrashComp
    {
        private readonly string CachedAnimName = "Ani_Crying1";
        private Animator CachedAnimator;
        private void Start()
        {
            CachedAnimator = this.GetComponent<Animator>();
            CachedAnimator.CrossFade(CachedAnimName, 0.1f, 0);
        }

        public override int IBagCountShouldAdd()
        {
            // The config value is read again on every call rather than cached.
            return GameEntry.Config.GetInt("CryingGril.SubCount");
        }

        public override void IOnAddBag(Transform other)
        {
            this.gameObject.SetActive(false);
            GameEntry.Entity.ShowCryGril(new DefaultEntityData(4001)
            {
                Position = this.transform.position,
                Rotation = this.transform.rotation,
                OwnerId = 0
            });
        }
    }
}
