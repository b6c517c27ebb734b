/*
 * Drives the player character: it dresses the body by rebuilding each worn part's skinned mesh on
 * its own skeleton, keeps a shopping-bag score and places bag entities on hand and arm anchor
 * bones, reacts to trigger colliders, and moves with gravity and footstep sounds. A score change
 * from a trigger runs through CheckAndUpdateFashionLevel and SetCurrentFashionLevelIndex to
 * ChangePartByFashionLevelIndex, which calls AddPartOrNot per part; that records the wanted part
 * in currentParts and requests its asset, and AddPart accepts a loaded part entity only if it
 * still matches that record. Shop mode swaps the character source for a previewed DRPlayer row,
 * steps through fashion levels on a timer and shows one selected bag. OnInit must run first
 * because it collects TargetBones, which dressing and bag placement search by name; OnShow binds
 * Data and subscribes to entity-show events, and OnHide clears fans, parts, counters and the
 * subscription.
 */
using GameFramework;
using GameFramework.Event;
using ML;
using ML.Engine.Manager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityChan;
using UnityEngine;
using UnityGameFramework.Runtime;
using static DelegatesHub;

namespace EvdeRia
{
    public partial class PlayerEntity : Entity, ICanCrossFlag
    {
        /// <summary>
        /// Name given to every dressed child object, so DestroyAllParts can find them among this
        /// transform's direct children.
        /// </summary>
        private const string DressGameObjectName = "__Dress__";
        /// <summary>
        /// One entry per part slot: the part currently wanted and the GameObject built for it;
        /// removed marks that the stored object belongs to a replaced part and must be destroyed
        /// when the new one is built.
        /// </summary>
        private Dictionary<PlayerPart, PlayerPartDressedData> currentParts = new Dictionary<PlayerPart, PlayerPartDressedData>();
        //创建一个fans列表
        public List<NPCComp> Fans = new List<NPCComp>();
        /// <summary>
        /// Count of fans added since the last reset; it is both the next fan's Index and its slot
        /// in fansPositionOffsets.
        /// </summary>
        public int CurrentFansCount = 0;
        /// <summary>
        /// Follow offsets handed to fans in join order: two in the first row, three in the second,
        /// four in the third, each row farther back along negative z.
        /// </summary>
        private Vector3[] fansPositionOffsets=new Vector3[] {
            new Vector3(-0.5f,0,-0.9f),
            new Vector3(0.5f,0,-0.9f),
            new Vector3(0f,0,-1.7f),
            new Vector3(1f,0,-1.7f),
            new Vector3(-1f,0,-1.7f),
            new Vector3(-0.5f,0,-2.5f),
            new Vector3(0.5f,0,-2.5f),
            new Vector3(-1.4f,0,-2.5f),
             new Vector3(1.4f,0,-2.5f)
        };

        /// <summary>
        /// -1 means no player row is being previewed in the shop; ShopDataUpdata does nothing while
        /// it holds that value.
        /// </summary>
        protected int _CachedShopPlayerID = -1;
        /// <summary>
        /// Seconds between preview steps in the shop; ChangePartTimeAdd accumulates frame time
        /// toward it.
        /// </summary>
        protected float ChangePartTime = 1f;
        /// <summary>
        /// Index 0 is played by ShowIdleAnim and index 1 by ShowTakeBagAnim.
        /// </summary>
        private string[] _CachedAnimName = new string[] { "Ani_Idle", "Ani_Showoff1" };
        /// <summary>
        /// -1 means no shop bag is selected, and ShowShopBag then only hides the previous bag.
        /// </summary>
        private protected int _CachedBagId = -1;
        protected bool InShop = false;
        /// <summary>
        /// Player row whose characters are shown while InShop is true; ClearAllShopData sets it
        /// back to null.
        /// </summary>
        protected DRPlayer _CahcedShopData;
        protected float ChangePartTimeAdd = 0;
        /// <summary>
        /// Shop bag entity currently shown, stored only when its show-success event matches the
        /// selected bag id.
        /// </summary>
        protected ShoppingBagEntity _CachedBag;
        public void InitLoadPart()
        {
        }

        /// <summary>
        /// Records which part a slot should wear and requests its asset; the visible mesh is built
        /// later in AddPart. A null row is ignored, and a part with the same id as the recorded one
        /// causes no reload.
        /// </summary>
        public void AddPartOrNot(DRPlayerPart drPlayerPartToAdd)
        {
            if (null == drPlayerPartToAdd)
                return;
            // Parse is called before EPart is read, so the slot key comes from the parsed row.
            drPlayerPartToAdd.Parse();
            var part = drPlayerPartToAdd.EPart;
            if (!currentParts.ContainsKey(part))
            {
                // A new slot starts with no GameObject; AddPart fills it in.
                currentParts.Add(part, new PlayerPartDressedData(null, drPlayerPartToAdd));
                Data.LoadPartAsset(drPlayerPartToAdd.Id);
                return;
            }
            var dataOfPart = currentParts[part];
            if (dataOfPart.Part.Id == drPlayerPartToAdd.Id)
                return;

            // The old dressed object is kept visible until the replacement is built, then
            // destroyed in AddPart.
            dataOfPart.removed = true;
            dataOfPart.Part = drPlayerPartToAdd;
            currentParts[part] = dataOfPart;
            Data.LoadPartAsset(drPlayerPartToAdd.Id);
        }

