/*
 * Moves the player's root along the level's Curvy spline and steers it sideways from touch input.
 * A SplineController carries the root along the path at the current speed, while the child
 * EmptyNode is shifted in local x toward a target. FixedUpdate feeds the touch target into Move on
 * every physics step. LeanTouch finger events are registered on show and removed on hide. They
 * track one steering finger, start the game on its first touch and turn horizontal drags into a
 * clamped target. SetStop pauses or plays the controller, and level progress comes from the
 * controller's distance along the path.
 */
using System;
using DG.Tweening;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using Lean.Touch;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
	/// <summary> UseStateMchine Now
	///  it contains of a player parent entity -- for moving control
	/// </summary>
	public class PlayerRootEntity : Entity
    {
        #region For my StateMchine
        public bool Stop
        {
            get => stop;
            set => stop = value;
        }

        public bool FreeszX
        {
            get => freezeX;
            set => freezeX = value;
        }

        /// <summary>
        /// The root's world euler angles with pitch and roll zeroed, refreshed by each Move call
        /// that gets past its guards.
        /// </summary>
        public Vector3 WordRotation { get; private set; }
        /// <summary>
        /// Stores the player and caches the path distance of the level end point for LevelProgress.
        /// Call it after OnShow, because it needs the spline set by InitSplineController.
        /// </summary>
        public void AddRender(MyPlayerEntity player)
        {
            m_Player = player;
            CachedEndPosition=GetNearestPosition(LevelReader.instance.EndPoint.position);  
        }

        /// <summary>
        /// Finds the nearest TF to pos and converts it to distance along the path, the same unit
        /// the controller's Absolute position mode uses.
        /// </summary>
        float GetNearestPosition(Vector3 pos,Space space = Space.World)
        {
            float tf  = m_CurvySpline.GetNearestPointTF(pos,out Vector3 nearestPoint,space);
            return m_CurvySpline.TFToDistance(tf);
        }
        
        public float LevelProgress
        {
            get
            {
                // Both values are offset by 5, the controller's start position. Example: with the
                // end at 105 and the position at 55, the result is 50 / 100 = 0.5; before the
                // start or past the end it clamps to 0 or 1.
                return Mathf.Clamp((m_SplineController.Position - 5) / (CachedEndPosition - 5),0f,1f);
            }
        }

        public float CurentMoveSpeed
        {
            get
            {
                return MoveSpeed + BuffSpeed;
            }
        }
        /// <summary>
        /// The buff is a multiple of the base speed: mul 0.5 with MoveSpeed 6 adds 3, giving
        /// CurentMoveSpeed 9.
        /// </summary>
        void ChangeBuffSpeed(float mul)
        {
            UsebuffSpeed = true;
            BuffSpeed = MoveSpeed * mul;
        }

        public float GetPosition()
        {
            return m_SplineController.Position;
        }

        public Quaternion GetRotationWithoutY()
        {
            // Faces along the spline tangent at the point nearest the root, with world up; the
            // tangent is taken in the spline's local space.
            float tf = m_CurvySpline.GetNearestPointTF(transform.position);
            return Quaternion.LookRotation(m_CurvySpline.GetTangentFast(tf, Space.Self), Vector3.up);
        }
        #endregion
        
        float CachedEndPosition;
        
        private int currentFingerIndex = NoFinger;
        private const int NoFinger = int.MinValue;
        public float BuffSpeed = 0;
        bool UsebuffSpeed = false;
        /// <summary>
        /// The sideways limit is half the road minus half the player: 5/2 - 1/2 = 2 units either
        /// side of centre.
        /// </summary>
        protected float roadWidth = 5f;
        protected float playerWidth = 1f;
        
        /// <summary>
        /// Base speed. OnShow overwrites it with the DRPlayer table value, and the W and S keys
        /// change it during Move.
        /// </summary>
        private float MoveSpeed = 5f;
        /// <summary>
        /// Local x target for EmptyNode set by touch; the Bridge death state reads its sign to
        /// choose a side.
        /// </summary>
        public Vector3 positionOnTouch = Vector3.zero;

        private bool stop;

        /// <summary>
        /// The x that Move steers toward; while freezeX is set, it keeps its last value and new
        /// targets are ignored.
        /// </summary>
        public float MoveTargetX;

        private bool freezeX;
        
        private SplineController m_SplineController;
        private CurvySpline m_CurvySpline;
        public Vector3 MoveDir = Vector3.zero;

        public PlayerRootData m_Data;
        public MyPlayerEntity m_Player;
        public PathSelector m_PathSelector;
        
        
        /// <summary>
        /// Working copy of EmptyNode's local position; finger up copies it into positionOnTouch so
        /// the target stays where the body is.
        /// </summary>
        public Vector3 m_CachedPositon = Vector3.zero;
        public Transform EmptyNode;
        
        
        
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
        }

        /// <summary>
        /// Order matters here. The path selector must exist before InitSplineController hands it to
        /// the controller. The controller must be configured before SetStop calls Pause or Play.
        /// </summary>
        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            positionOnTouch = Vector3.zero;
            WordRotation = Vector3.zero;
            
            InitPathSelector();
            InitSplineController();

            m_Data = userData as PlayerRootData;
            MoveSpeed = m_Data.DRPlayer.MoveSpeed;
            Register();
            Game.instance.CurrentGame.ShowPlayer(m_Data.Id,this);
            EmptyNode = gameObject.transform.FindChildByChild("EmptyNode");
            EmptyNode.localPosition = Vector3.zero;
            SetStop(false);

        }

        /// <summary>
        /// Running on the physics step makes movement use fixedDeltaTime. Move is called even when
        /// no finger is down, so the node keeps steering toward the last target.
        /// </summary>
        private void FixedUpdate()
        {
            MoveByTouch(Time.fixedDeltaTime);
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
        }

        protected override void OnHide(bool isShutdown, object userData)
        {
            base.OnHide(isShutdown, userData);
            // Pairs with Register in OnShow, so a hidden or recycled root stops receiving finger
            // events.
            UnRegister();
        }
        

        #region MobileInput
        
        void Register()
        {
            LeanTouch.OnFingerDown += LeanTouch_OnFingerDown;
            LeanTouch.OnFingerUp += LeanTouch_OnFingerUp;
            LeanTouch.OnFingerUpdate += LeanTouch_OnFingerUpdate;
            positionOnTouch = Vector3.zero;

        }

        void UnRegister()
        {
            LeanTouch.OnFingerDown -= LeanTouch_OnFingerDown;
            LeanTouch.OnFingerUp -= LeanTouch_OnFingerUp;
            LeanTouch.OnFingerUpdate -= LeanTouch_OnFingerUpdate;
        }
        #endregion

        #region MoveControl

        /// <summary>
        /// Pausing the controller halts travel along the spline, and Move also returns early while
        /// Stop is set, so sideways steering freezes too.
        /// </summary>
        public void SetStop(bool stop)
        {
            Stop = stop;
            if (stop)
            {
                m_SplineController.Pause();
            }
            else
            {
                m_SplineController.Play();
            }
        }
        public void SetMoveDirX(float x)
        {
            MoveDir.x = x;
        }
        public void SetPositionOnTouchX(float x = 0)
        {
            positionOnTouch.x = x;
        }
        
        public void SetMoveDir(float x,float y,float z)
        {
            MoveDir.x = x;
            MoveDir.y = y;
            MoveDir.z = z;
        }
        
        /// <summary>
        /// Steers toward x 0, and like any Move call it does nothing while stopped or before the
        /// game starts.
        /// </summary>
        public void MoveToRoadCenter(float dt)
        {
            Move(0,dt);
        }
        void InitPathSelector()
        {
            m_PathSelector = gameObject.GetOrAddComponent<PathSelector>();
        }
        
        /// <summary>
        /// Configures the controller to clamp at the spline ends and to use absolute distances,
        /// starting 5 units in. It starts at zero speed until Move sets one, and connection choices
        /// go to the PathSelector. If the spline or controller is missing, only a warning is logged
        /// and the controller stays unconfigured.
        /// </summary>
        void InitSplineController()
        {
            m_SplineController = gameObject.GetOrAddComponent<SplineController>();
            m_CurvySpline = LevelReader.instance.CurvySpline;
            
            if (!m_CurvySpline || !m_SplineController)
            {
                Debug.LogWarning("CurvySpline Miss  || SplineController Miss");
                return;
            }
            m_SplineController.Spline = m_CurvySpline;
            m_SplineController.Clamping = CurvyClamping.Clamp;
            m_SplineController.Speed = 0f;
            
            m_SplineController.PositionMode = CurvyPositionMode.Absolute;
            m_SplineController.Position = 5;
            m_SplineController.ConnectionBehavior = SplineControllerConnectionBehavior.CustomSelector;
            m_SplineController.ConnectionCustomSelector = m_PathSelector;
        }
        
        void MoveByTouch(float dt)
        {
            
            Move(positionOnTouch.x,dt);
        }
        /// <summary>
        /// Steers EmptyNode toward the target and sets the spline speed; nothing happens while
        /// stopped or before the game starts.
        /// </summary>
        void Move(float targetX,float dt)
        {
            if (Stop)
            {
                return;
            }
            if (!Game.instance.GameStart)
            {
                return;
            }
            
            if (!freezeX)
            {
                MoveTargetX=targetX;
            }

            m_CachedPositon = EmptyNode.localPosition;
            // The velocity is proportional to the gap. With target 1 and x 0, dirX is 20, so a
            // 0.02 step moves the node 0.4, closing 40 percent of the gap on each step.
            float  dirX = (MoveTargetX - m_CachedPositon.x) / 0.05f ;
            SetMoveDirX(dirX);
            m_CachedPositon.x += MoveDir.x * dt;
            
            // Set on every call, so changes to MoveSpeed or BuffSpeed take effect on the next
            // step.
            m_SplineController.Speed = CurentMoveSpeed;
            EmptyNode.localPosition = m_CachedPositon;

			// for only UI
            Vector3 euler = CachedTransform.eulerAngles;
            euler.z = 0;
            euler.x = 0;
            WordRotation = euler;
            // Each press of W or S changes the base speed by 1.
            if (Input.GetKeyDown(KeyCode.W))
            {
                MoveSpeed +=1;
            }

            //减 速度
            if (Input.GetKeyDown(KeyCode.S))
            {
                // The clamp keeps the base speed from going below 0.
                MoveSpeed -=1;
                MoveSpeed = Mathf.Clamp(MoveSpeed,0,float.MaxValue);
            }
        }
        #endregion
        #region EventListener

        // Track when a finger touches the screen
        private void LeanTouch_OnFingerDown(LeanFinger finger)
        {
            // Touches that begin over or lie over UI are ignored, so UI taps neither start the
            // game nor steer.
            if (finger.StartedOverGui)
            {
                return;
            }
            if (finger.IsOverGui)
            {
                return;
            }
            // Only one finger steers at a time. NoFinger means no finger is tracked, and the
            // first touch also starts the game.
            if (currentFingerIndex == NoFinger)
            {
                Game.instance.StartGame();
               
                currentFingerIndex = finger.Index;
                // Starting from the node's current local position avoids a jump toward a stale
                // target.
                positionOnTouch = EmptyNode.localPosition;
            }
        }
        
        // Track when a finger moves across the screen (will be called after OnFingerDown)
        private void LeanTouch_OnFingerUpdate(LeanFinger finger)
        {
            if (finger.IsOverGui)
            {
                return;
            }
            if (finger.Index != currentFingerIndex)
            {
                return;
            }
            Vector2 delta = finger.ScreenDelta;

            // 90 screen pixels of drag move the target 1 unit before the clamp to plus or minus 2,
            // so a 180-pixel swipe from 0 sets x to 2.
            positionOnTouch.x += delta.x / 90f;
            float x = positionOnTouch.x;
            x = Mathf.Clamp(x,-(roadWidth/2-playerWidth/2),roadWidth/2 - playerWidth/2);
            positionOnTouch.x = x;
        }
        
        // Track when a finger is raised off the screen
        private void LeanTouch_OnFingerUp(LeanFinger finger)
        {
            if (finger.IsOverGui) return;
            if (finger.StartedOverGui) return;
            // Only the tracked finger's release frees the slot for a new steering finger.
            if (finger.Index != currentFingerIndex) return;
            currentFingerIndex = NoFinger;
            // Copying the node's last position makes Move hold the body in place after release
            // instead of pulling it toward an old target.
            positionOnTouch = m_CachedPositon;
        }
        
        #endregion

    }
}
