/*
 * A bag that glides toward another bag entity and disappears on reaching it. On show it resets
 * scale and rotation, parks its rigidbody as kinematic, finds the target from
 * Data.FollowBagData.Id and picks a texture. Each update then moves it 5% of the remaining way and
 * hides it once it is within 0.5 units, or as soon as no target was found. Textures go through a
 * MaterialPropertyBlock on the first child's renderer, whose starting texture is remembered in
 * OnInit.
 */
using UnityEngine;

namespace EvdeRia
{
    public class MergeBagEntity : Entity
    {
        public ShoppingBagEntityData Data;

        Rigidbody cacheedRigidbody;

        protected MaterialPropertyBlock prop;
        protected int MainTexId;
        protected Renderer mrenderer;
        Texture originalTex;

        /// <summary>
        /// 联动跟随目标
        /// </summary>
        Entity followTarget;

        /// <summary>
        /// 实体初始化时调用
        /// </summary>
        /// <param name="userData">用户自定义数据</param>
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            cacheedRigidbody = gameObject.GetComponent<Rigidbody>();

            prop = new MaterialPropertyBlock();
            MainTexId = Shader.PropertyToID("_MainTex");

            mrenderer = CachedTransform.GetChild(0).GetComponent<MeshRenderer>();
            mrenderer.GetPropertyBlock(prop);
            originalTex = mrenderer.sharedMaterial.mainTexture;


        }

        /// <summary>
        /// 实体被显示时调用。
        /// </summary>
        /// <param name="userData">用户自定义数据</param>
        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            CachedTransform.localScale = Vector3.one;
            CachedTransform.localEulerAngles = Vector3.zero;
            // Physics is stopped so the rigidbody does not fight the position set in OnUpdate.
            cacheedRigidbody.Sleep();
            cacheedRigidbody.isKinematic = true;
            Data = userData as ShoppingBagEntityData;                  

            // The target is looked up only once per show; Data and its FollowBagData must be set.
            followTarget = GameEntry.Entity.GetGameEntity(Data.FollowBagData.Id);

            //玩家是从购物界面，换衣时包含的面
            if (null!= GameEntry.GameData.CurrentSceneBagTex&& !Data.isfromShop)
            {
                ChangeTexture(GameEntry.GameData.CurrentSceneBagTex);
            }
            else
            {
                // Shop bags, and any bag when the scene has no bag texture, get the texture
                // captured in OnInit.
                ChangeTexture(originalTex);
            }
        }

        /// <summary>
        /// 每帧更新。进行实现。
        /// </summary>
        /// <param name="elapseSeconds">逻辑流逝时间</param>
        /// <param name="realElapseSeconds">真实流逝时间</param>
        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);

            if (null == followTarget)
            {
                GameEntry.Entity.HideEntity(this);
                return;
            }

            if (Vector3.Distance(CachedTransform.position, followTarget.CachedTransform.position) <= 0.5f)
            {
                GameEntry.Entity.HideEntity(this);
                return;
            }

 

            // Moves a fixed 5% of the remaining gap per update: 10 units away becomes 9.5, then
            // 9.025, shrinking until the 0.5 check hides it.
            CachedTransform.position= Vector3.Lerp(CachedTransform.position, followTarget.CachedTransform.position, 0.05f);
        }

        void ChangeTexture(Texture texture)
        {
            prop.SetTexture(MainTexId, texture);
            mrenderer.SetPropertyBlock(prop);
        }
    }

}