        /// <summary>
        /// Turns a loaded part entity into a SkinnedMeshRenderer under this character that reuses
        /// the part's mesh and materials but is driven by this skeleton's bones. Every path ends by
        /// hiding the part entity, so it serves only as a source of mesh, materials and bone names.
        /// </summary>
        public void AddPart(PlayerPartEntity partEntity)
        {
            Debug.Assert(partEntity != null);
            var partData = partEntity.Data.PartData;
            // A part whose slot was never recorded, or was cleared by DestroyAllParts, is
            // discarded.
            if (!currentParts.ContainsKey(partData.Parse().EPart))
            {
                GameEntry.Entity.HideEntity(partEntity);
                return;
            }
            var dataOfPart = currentParts[partData.EPart];
            // The slot may have been given a different part while this one was loading; the stale
            // load is dropped.
            if (partData.Id != dataOfPart.Part.Id)
            {
                GameEntry.Entity.HideEntity(partEntity);
                return;
            }
            if (dataOfPart.removed && null != dataOfPart.gameObject)
                Destroy(dataOfPart.gameObject);
            Debug.Assert(dataOfPart.gameObject == null);
            var dressedGameObject = new GameObject(DressGameObjectName);
            var dressedSkinned = dressedGameObject.AddComponent<SkinnedMeshRenderer>();

            // Without a SkinnedMeshRenderer there is nothing to copy, so the empty dressed object
            // is removed again.
            var skinned = partEntity.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
            if (null == skinned)
            {
                Destroy(dressedGameObject);
                GameEntry.Entity.HideEntity(partEntity);
                return;
            }
            var partBones = skinned.bones;
            var spring = partEntity.GetComponent<SpringManager>();
            if (spring)
            {
                // Spring settings of all worn parts collect on one SpringManager on this
                // character.
                var mySpring = gameObject.GetOrAddComponent<SpringManager>();
                // The spring bones of the parts already worn stay, and each bone is listed once.
                var springBones = new List<SpringBone>(mySpring.springBones ?? new SpringBone[0]);
                for (int i = 0; i < spring.springBones.Length; i++)
                {
                    var name = spring.springBones[i].child.name;
                    // Spring bones are rebuilt on the matching bones of this skeleton. A bone with
                    // no name match is skipped.
                    foreach (var targetBone in TargetBones)
                    {
                        if (targetBone.name == name)
                        {
                            var springBone = targetBone.parent.gameObject.GetOrAddComponent<SpringBone>();
                            springBone.child = targetBone.transform;
                            if (!springBones.Contains(springBone))
                                springBones.Add(springBone);
                        }
                    }
                }
                // The merged list replaces the manager's array only after every spring bone of
                // this part has been handled.
                mySpring.springBones = springBones.ToArray();
            }

            // For each bone of the part, every TargetBone with the same name is appended, so the
            // list follows the part's bone order; that order matches the mesh's bone weight
            // indices when each name is found exactly once.
            var finalBones = new List<Transform>();
            for(int i=0;i<partBones.Length;i++)
            {
                var bone = partBones[i];
                for (int j = 0; j < TargetBones.Length; j++)
                {
                    if (bone.name.Equals(TargetBones[j].name))
                        finalBones.Add(TargetBones[j]);
                }
            }


            dressedSkinned.bones = finalBones.ToArray();
            dressedSkinned.materials = skinned.materials;
            dressedSkinned.sharedMesh = skinned.sharedMesh;
            // Parenting under this transform lets DestroyAllParts find the object as a direct
            // child.
            dressedGameObject.transform.SetParent(transform);
            dataOfPart.gameObject = dressedGameObject;
            // The slot now holds a live object again, so a later replacement will destroy it.
            dataOfPart.removed = false;
            currentParts[partData.EPart] = dataOfPart;
            GameEntry.Entity.HideEntity(partEntity);
        }

        /// <summary>
        /// Removes every dressed child and forgets all slots. Destroy is deferred to the end of the
        /// frame, so childCount stays the same while the loop runs.
        /// </summary>
        protected void DestroyAllParts()
        {
            for (int i = 0; i < CachedTransform.childCount; i++)
            {
                var child = CachedTransform.GetChild(i);
                if (child.name.Equals(DressGameObjectName))
                    Destroy(child.gameObject);
            }
            currentParts.Clear();
        }

        /// <summary>
        /// Destroys every fan's GameObject and restarts slot numbering at zero.
        /// </summary>
        protected void ResetPartialFans()
        {
            CurrentFansCount = 0;
            for (int i = 0; i < Fans.Count; i++)
                Destroy(Fans[i].gameObject);
            Fans.Clear();
        }

        /// <summary>
        /// Attaches a fan behind this player at the next free offset; the first fan gets Index 0
        /// and offset (-0.5, 0, -0.9).
        /// </summary>
        public void AddFans(NPCComp fans)
        {
            fans.Index = CurrentFansCount;
            fans.followTarget = CachedTransform;
            fans.followOffset = fansPositionOffsets[CurrentFansCount];
            CurrentFansCount++;
            Fans.Add(fans);
        }

        public void FansDropBag()
        {
            foreach (var f in Fans)
                f.DropShoppingBag();
        }

        public void FansDance()
        {
            foreach (var f in Fans)
                f.Dance();
        }

        /// <summary>
        /// Starts or refreshes a shop preview of player row id. Returns false only when that row is
        /// already previewed and no bag is selected; otherwise it clears the bag choice, hides any
        /// shown bag, loads the row and moves the camera to the shop view.
        /// </summary>
        public bool? SetShopSelectId(int id)
        {
            if (this._CachedShopPlayerID == id && this._CachedBagId == -1)
                return false;
            InShop = true;
            ShowIdleAnim();
            this._CachedShopPlayerID = id;
            this._CachedBagId = -1;
            this.ShowShopBag();
            var drDataTable = GameEntry.DataTable.GetDataTable<DRPlayer>();
            _CahcedShopData = drDataTable.GetDataRow(this._CachedShopPlayerID);
            this.CameraFollower.ShopViewPort();
            return true;
        }

        /// <summary>
        /// While a shop row is previewed, advances the fashion level once per ChangePartTime
        /// seconds. The accumulator is set to zero rather than reduced, so time beyond the
        /// threshold is dropped.
        /// </summary>
        protected void ShopDataUpdata(float dt)
        {
            if (_CachedShopPlayerID == -1)
                return;
            ChangePartTimeAdd += dt;
            if (ChangePartTimeAdd < ChangePartTime)
                return;
            ChangePartTimeAdd = 0;
            // With three fashion levels, the index goes 1, 2, 3, then 4, which
            // ChangePartByFashionLevelIndex turns back into 1.
            CurrentFashionLevelIndex += 1;
            ChangePartByFashionLevelIndex(CurrentFashionLevelIndex, InShop);
        }


