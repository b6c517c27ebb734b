/*
 * A single stair step. Each frame it fades its renderer colour toward a target colour through a
 * shared MaterialPropertyBlock. It also reports itself as a one-shot collision of type Wrong that
 * adds 1, plays sound 1026 in single mode, and vibrates.
 */
namespace EvdeRia
{
    using UnityEngine;
    ///<summary>
    /// 台阶
    /// </summary>
    public class DynamicStairs : MonoBehaviour, IAddBagAble, IColliderAble,
    IPlaySoundAble, IShouldEffect
    {
        MaterialPropertyBlock prop;

        private int colorId;

        public Renderer mrenderer;
        Color targetColor;

        bool collidered;
        ///<summary>
        ///可不可触发碰撞
        ///</summary>
        public bool IColliderAble()
        { return !collidered; }

        ///<summary>
        /// 玩家要加的分数
        ///</summary>
        public int IBagCountShouldAdd()
        { return 1; }

        public AddBagType IGetAddType()
        {
            return AddBagType.Wrong;
        }

        ///触发时执行的方法
        public void IOnAddBag(Transform other)
        {
            // Once this is set, IColliderAble returns false, and nothing here clears it again.
            collidered = true;
        }

        void OnEnable()
        {
            // OnEnable can run before Init has created the block. When the block does exist,
            // OnEnable reapplies the current colour after reactivation.
            if (mrenderer == null || prop == null) return;

            mrenderer.SetPropertyBlock(prop);
        }

        /// <summary>
        /// Init must run before the first Update, because Update uses prop and mrenderer without
        /// checking them. DynamicStairsItems calls it from its Start.
        /// </summary>
        public void Init()
        {
            prop = new MaterialPropertyBlock();
            colorId = Shader.PropertyToID("_Color");
            mrenderer = this.gameObject.GetComponentInChildren<Renderer>(true);
            mrenderer.GetPropertyBlock(prop);
        }
        void Update()
        {
            Color color = prop.GetColor(colorId);
            // Each frame closes 30% of the remaining gap. For example, a channel going from 0 to 1
            // reads 0.3, then 0.51, then 0.657, so the fade speed depends on frame rate.
            color = Color.Lerp(color, targetColor, 0.3f);
            prop.SetColor(colorId, color);
            mrenderer.SetPropertyBlock(prop);
        }

        public void SetColor(Color color)
        {
            this.targetColor = color;
        }

        public int ISoundIdToPlay()
        {
            return 1026;
        }

        public bool IPlaySingle()
        {
            return true;
        }

        public int IEffectId()
        { return 0; }

        public string IAnimName()
        { return string.Empty; }

        public float IAnimTime()
        { return 0; }

        public bool IVibrate()
        {
            return true;
        }
    }

}
