/*
 * Drives the player character during a level. On show it binds the camera follower and the root
 * from the show data, then starts a fresh state machine in its idle state. Each fixed step it
 * steers toward the root's empty node, handles key presses for shopping bags and fashion level,
 * and ticks the machine. Trigger contacts become state-machine events, and death or completion
 * reports the result to the game.
 */
using System.Collections;
using GameFramework;
using GameFramework.Event;
using UnityEngine;
using UnityGameFramework.Runtime;
using DG.Tweening;

namespace EvdeRia
{
    public class MyPlayerEntity : PlayerEntity
    {
        //固定FSM
        public MyPlayerFsm FSM { get; private set; }

        protected override void OnInit(object userData)
        {
            base.OnInit(userData); // 调用父类实现
        }

        protected override void OnShow(object userData)
        {
            // The tagged object must exist in the scene; the follower component is added to it if
            // it is absent.
            CameraFollower = GameObject.FindWithTag("CameraFollower").GetOrAddComponent<CameraFollower>();

            base.OnShow(userData);

            // FollowTarget reads Root on every fixed step, so Root must be set here before
            // FixedUpdate runs.
            Root = Data.m_root;
            CachedTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
            Root.AddRender(this);
            CameraFollower.Target = transform;
            SetState(PlayerState.Idle);

            // A new machine is built on every show and shut down on hide, so FixedUpdate and the
            // trigger handlers depend on a prior show.
            FSM = new MyPlayerFsm(this);
            FSM.LaunchWithState(MyPlayerFState.Idle);
        }

        protected override void OnHide(bool isShutdown, object userData)
        {
            base.OnHide(isShutdown, userData);
            FSM.Shutdown();
        }

        private void FixedUpdate()
        {
            FollowTarget(Time.fixedDeltaTime);

            if (Input.GetKeyDown(KeyCode.Q))
            {
                //玩家装备附在背后的购物袋
                this.ShowShoppingBagMulti(1);
                this.CheckAndUpdateFashionLevel();
                
                GameEntry.Event.Fire(this, new PlayerBagChangeEvent(1, this));
            }

            if (Input.GetKeyDown(KeyCode.E))
            {
                //丢弃袋子
                this.DropShoppingBagMulti(1);
                this.CheckAndUpdateFashionLevel();
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                this.AddFashionLevelIndex(1);
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                this.AddFashionLevelIndex(-1);
            }

            // The machine is ticked last, after movement and key handling for this step.
            FSM.Update(Time.fixedDeltaTime);
        }

        /// <summary>
        /// Each fixed step the rotation closes 10% of the remaining gap to Root.WordRotation, so it
        /// eases in rather than snapping.
        /// </summary>
        private void FollowTarget(float dt)
        {
            // Only x and z of the offset are scaled and copied into MoveDir; y is left unchanged.
            // For example, an x offset of 0.1 gives MoveDir.x = 3.
            Vector3 direction = Root.EmptyNode.position - CachedTransform.position;
            direction.x *= 30f;
            direction.z *= 30f;
            MoveDir.x = direction.x;
            MoveDir.z = direction.z;

            // 将Root的欧拉角转换为目标旋转
            this.CachedTransform.rotation = Quaternion.Lerp(
                this.CachedTransform.rotation, // 当前旋转
                Quaternion.Euler(Root.WordRotation), // 目标旋转
                0.1f
            );
        }

        protected override void OnDead()
        {
            // The camera stops following before the failure is reported.
            CameraFollower.Target = null;

            Game.instance.FailGame(new GameResultArgs(false));
        }

        protected override void OnComplete()
        {
            base.OnComplete();
            // Success is reported one second later, through DelaySuccess.
            StartCoroutine(DelaySuccess());
        }

        protected override int InternalGetSelectedShoppingBagId()
        {
            return GameEntry.User.GetSelectedShoppingBagIdOrDefault();
        }

        protected override void OnTriggerEnter(Collider other)
        {
            base.OnTriggerEnter(other);

            // 改变形态
            var changeState = other.GetComponent<IChangeState<MyPlayerFState>>();
            // The three component checks are independent, so a single collider can fire several
            // events.
            if (null != changeState)
            {
                // The target state is supplied by the collider's own IStateToChange.
                this.FSM.FireEvent(this, MyPlayerFsm.Event_ChangeState, new MyPlayerFsmChangeStateEvent(changeState.IStateToChange()));
            }

            var choicePose = other.GetComponent<IChoicePose>();
            if (null != choicePose)
            {
                this.FSM.FireEvent(this, MyPlayerFsm.Event_Pose, null);
            }
            
            var bridge = other.GetComponent<SceneBridgeComp>();
            if (null != bridge)
            {
                this.FSM.FireEvent(this, MyPlayerFsm.Event_EnterBridge, bridge);
            }
        }

        protected override void OnTriggerExit(Collider other)
        {
            base.OnTriggerExit(other);

            // 离开桥梁
            var bridge = other.GetComponent<SceneBridgeComp>();
            if (null != bridge)
            {
                // This pairs with the enter-bridge event fired in OnTriggerEnter.
                this.FSM.FireEvent(this, MyPlayerFsm.Event_ExitBridge, bridge);
            }
        }

        private IEnumerator DelaySuccess()
        {
            yield return new WaitForSeconds(1.0f);
            Game.instance.SuccessGame(new GameResultArgs(true));
        }
    }

    //玩家身上穿戴的道具，考虑到不包卷的情况很简单，就直接放这里了
    public class PlayerPartDressedData
    {
        public GameObject gameObject;
        public DRPlayerPart Part;
        /// <summary>
        /// The constructor sets neither removed nor Remove; removed starts false.
        /// </summary>
        public bool removed = false;
        public bool Remove;

        public PlayerPartDressedData(GameObject gameObject, DRPlayerPart part)
        {
            this.gameObject = gameObject;
            this.Part = part;
        }
    }
}