        /// <summary>
        /// Returns to the first fashion level, using the shop row or Data according to InShop.
        /// </summary>
        protected void SetPlayerLevelMinPart()
        {
            CurrentFashionLevelIndex = 1;
            this.ChangePartByFashionLevelIndex(CurrentFashionLevelIndex, InShop);
        }
        /// <summary>
        /// levelIndex is 1-based. Outside the shop it uses Data and fires LeveChanged; inside the
        /// shop it reads the previewed row and fires no event.
        /// </summary>
        public void ChangePartByFashionLevelIndex(int levelIndex, bool IsShop)
        {
            if (!IsShop)
            {
                ChangePartByFashionLevelIndex(levelIndex);
                return;
            }
            // Past the last level the preview wraps to level 1.
            if (levelIndex > DataTableHelper.GetFashionLevelCount())
            {
                SetPlayerLevelMinPart();
                return;
            }
            // Characters are stored 0-based, so level 1 reads entry 0.
            var charactorID = _CahcedShopData.GetCharactorAt(levelIndex - 1);
            var charactor = GameEntry.DataTable.GetDataTable<DRCharator>().GetDataRow(charactorID);
            for (int i = 0; i < charactor.PartIdCount; i++)
            {
                int partId = charactor.GetPartIdAt(i);
                var part = GameEntry.PlayerPart.GetDataById(partId);
                this.AddPartOrNot(part);
            }
        }
        /// <summary>
        /// Selects a bag to show in the shop; returns false when that bag is already selected,
        /// otherwise plays the take-bag animation and shows it.
        /// </summary>
        public bool? SetBagSelectId(int id)
        {
            if (this._CachedBagId == id)
                return false;
            ShowTakeBagAnim();
            InShop = true;
            this._CachedBagId = id;
            ShowShopBag();
            return true;
        }

        /// <summary>
        /// Hides the previously shown shop bag if its entity still exists, then requests the
        /// selected bag, if any. The new entity arrives later through OnShowEntitySuccess.
        /// </summary>
        public void ShowShopBag()
        {
            if (null != _CachedBag && GameEntry.Entity.HasEntity(_CachedBag.Data.Id))
            {
                GameEntry.Entity.HideEntity(_CachedBag);
            }
            if (_CachedBagId == -1)
                return;
            // The bag hangs on the first left anchor at zero offset, and the seven-argument
            // overload marks it as a shop bag with CachedBagId set to the selected id.
            Internal_ShowShoppingBagEntity(null, _CachedBagId, this.Data.Id, leftPointTransforms[0]
 , Vector3.zero, Vector3.zero, true);
        }

        /// <summary>
        /// Leaves shop mode: Data.DRPlayer becomes the user's selected player row, parts return to
        /// level 1 from Data, the bag is hidden, and camera and animation go back to home and idle.
        /// The DRPlayer row is loaded into _CahcedShopData only to be copied into Data.
        /// </summary>
        public bool? ClearAllShopData()
        {
            InShop = false;
            _CachedShopPlayerID = -1;
            _CachedBagId = -1;
            var drDataTable = GameEntry.DataTable.GetDataTable<DRPlayer>();
            _CahcedShopData = drDataTable.GetDataRow(GameEntry.User.GetPlayerIdSelectedOrDefault());
            Data.DRPlayer = _CahcedShopData;
            _CahcedShopData = null;
            SetPlayerLevelMinPart();
            ShowShopBag();
            this.CameraFollower.HomeViewPort();
            ShowIdleAnim();
            return true;
        }

        /// <summary>
        /// Called in OnShow and paired with UnRegistShopEvent in OnHide.
        /// </summary>
        protected void RegistShopEvent()
        {
            GameEntry.Event.Subscribe(ShowEntitySuccessEventArgs.EventId, OnShowEntitySuccess);
        }

        protected void UnRegistShopEvent()
        {
            GameEntry.Event.Unsubscribe(ShowEntitySuccessEventArgs.EventId, OnShowEntitySuccess);
        }

        /// <summary>
        /// Only shop bags are handled. A bag whose id no longer matches the selection, because the
        /// choice changed while it loaded, is hidden at once; the matching one is kept so
        /// ShowShopBag can hide it later.
        /// </summary>
        void OnShowEntitySuccess(object sender, GameEventArgs e)
        {
            var ne = (ShowEntitySuccessEventArgs)e;
            if(ne.EntityLogicType == typeof(ShoppingBagEntity))
            {
                var shopbag = ((ShoppingBagEntity)ne.Entity.Logic);
                if (shopbag.Data.isfromShop)
                {
                    if (shopbag.Data.CachedBagId != _CachedBagId)
                        GameEntry.Entity.HideEntity(shopbag);
                    
                    else
                    {
                        _CachedBag = shopbag;
                    }
                }
            }
        }

        public void ShowTakeBagAnim()
        {
            // CrossFade to the show-off state on layer 0 over 0.4 of the normalized transition
            // time, starting the target at its beginning.
            CachedAnimator.CrossFade(_CachedAnimName[1], 0.4f, 0, 0);
        }
        public void ShowIdleAnim() {
            CachedAnimator.CrossFade(_CachedAnimName[0], 0.4f, 0, 0);
        }


        #region 购物袋
        //游戏进行时用到的购物袋id
        public List<int> CurrentShoppingBagEntityIds { get { return abHelper.GetShoppingBagEntityIds(); } }

        /// <summary>
        /// Anchor bone names; their order gives the slot index used by ShoppingBagPlaceInfo, five
        /// slots per side.
        /// </summary>
        protected readonly string[] leftBagPointNames = new string[] { "Point_Hand_L1", "Point_Hand_L2", "Point_Arm_L1", "Point_Arm_L2", "Point_Arm_L3" };
        protected readonly string[] rightBagPointNames = new string[] { "Point_Hand_R1", "Point_Hand_R2", "Point_Arm_R1", "Point_Arm_R2", "Point_Arm_R3" };

