/*
 * Manages a shopping bag entity that can be attached to a parent, retextured to match the scene,
 * dropped, or flown off and turned into diamonds. On show it resets its transform and physics and
 * subscribes to scene bag replacement events. It then attaches to its owner or parents itself
 * directly, hands itself to any bag holder in the data, and may spawn an effect for special bags.
 * Detach data decides whether the bag hides at once or falls and hides after two seconds. Texture
 * swaps go through a MaterialPropertyBlock, and OnHide restores the original texture and parent.
 */
using System.Collections;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
	/// <summary>
	/// To spawn a bag and to dispatch the event of attaching to something
	/// </summary>
    public class ShoppingBagEntity : Entity
    {
	    /// <summary>
	    /// Assigned in OnInit and again in OnShow, so it holds the data of the current showing.
	    /// </summary>
	    public ShoppingBagEntityData Data;
	    private Rigidbody cacheedRigidbody;

	    /// <summary>
	    /// The parent at show time; it is restored on hide so a reused bag leaves any holder's
	    /// hierarchy.
	    /// </summary>
	    public Transform orignalParent;
	    protected MaterialPropertyBlock prop;
	    protected int MainTexId;

	    protected Renderer mrenderer;
	    private Texture originalTex;
	    /// <summary>
	    /// Handle of the diamond coroutine running on Game, kept so OnHide can stop it.
	    /// </summary>
	    private Coroutine convertToDiamond;
	    protected override void OnInit(object userData)
	    {
		    base.OnInit(userData);
		    Data = userData as ShoppingBagEntityData;
		    cacheedRigidbody = gameObject.GetComponent<Rigidbody>();

		    prop = new MaterialPropertyBlock();
		    // The property id is looked up once; ChangeTexture writes _MainTex through it.
		    MainTexId = Shader.PropertyToID("_MainTex");
		    mrenderer = CachedTransform.GetChild(0).GetComponent<MeshRenderer>();
		    // The bag data's MatBlockIndex picks the block of the material slot (0 main, 1 secondary face).
		    mrenderer.GetPropertyBlock(prop,Data.MatBlockIndex);
		    // The shared material's texture is remembered so OnHide can put it back after a scene
		    // or event swap.
		    originalTex = mrenderer.sharedMaterial.mainTexture;
	    }

	    protected override void OnShow(object userData)
	    {
		    base.OnShow(userData);
		    orignalParent = transform.parent;
		    CachedTransform.localScale = Vector3.one;
		    CachedTransform.localEulerAngles = Vector3.zero;

		    // Kept asleep and kinematic while carried; only a drop or ImpulseFly hands the bag to
		    // physics.
		    cacheedRigidbody.Sleep();
		    cacheedRigidbody.isKinematic = true;
		    Data = userData as ShoppingBagEntityData;
		    // Subscribed on each show and unsubscribed on each hide, so a visible bag follows
		    // later scene texture replacements.
		    GameEntry.Event.Subscribe(SceneReplaceBagEvent.EventId,OnSceneReplaceBagEvent);
		    // An OwnerId of 0 means there is no owning entity, so the bag is placed under
		    // ParentTrans with the given local pose instead of being attached.
		    if (Data.OwnerId != 0)
		    {
			    ChangeParent(Data.OwnerId,Data.ParentTrans,Data);
		    }
		    else
		    {
			    CachedTransform.parent = Data.ParentTrans;
			    CachedTransform.localEulerAngles = Data.LocalEuler;
			    CachedTransform.localPosition = Data.LocalPosition;
		    }
		    // Set a bag that is attached to the player
		    if (Data.HandleShoppingBagAble != null)
		    {
			    Data.HandleShoppingBagAble.ISetShoppingBag(this);
		    }

		    // From Local
		    if (null != GameEntry.GameData.CurrentSceneBagTex&& !Data.isfromShop)
		    {
			    // Bags from the shop keep their own texture; other bags take the scene texture
			    // when one is set.
			    ChangeTexture(GameEntry.GameData.CurrentSceneBagTex);
		    }

		   
		    // Special bags get an extra effect entity owned by this bag, placed 0.4 below it.
		    if (Data.Special)
		    {
			    GameEntry.Entity.ShowEffect(
				    new EffectEntityData(3007)
				    {
					    Position = CachedTransform.position,
					    OwnerId = Data.Id,
					    LocalPosition = new Vector3(0,-0.4f,0)
				    });
		    }
	    }


	    protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
	    {
		    base.OnUpdate(elapseSeconds, realElapseSeconds);
	    }

	    protected override void OnAttachTo(EntityLogic parentEntity, Transform parentTransform, object userData)
	    {
		    base.OnAttachTo(parentEntity, parentTransform, userData);
		    // Attach data of any other type leaves the framework's placement unchanged.
		    ShoppingBagEntityData myData = userData as ShoppingBagEntityData;
		    if (myData == null)
		    {
			    return;
		    }
		    
		    CachedTransform.localPosition = myData.LocalPosition;
		    CachedTransform.localEulerAngles = myData.LocalEuler;
	    }

	    protected override void OnDetachFrom(EntityLogic parentEntity, object userData)
	    {
		    base.OnDetachFrom(parentEntity, userData);
		    // Without PlayerDropBagData the detach has no further effect.
		    PlayerDropBagData playerDropBagData = userData as PlayerDropBagData;
		    if (playerDropBagData == null)
		    {
			    return;
		    }
		    if (playerDropBagData.DropBagWay == ChangeBagCountWay.Hide)
		    {
			    GameEntry.Entity.HideEntity(this);
			    return;
		    }
		    
		    cacheedRigidbody.WakeUp();
		    cacheedRigidbody.isKinematic = false;
		    StartCoroutine(IEHide(2));
	    }
	    
	    protected override void OnHide(bool isShutdown, object userData)
	    {
		    base.OnHide(isShutdown, userData);
		    GameEntry.Event.Unsubscribe(SceneReplaceBagEvent.EventId,OnSceneReplaceBagEvent);
		    // Change the Material Back

		    ChangeTexture(this.originalTex);
		    
		   // Reparenting happens before the entity is recycled. Both the bag's own coroutines and
		   // the Game-hosted diamond coroutine are stopped, so none of them fires on a reused bag.
		   transform.parent = orignalParent;
		  StopAllCoroutines();
		  if (convertToDiamond != null)
		  {
			  Game.instance.StopCoroutine(convertToDiamond);
		  }
	    }


	    private void OnSceneReplaceBagEvent(object sender, GameFramework.Event.GameEventArgs e)
	    {
		    SceneReplaceBagEvent replaceBagEvent = e as SceneReplaceBagEvent;
		    if (replaceBagEvent == null)
		    {
			    return;
		    }

		    ChangeTexture(replaceBagEvent.texture);

	    }
	    
	    
	    void ChangeTexture(Texture texture)
	    {
		    // A null texture leaves the current one in place, so hiding a bag whose material had
		    // no main texture changes nothing.
		    if (null== texture)
		    {
			    return;
		    }
			prop.SetTexture(MainTexId,texture);
			mrenderer.SetPropertyBlock(prop);
	    }
	    #region Helper

	    
	    /// <summary>
	    /// helper to change the parent  to order Layer
	    /// for example sometimes sorting is broken
	    /// </summary>
	    public void ChangeParent(int parentId, Transform parentTransform, object userData)
	    {
		    // Detaching first when a parent exists makes the bag end up under the new parent only.
		    UnityGameFramework.Runtime.Entity pEntity = GameEntry.Entity.GetParentEntity(Data.Id);
		    if (pEntity!=null)
		    {
			    GameEntry.Entity.DetachEntity(Data.Id);
		    }
		    GameEntry.Entity.AttachEntity(Data.Id, parentId, parentTransform, userData);
	    }


	    public void ImpulseFly()
	    {
		    StopAllCoroutines();
		    // Stopping coroutines cancels a pending IEHide, so the diamond coroutine decides when
		    // the bag hides.
		    cacheedRigidbody.isKinematic = false;
		    Vector3 dir = CachedTransform.up;
		    // Sideways x and z are random in -0.3 to 0.3 while y keeps the bag's up component; the
		    // impulse is ten times that vector.
		    float x = UnityEngine.Random.Range(-1f, 1f)*0.3f;
		    float z = UnityEngine.Random.Range(-1f, 1f)*0.3f;
		    dir.x = x;
		    dir.z = z;
		    cacheedRigidbody.WakeUp();
		    cacheedRigidbody.AddForce(dir*10f,ForceMode.Impulse);
		    // Runs on Game, not on this entity, so the coroutine keeps going while the bag is
		    // invisible; OnHide stops it.
		    convertToDiamond = Game.instance.StartCoroutine(IEConvertToDiamond());
	    }
	    
	    #endregion


	    #region Coroutines For Fly
	    IEnumerator IEHide(float interval)
	    {
		    yield return new WaitForSeconds(interval);
		    // Hide
		    GameEntry.Entity.HideEntity(this);
	    }

	    IEnumerator IEConvertToDiamond()
	    {
		    yield return new WaitForSeconds(2);
		    GameEntry.Event.Fire(this, new PlayerEventData(PlayerEventType.GetDiamond, null));
		    // Example: a special bag pays 10 diamonds, one every 0.1 seconds, finishing about 3
		    // seconds after the fly; a normal bag pays 1 after about 2.1 seconds.
		    int count = Data.Special ? 10 : 1;
		    // The position is captured once, before the bag turns invisible, so every diamond
		    // flies from the same spot.
		    var pos = CachedTransform.position;
		    Visible = false;

		    for (int i = 0; i < count; i++)
		    {
			    yield return new WaitForSeconds(0.1f);
			    GameEntry.DiamondHud.ShowDiamonHudFrom3D(pos);
			    GameEntry.User.AddDiamond(1);
			    GameEntry.GameData.AddPlayerDiamondThisTime(1);
		    }
		    GameEntry.Entity.HideEntity(this);
	    }
	    #endregion

    }
}