        //当前购物袋的分数
        public int CurrentShoppingBagScore;
        /// <summary>
        /// Sum of every positive score change, including amounts later cut by the display cap.
        /// </summary>
        public int TotalShoppingBagCount; //统计的
        /// <summary>
        /// Allows one clamp of a negative score to zero; it is spent by that clamp and re-armed by
        /// the next positive change.
        /// </summary>
        [SerializeField]
        private bool lockBagCountToZeroThisTime = true;

        /// <summary>
        /// Strategy for showing bags, chosen once per init from the bag-merge test flag.
        /// </summary>
        private PlayerShowShoppingBagAB abHelper;

        /// <summary>
        /// Turns the clamp-to-zero rule on or off; read from config in OnShow.
        /// </summary>
        private bool iSOpenlockBagCountToZero = true;
        /// <summary>
        /// Chooses the bag display helper and resolves anchor bones by name from TargetBones, so it
        /// must run after TargetBones is filled. A name with no match leaves a null slot, and a
        /// name found more than once keeps the last match.
        /// </summary>
        private void initPartialShoppingBag()
        {
            if (GameEntry.GameData.ABTest_MergeBag())
                abHelper = new PlayerShowShoppingBagABMerge(this);
            else
                abHelper = new PlayerShowShoppingBagABNoMerge(this);

            leftPointTransforms = new Transform[leftBagPointNames.Length];
            rightPointTransforms = new Transform[rightBagPointNames.Length];
            for (int i = 0; i < TargetBones.Length; i++)
            {
                for (int j = 0; j < leftBagPointNames.Length; j++)
                {
                    if (TargetBones[i].name.Equals(leftBagPointNames[j]))
                        leftPointTransforms[j] = TargetBones[i];
                }
                for (int j = 0; j < rightBagPointNames.Length; j++)
                {
                    if (TargetBones[i].name.Equals(rightBagPointNames[j]))
                        rightPointTransforms[j] = TargetBones[i];
                }
            }
        }
        /// <summary>
        /// Seconds without a gain after which the HUD's running total restarts.
        /// </summary>
        private float resetIntervalOfbagHud = 2f;
        private void ResetPartialShoppingBag()
        {
            CurrentShoppingBagScore = 0;
            TotalShoppingBagCount = 0;
            lockBagCountToZeroThisTime = true;
            abHelper.Reset();
        }

        /// <summary>
        /// Filled by initPartialShoppingBag in the order of leftBagPointNames.
        /// </summary>
        public Transform[] leftPointTransforms;
        [SerializeField]
        public Transform[] rightPointTransforms;

        /// <summary>
        /// Detaches every bag the helper lists as shown and launches each with an impulse, then
        /// empties the helper's list; the score itself is not changed.
        /// </summary>
        public void FlyAllShoppingBagOnly()
        {
            foreach(var id in CurrentShoppingBagEntityIds)
            {
                var fly=DropShoppingBag(id, ChangeBagCountWay.Obstacle);
                if (fly == null)
                    continue;
                fly.ImpulseFly();
            }
            abHelper.ClearShoppingBagEntityIds();
        }

        /// <summary>
        /// Applies the gain first, then hands the old and new scores to the helper so it can work
        /// out which bags to add; the helper is skipped when the Player.ShowBags config flag is
        /// off, while the effect plays either way.
        /// </summary>
        public void ShowShoppingBagMulti(int count, string[] keyNames = null)
        {
            int preScore = this.CurrentShoppingBagScore;
            AddCurrentShoppingBagScore(count);
            if(GameEntry.Config.GetBool("Player.ShowBags"))
                abHelper.OnAddShoppingBagScore(preScore, CurrentShoppingBagScore,ChangeBagCountWay.None);
            ShowShoppingBagFX();
        }
        /// <summary>
        /// Same as ShowShoppingBagMulti with a negative change, except the helper is always
        /// informed and no effect plays.
        /// </summary>
        public void DropShoppingBagMulti(int count)
        {
            int preScore = this.CurrentShoppingBagScore;
            AddCurrentShoppingBagScore(-count);
            abHelper.OnAddShoppingBagScore
                (preScore, CurrentShoppingBagScore,ChangeBagCountWay.None);
        }
        /// <summary>
        /// Running total of consecutive gains shown on the HUD; cleared by a loss or zero change
        /// and by TriggerPartialUpdate after resetIntervalOfbagHud seconds without a gain.
        /// </summary>
        private int hudCountAddi = 0;

        /// <summary>
        /// Places a bag by its ordinal index among the player's bags and requests its entity.
        /// </summary>
        public ShoppingBagEntityData ShowShoppingBag(int bagId, int index = 0, bool special = false, string keyName = null,ChangeBagCountWay changeBagCountWay=ChangeBagCountWay.None)
        {
            return Internal_ShowShoppingBagEntity(CreateShoppingBagDataOfIndex(index , keyName, bagId,special,changeBagCountWay));
        }

        /// <summary>
        /// Returns null when no entity has that id; otherwise detaches it with the drop reason and
        /// returns it, so the caller can still act on the entity.
        /// </summary>
        public ShoppingBagEntity DropShoppingBag(int entityId, ChangeBagCountWay dropBagWay = ChangeBagCountWay.Obstacle)
        {
            var bag = (ShoppingBagEntity)GameEntry.Entity.GetGameEntity(entityId);
            if (bag == null)//两种bag的东西都没有
                return null;
            GameEntry.Entity.DetachEntity(entityId, new PlayerDropBagData(dropBagWay));
            return bag;
        }

        /// <summary>
        /// Converts a bag ordinal into an anchor bone, a stack floor and a local offset and
        /// rotation, and packs them with the owner id into the show data.
        /// </summary>
        public ShoppingBagEntityData CreateShoppingBagDataOfIndex(int index ,string keyName,int bagId,bool special,ChangeBagCountWay changeBagCountWay=ChangeBagCountWay.None)
        {
            Transform parentTrans;
            int cIndex = 0;
            var floorIndex = ShoppingBagPlaceInfo(index, out cIndex, out parentTrans);
            var ownerId = Data.Id;
            var localPosition = ShoppingBagLocalPositionOfFloor(floorIndex, cIndex);
            var localEuler = ShoppingBagLocalEulerOfFloor(floorIndex, cIndex);
            return new ShoppingBagEntityData(keyName,bagId)
            {
                OwnerId = ownerId,
                ParentTrans = parentTrans,
                LocalPosition = localPosition,
                LocalEuler = localEuler,
                Special=special,
                ShowWay=changeBagCountWay
            };
        }

        

        private ShoppingBagEntityData Internal_ShowShoppingBagEntity
            (string keyName,int bagId,int ownerEntityId,Transform parent,Vector3 localPosition,Vector3 localEuler)
        {
            var data = new ShoppingBagEntityData(keyName, bagId)
            {
                OwnerId = ownerEntityId,
                ParentTrans = parent,
                LocalPosition = localPosition,
                LocalEuler = localEuler
            };
            return Internal_ShowShoppingBagEntity(data);
        }
        private ShoppingBagEntityData Internal_ShowShoppingBagEntity
            (string keyName, int bagId, int ownerEntityId, Transform parent, Vector3 localPosition, Vector3 localEuler,bool IsShop=false)
        {
            var data = new ShoppingBagEntityData(keyName, bagId)
            {
                OwnerId = ownerEntityId,
                ParentTrans = parent,
                LocalPosition = localPosition,
                LocalEuler = localEuler,
                isfromShop = IsShop,
                CachedBagId = bagId
            };
            return Internal_ShowShoppingBagEntity(data);
        }
        /// <summary>
        /// Hands the data to the entity component and returns the same object, so callers keep the
        /// fields they set.
        /// </summary>
        public ShoppingBagEntityData Internal_ShowShoppingBagEntity
           ( ShoppingBagEntityData data)
        {
            GameEntry.Entity.ShowShoppingBag(data);
            return data;
        }
       

    

        /*
        * 
        * index是袋的个数
        * 代表子袋会在那一层
        *
        * cIndex代表子袋在父袋中的index
        * 
        * parent 是新增的对象父对象
        * 
        */
        public int ShoppingBagPlaceInfo(int bagCount, out int cIndex, out Transform parent)
        {
            // Even counts go to the left side and odd counts to the right; half is the ordinal on
            // that side, half divided by five is the stack floor and the remainder is the anchor
            // slot. For bagCount 13: odd, half 6, floor 1, slot 1, so right[1]. For bagCount 4:
            // even, half 2, floor 0, left[2].
            int half = bagCount / 2;
            int floorPow;
            if (bagCount % 2 == 0)
            {
                floorPow = half / leftPointTransforms.Length;
                half = half % leftPointTransforms.Length;
                // The divisor is at least the anchor count and half is already below it, so cIndex
                // equals the slot index.
                cIndex = (int)(half % (leftPointTransforms.Length + Mathf.Pow(floorPow, 2)));
                parent = leftPointTransforms[half];
            }
            else
            {
                floorPow = half / rightPointTransforms.Length;
                half = half % rightPointTransforms.Length;
                cIndex = (int)(half % (rightPointTransforms.Length + Mathf.Pow(floorPow, 2)));
                parent = rightPointTransforms[half];
            }
            return floorPow;
        }


        /// <summary>
        /// Floor 0 sits exactly on the anchor. Higher floors get a random sideways shift and a
        /// downward shift that both grow with the floor; for floor 2, x lies in about -0.2..0.2 and
        /// y in about -0.4..0.
        /// </summary>
        public Vector3 ShoppingBagLocalPositionOfFloor(int floorIndex, int cIndex)
        {
            if (floorIndex == 0)
                return Vector3.zero;
            Vector3 rs = new Vector3(0, -0.1f, 0);

            rs.x = RandomF(-0.1f, 0.1f) * floorIndex;
            rs.y = RandomF(-0.1f, 0.1f) * floorIndex + rs.y * floorIndex;

            return rs;

        }
        /// <summary>
        /// Floor 0 is not rotated. Any higher floor gets a random angle of about ±20.1 degrees on
        /// each axis; rs starts at zero, so the range is the same on every floor.
        /// </summary>
        public Vector3 ShoppingBagLocalEulerOfFloor(int floorIndex, int cIndex)
        {
            if (floorIndex == 0)
                return Vector3.zero;
            Vector3 rs = new Vector3(0, 0, 0);

            rs.x = RandomF(-20.1f, 20.1f) + rs.x * floorIndex;
            rs.y = RandomF(-20.1f, 20.1f) + rs.y * floorIndex;
            rs.z = RandomF(-20.1f, 20.1f) + rs.z * floorIndex;

            return rs;
        }

        private float RandomF(float min, float max) { return MathUtil.Random(min, max); }


        /// <summary>
        /// Default bag id; derived classes can override it.
        /// </summary>
        protected virtual int InternalGetSelectedShoppingBagId()
        { return 0; }

        /// <summary>
        /// Adds count to the score and returns the new score. Under the count-limit test the result
        /// is capped at Player.MaxCountShow. With the lock option on, score 3 minus 5 becomes 0 and
        /// spends the lock; another drop of 2 then gives -2, until a positive change re-arms the
        /// lock.
        /// </summary>
        private int AddCurrentShoppingBagScore(int count)
        {
            var cachedScore = CurrentShoppingBagScore;
            int realScore = cachedScore + count;
            if (GameEntry.GameData.ABTest_BagCountLimit())
                if (realScore >= GameEntry.Config.GetInt("Player.MaxCountShow"))
                    realScore = GameEntry.Config.GetInt("Player.MaxCountShow");

            if (iSOpenlockBagCountToZero&&realScore<0)
            {
                if(lockBagCountToZeroThisTime)
                {
                    realScore = 0;
                    lockBagCountToZeroThisTime = false;
                }
            }
            CurrentShoppingBagScore = realScore;
            if (count > 0)
            {
                lockBagCountToZeroThisTime = true;
                TotalShoppingBagCount += count;
            }
            return CurrentShoppingBagScore;
        }


        /// <summary>
        /// Spawns an effect owned by this player, placed 1.4 units above it.
        /// </summary>
        void ShowShoppingBagFX()
        {
            GameEntry.Entity.ShowEffect(new EffectEntityData(3000)
            {
                Position = CachedTransform.position,
                OwnerId = Data.Id,
                LocalPosition = Vector3.up * 1.4f,

            });
        }
    }
    #endregion

    #region 触碰检测
    public partial class PlayerEntity : Entity, ICanCrossFlag
    {
        public TriggerEnter TriggerEnter;
        /// <summary>
        /// Invoked with each IShouldEffect collider the player enters.
        /// </summary>
        public ShouldEffectEnter OnShouldEffectEnter;
        /// <summary>
        /// Step level of the last entry point touched; StepLevelStopArrived holds the level of the
        /// last non-entry step point.
        /// </summary>
        public int StepLevelArrived = 0;
        public int StepLevelStopArrived = 0;
        private void ResetPartialTrigger()
        {
            StepLevelArrived = 0;
            StepLevelStopArrived = 0;
        }

        /// <summary>
        /// Dead players ignore triggers, and a collider whose IColliderAble check says no is
        /// skipped entirely. Otherwise each interface found on the collider is handled in turn, so
        /// one collider can set state, change bags, stop movement, add gems and play a sound
        /// together.
        /// </summary>
        protected virtual void OnTriggerEnter(Collider other)
        {
            if (State == PlayerState.Dead)
                return;

            var colliderAble = other.GetComponent<IColliderAble>();
            if (colliderAble != null)
                if (!colliderAble.IColliderAble())
                    return;


            var checkPoint = other.GetComponent<ICheckPoint>();
            if(checkPoint!=null)
            {
                var checkPointType = checkPoint.IGetCheckPointTye();
                if (checkPointType == CheckPointType.EndPoint)
                {
                    this.SetState(PlayerState.OverEndLine);
                }else if(checkPointType == CheckPointType.StagePoint)
                {
                    this.SetState(PlayerState.OverStageLine);
                }
            }
            var stepLike = other.GetComponent<IStepLike>();            
            if(stepLike!=null)
            {
                if (stepLike.IStepCheckPoint() == CheckPointType.EnterPoint)
                {
                    StepLevelArrived = stepLike.IGetStepLevel();
                    stepLike.IOnArrived(gameObject);
                }
                else
                    StepLevelStopArrived = stepLike.IGetStepLevel();
            }
            var effectEnter = other.GetComponent<IShouldEffect>();
            if(effectEnter!=null)
            {
                if (OnShouldEffectEnter != null)
                    OnShouldEffectEnter(effectEnter);
                if (effectEnter.IVibrate())
                    GameEntry.Native.VibrateForGetable();
            }

            // Right and Wrong behave like Add and Sub. bagNum is the signed change used for the
            // HUD, the running total and the event.
            var addBagAble = other.GetComponent<IAddBagAble>();
            if(addBagAble!=null)
            {
                var type = addBagAble.IGetAddType();
                var num = addBagAble.IBagCountShouldAdd();
                int bagNum=0;
                switch(type)
                {
                    case AddBagType.Right:
                    case AddBagType.Add: //加这么多袋
                        {
                            ShowShoppingBagMulti(num);
                            bagNum = num;
                            ResetbagHudAddiInterval();
                            break;
                        }
                    case AddBagType.Wrong:
                    case AddBagType.Sub: //减这么多袋
                        {
                            DropShoppingBagMulti(num);
                            bagNum = -num;
                            break;
                        }
                    case AddBagType.Mul:
                        {
                            // Adding score*(num-1) makes the total score*num: score 4 with num 3
                            // adds 8, giving 12.
                            var addNum = this.CurrentShoppingBagScore * (num-1);
                            bagNum = addNum;
                            ShowShoppingBagMulti(addNum);
                            ResetbagHudAddiInterval();
                            break;
                        }
                    case AddBagType.Div: //减少袋数为  当前*（num-1）/num 向上取整
                        {
                            // The division is on integers before the cast: score 10 with num 3
                            // gives 3, so 7 bags are removed and 3 remain.
                            var subNumF = (float)(CurrentShoppingBagScore / num);
                            var subNum= CurrentShoppingBagScore - Mathf.CeilToInt(subNumF);

                            bagNum = -subNum;
                            DropShoppingBagMulti(subNum);
                            break;
                        }
                }

              
              
                // Runs after every bag change so the outfit follows the new score.
                CheckAndUpdateFashionLevel();
                // Consecutive gains add up: +2 then +3 within the reset interval show +2 and then
                // +5, and the event also carries the summed value.
                if(bagNum>0) //连加的时候才有这个累加
                { 
                    bagNum += hudCountAddi;
                    hudCountAddi = bagNum;
                    
                }else
                    hudCountAddi = 0;
                GameEntry.Event.Fire(this, new PlayerBagChangeEvent(bagNum,this));
                // Gains show on the right HUD anchor, losses on the left.
                GameEntry.HUD.ShowBagHud(GetHUDPosition
                    (bagNum>=0?HUDPlace.Right:HUDPlace.Left), bagNum);
                addBagAble.IOnAddBag(CachedTransform);
            }
          
            
            var stopMove = other.GetComponent<IStopMove>();
            if(stopMove!=null)
            {
                // Movement stops now, and ReMove restarts it after the collider's interval.
                this.Root.SetStop(true);
                StartCoroutine(ReMove(stopMove.IStopInterval()));
            }
            var addgem = other.GetComponent<IAddGem>();
            if (addgem != null)
            {
                GameEntry.Event.Fire(this,
                     new PlayerEventData(PlayerEventType.GetDiamond, this));
                // Diamonds go both to the user's total and to this run's count.
                GameEntry.User.AddDiamond(addgem.IGemCountToAdd());
                GameEntry.GameData.AddPlayerDiamondThisTime(addgem.IGemCountToAdd());
                addgem.IOnAdd(CachedTransform);
                GameEntry.DiamondHud.ShowDiamonHudFrom3D(other.gameObject.transform.position);
            }
            var setpath = other.GetComponent<ISetPathID>();
            if (setpath != null)
                m_root.m_PathSelector.SetPathID = setpath.GetPathID();
            // Starts the collider's sound; OnTriggerExit stops the same sound id.
            var sound = other.GetComponent<IPlaySoundAble>();
            if (sound != null)
                GameEntry.Sound.PlaySound(sound.ISoundIdToPlay(), sound.IPlaySingle());
        }

        /// <summary>
        /// Runs every frame; when resetIntervalOfbagHud seconds pass with no gain restarting the
        /// timer, the running HUD total falls back to zero.
        /// </summary>
        private void TriggerPartialUpdate(float dt)
        {
            resetIntervalOfbagHudAddi += dt;
            if(resetIntervalOfbagHudAddi>= resetIntervalOfbagHud)
            {
                resetIntervalOfbagHudAddi = 0f;
                hudCountAddi = 0;
            }
        }

        float resetIntervalOfbagHudAddi = 0f;

        private void ResetbagHudAddiInterval()
        {
            resetIntervalOfbagHudAddi = 0f; 
        }

        /// <summary>
        /// Each stop starts its own coroutine, so the first one to finish resumes movement.
        /// </summary>
        IEnumerator ReMove(float delay)
        {
            yield return new WaitForSeconds(delay);
            this.Root.SetStop(false);
        }

        private void OnTriggerStay(Collider other)
        {
        }

        protected virtual void OnTriggerExit(Collider other)
        {
            var sound = other.GetComponent<IPlaySoundAble>();
            if (sound != null)
            {
                GameEntry.Sound.StopSound(sound.ISoundIdToPlay(), sound.IPlaySingle());
            }
        }
    }
    #endregion

    public partial class PlayerEntity : Entity, ICanCrossFlag
    {
        /// <summary>
        /// Set from the show user data in OnShow; it is null if that data is another type.
        /// </summary>
        public PlayerEntityData Data;
        /// <summary>
        /// Every Transform under this object, collected once in OnInit; dressing, spring bones and
        /// bag anchors look bones up here by name.
        /// </summary>
        public Transform[] TargetBones;
        /// <summary>
        /// First child of this object; it carries the Animator.
        /// </summary>
        public Transform BodyTransform; //Cube 的 parent
        public Transform HudTopTransform;
        public Transform HudLeftTransform;
        public Transform HudRightTransform;
        public PlayerState State;
        public CameraFollower CameraFollower;
        public CharacterController characterController;

        /// <summary>
        /// Velocity used by Move; its y part accumulates gravity while airborne and is cleared on
        /// the ground.
        /// </summary>
        public Vector3 MoveDir = Vector3.zero;
        public Vector3 MoveMotion = Vector3.zero;
        public float Gravity = 10;
        public float MoveSpeed;
        public float FashionLevelProgress = 0;
        public float LevelProgress = 0;
        /// <summary>
        /// Seconds between reads of the root's level progress.
        /// </summary>
        private float LevelProRefreshTime = 0.5f;
        private float LevelProRefreshTimeAdd = 0;
        /// <summary>
        /// 1-based fashion level; set back to 1 in OnHide.
        /// </summary>
        public int CurrentFashionLevelIndex = 1;
        /// <summary>
        /// Called with the new level first and the previous level second.
        /// </summary>
        public FashionLevelChanged OnFashionLevelChanged;

        protected PlayerRootEntity m_root;

        public PlayerRootEntity Root
        {
            get { return m_root; }
            set { m_root = value; }
        }


        /// <summary>
        /// One-time setup. TargetBones must be filled before initPartialShoppingBag, which searches
        /// it for anchors.
        /// </summary>
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            TargetBones = transform.GetComponentsInChildren<Transform>();
            HudTopTransform = CachedTransform.Find("hudTop");
            HudLeftTransform = this.CachedTransform.Find("hudLeft");
            HudRightTransform = this.CachedTransform.Find("hudRight");

            BodyTransform = this.CachedTransform.GetChild(0);
            CachedAnimator = BodyTransform.GetComponent<Animator>();
            characterController = GetComponent<CharacterController>();
            initPartialShoppingBag();
        }


        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            // Data must be set before ChangePartByFashionLevelIndex, which reads characters from
            // it.
            Data = userData as PlayerEntityData;
            LevelProgress = 0;
            InitLoadPart();
            // Dresses the current level from Data, outside shop mode.
            this.ChangePartByFashionLevelIndex(CurrentFashionLevelIndex);
            MoveSpeed = Data.MoveSpeed;
            iSOpenlockBagCountToZero = GameEntry.Config.GetBool("Player.LockBagToZero");
            StepTimeOnce = GameEntry.Config.GetFloat("Player.StepTimeOnce");
            this.RegistShopEvent();
        }


        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            UpDataLevelProgress(elapseSeconds);
            ShopDataUpdata(elapseSeconds);
            this.TriggerPartialUpdate(elapseSeconds);
        }


        /// <summary>
        /// Returns the player to its first-show state: no fans, parts, bags or score, level 1, at
        /// the origin, with the show-entity subscription removed.
        /// </summary>
        protected override void OnHide(bool isShutdown, object userData)
        {
            base.OnHide(isShutdown, userData);
            ResetPartialFans();
            ResetPartialTrigger();
            DestroyAllParts();
            ResetPartialShoppingBag();
            CurrentFashionLevelIndex = 1;
            FashionLevelProgress = 0;
            MoveDir = Vector3.zero;
            this.CachedTransform.position = Vector3.zero;
            this.UnRegistShopEvent();
        }

        /// <summary>
        /// Copies the root's level progress at most every LevelProRefreshTime seconds, and only
        /// when a root is set.
        /// </summary>
        private void UpDataLevelProgress(float dt)
        {
            LevelProRefreshTimeAdd += dt;
            if (LevelProRefreshTimeAdd < LevelProRefreshTime)
                return;
            LevelProRefreshTimeAdd = 0;
           
            if(m_root)
                LevelProgress = m_root.LevelProgress;
        }

        /// <summary>
        /// 主角移动自己
        /// </summary>
        /// <param name="dt"></param>
        public void Move(float dt)
        {
            // Gravity builds up in MoveDir.y each frame: with Gravity 10 and dt 0.02 it falls by
            // 0.2 per frame until the controller is grounded, which sets it back to zero and lets
            // footsteps play.
            MoveDir.y -= Gravity * dt;
            MoveMotion.x = MoveDir.x;
            MoveMotion.y = MoveDir.y;
            MoveMotion.z = MoveDir.z;
            characterController.Move(MoveMotion * dt);
            if (characterController.isGrounded)
            {
                MoveDir.y = 0;
                WalkSoundFadeBack(dt);
            }
        }

        public void SetState(PlayerState state)
        {
            State = state;
        }

        public void AddFashionLevelIndex(int levelIndex)
        {
            SetCurrentFashionLevelIndex(CurrentFashionLevelIndex + levelIndex);
        }

        /// <summary>
        /// Ignores the current level and any level above the table's count. Otherwise parts change
        /// from the shop row or from Data according to InShop, and the callback gets the new and
        /// previous levels.
        /// </summary>
        public void SetCurrentFashionLevelIndex(int levelIndex)
        {
            if (CurrentFashionLevelIndex == levelIndex)
                return;
            if (levelIndex > DataTableHelper.GetFashionLevelCount())
                return;
            int preIndex = CurrentFashionLevelIndex;
            CurrentFashionLevelIndex = levelIndex;
            this.ChangePartByFashionLevelIndex(CurrentFashionLevelIndex, InShop);
            if (this.OnFashionLevelChanged != null)
                OnFashionLevelChanged(levelIndex, preIndex);
        }

        /// <summary>
        /// Asks AddPartOrNot for each part of the level's character, so unchanged slots are not
        /// reloaded, then fires LeveChanged.
        /// </summary>
        public void ChangePartByFashionLevelIndex(int levelIndex)
        {
            var charactor = Data.GetDRCharator(levelIndex - 1);
            for (int i = 0; i < charactor.PartIdCount; i++)
            {
                int partId = charactor.GetPartIdAt(i);
                var part = GameEntry.PlayerPart.GetDataById(partId);
                this.AddPartOrNot(part);
            }

            GameEntry.Event.Fire(this, new PlayerEventData(PlayerEventType.LeveChanged, this));
        }

        /// <summary>
        /// Loads the level's parts through Data without touching currentParts, then fires
        /// LeveChanged.
        /// </summary>
        public void InitPartByFashionLevelIndex(int levelIndex)
        {
            Data.LoadPartsOfFashion(levelIndex);
            GameEntry.Event.Fire(this, new PlayerEventData(PlayerEventType.LeveChanged, this));
        }


        /// <summary>
        /// Unknown places fall back to the top anchor.
        /// </summary>
        public Transform GetHUDPosition(HUDPlace hUDPlace = HUDPlace.Top)
        {
            switch (hUDPlace)
            {
                case HUDPlace.Left:
                    return HudLeftTransform;
                case HUDPlace.Right:
                    return HudRightTransform;
                case HUDPlace.Top:
                    return HudTopTransform;
                default:
                    return HudTopTransform;
            }
        }

        public DRCharator GetCurrentCharactor()
        {
            return Data.GetDRCharator(CurrentFashionLevelIndex - 1);
        }
        /// <summary>
        /// Picks the level whose cost is at most the score and whose next level costs more; the
        /// last level needs only its own cost. With costs 0, 10, 30: score 15 gives level 2 and
        /// progress 0.5; score 40 gives level 3 and progress 1. A score below the first cost
        /// matches no level and leaves the level as it is.
        /// </summary>
        public void CheckAndUpdateFashionLevel()
        {
            var levelCount = DataTableHelper.GetFashionLevelCount();
            var scoreArray = new int[levelCount];
            for (int i = 0; i < levelCount; i++)
            {
                var drLevel = DataTableHelper.GetDRFashionLevelByIndex(i + 1);
                scoreArray[i] = drLevel.LevelUpCost;
            }
            var lastLevelCost = scoreArray[levelCount - 1];
            for (int i = 0; i < levelCount; i++)
            {
                var cScore = scoreArray[i];
                if (i + 1 >= levelCount) //最后一个等级的时候
                {
                    if (CurrentShoppingBagScore >= cScore)
                        SetCurrentFashionLevelIndex(i + 1);
                    continue;
                }
                var cNScore = scoreArray[i + 1];//下一个等级的升级分数
                if (CurrentShoppingBagScore >= cScore && CurrentShoppingBagScore < cNScore)
                {
                    // A lower score can also select a lower level, so losing bags can undress the
                    // player.
                    SetCurrentFashionLevelIndex(i + 1);
                }
            }
            //缓存本地进度，用于UI界面显示
            FashionLevelProgress = Mathf.Clamp01((float)CurrentShoppingBagScore / lastLevelCost);
        }

        protected virtual void OnDead()
        {

        }

        protected virtual void OnComplete()
        {

        }

        public int GetSelectedShoppingBagId() { return InternalGetSelectedShoppingBagId(); }

        #region 音效
        /// <summary>
        /// Two sound ids played in alternation for left and right steps.
        /// </summary>
        private readonly int[] m_WalkSound = new int[2] { 1024, 1025 };
        /// <summary>
        /// Reference speed: the step interval is StepTimeOnce * 6 / MoveSpeed, so with StepTimeOnce
        /// 0.4 a MoveSpeed of 12 steps every 0.2 seconds and a MoveSpeed of 6 every 0.4.
        /// </summary>
        private readonly float StepSoundSpeed = 6;
        /// <summary>
        /// Default step interval, replaced from config in OnShow.
        /// </summary>
        private float StepTimeOnce = 0.4f;
        private bool StepLeft = true;
        float StepTimeAdd = 0;
        /// <summary>
        /// Called only while grounded. The timer keeps running while the root is stopped, so the
        /// first step after moving again can sound at once.
        /// </summary>
        public void WalkSoundFadeBack(float dt)
        {
            StepTimeAdd += dt;
            if (Root.Stop)
                return;
            if (StepTimeAdd < (StepTimeOnce * (StepSoundSpeed / MoveSpeed)))
                return;
            StepTimeAdd = 0;
            GameEntry.Sound.PlaySound(StepLeft ? m_WalkSound[0] : m_WalkSound[1]);
            StepLeft = !StepLeft;
        }
        #endregion
    }

}
