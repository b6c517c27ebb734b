/*
 * Smoothly follows a target with a three-level rig: this object moves to the target and turns to
 * the target's rotation plus a yaw offset, child 0 (the arm) pitches, and the arm's child 0 holds
 * the camera at a local offset. Preset methods copy angles, offset and lerp rates into target
 * fields, from CameraViewPortSetting or from fixed numbers. FixedUpdate then eases each level
 * toward those targets by a fixed fraction per step. It also fades the main camera's background
 * toward a target color.
 */
using UnityGameFramework.Runtime;
using UnityEngine;
using GameFramework.Resource;
using UnityEngine.Rendering;
namespace EvdeRia{
public class CameraFollower : MonoBehaviour
{
    private float vRotateEuler = 12;
    private float height = 2.7f;
    /// <summary>
    /// Seeds Distance only; the presets write targetPointPos.z directly and leave this unchanged,
    /// so AddDistance builds on the last value set through Distance (initially -8), not on a
    /// preset's depth.
    /// </summary>
    private float distance = -8f;


    private Transform arm;
    private Transform cameraPoint;
    private Camera camera;

    [SerializeField]
    public Transform Target;//目标物体
    [SerializeField]
    private Color startColor = new Color(0.4f, 0.76f, 1f);
    [SerializeField]
    private Color specColor = new Color(1f, 0.59f, 0.33f);

    /// <summary>
    /// Offset chosen by the latest preset; FixedUpdate reads scaleTargetPointPos, so each writer
    /// copies or mirrors its values there.
    /// </summary>
    private Vector3 targetPointPos = Vector3.zero;

    [Header("仅允许修改Y轴")]
    [SerializeField]
    private Vector3 targetHRotateEuler = Vector3.zero;

    [Header("仅允许修改x轴")]
    [SerializeField]
    private Vector3 targetVRotateEuler = Vector3.zero;
    
    [Header("不限制")]
    [SerializeField]
    private Vector3 scaleTargetPointPos = Vector3.zero;

    /// <summary>
    /// Recomputed from targetHRotateEuler by several setters; FixedUpdate builds its rotation
    /// straight from targetHRotateEuler.
    /// </summary>
    private Quaternion hRotate;
    private Quaternion vRotate;
    private float hRotateEuler = 0f;

    [SerializeField]
    private bool m_DebugViewPort = false;

    /// <summary>
    /// Returns the target yaw offset, not the camera's current rotation.
    /// </summary>
    public Vector3 RotateEuler
    {
        get
        {
            return this.targetHRotateEuler;
        }
    }
    public float Distance
    {
        get
        {
            return distance;
        }
        set
        {
            distance = value;
            // Both offset vectors are updated, so the depth change reaches the camera through the
            // lerp on scaleTargetPointPos.
            targetPointPos.z = value;
            scaleTargetPointPos.z = value;
        }
    }
    Color targetColor;

    [Header("摄像机视角")]
    [SerializeField]
    private ViewPort m_Viewport;//视角

    /// <summary>
    /// Per-step lerp fractions: each FixedUpdate closes that share of the remaining gap, e.g. at
    /// 0.05 about 64% of a jump in target position is covered after 20 steps (1 - 0.95^20).
    /// </summary>
    private float followLerpT = 0.05f;
    private float rotateLerpT = 0.1f;
    private float evelLerpT = 0.1f;
    private float offsetLerpT = 0.1f;
    private float LocalPosLerpT = 0.1f;

    private Transform cachedTransform;

    public void setRotateEulerY(float y, float lerp = 0.1f)
    {
        targetHRotateEuler.y = y;
        hRotate = Quaternion.Euler(targetHRotateEuler.x, targetHRotateEuler.y, targetHRotateEuler.z);
    }
    
    public void AddRotateEulerY(float y)
    {
        targetHRotateEuler.y +=  y;
        // Resets the yaw rate to 0.1, overriding whatever rate the current preset set.
        rotateLerpT = 0.1f;
        hRotate = Quaternion.Euler(targetHRotateEuler.x, targetHRotateEuler.y, targetHRotateEuler.z);
    }
    /// <summary>
    /// 拉近拉远
    /// </summary>
    /// <param name="delta"></param>
    public void AddDistance(float delta)
    {
        // With a negative distance, a positive delta brings the camera closer, e.g. -8 + 1 gives
        // -7.
        this.Distance = this.Distance + delta;
    }
    private void Awake()
    {
        cachedTransform = this.transform;
        // Needs the rig: this object must have a child, and that child a child of its own, or
        // GetChild throws.
        this.arm = cachedTransform.GetChild(0);
        this.cameraPoint = this.arm.GetChild(0);
        // Looked up once, so the background fade applies to whichever camera was main at Awake.
        camera = Camera.main;
    }
    // Use this for initialization
    void Start()
    {
        SetViewPort(ViewPort.HomeView);
    }

    public void ChangeColorToStart()
    {
        targetColor = startColor;
    }

    public void ChangeColorToSpec()
    {
        targetColor = specColor;
    }

    public void SetCameraColor(Color color)
    {
        targetColor = color;
    }

    public void SetViewPort(ViewPort port)
    {
        m_Viewport = port;
        ChangeViewPort();
    }
    ViewPort m_CahcedPort;

    void ChangeViewPort()
    {
        // Setting the same port again does nothing, which also keeps the per-step debug call from
        // re-applying the preset.
        if (m_CahcedPort == m_Viewport) return;
        m_CahcedPort = m_Viewport;
        // Only HomeView is handled here; the other presets are reached through their public
        // methods.
        switch (m_Viewport)
        {
            case ViewPort.HomeView:
                    HomeViewPort();
                break;
        }
    }

    public void HomeViewPort()
    {
    targetHRotateEuler.y = CameraViewPortSetting.instance.Move.rotate;
		targetVRotateEuler.x = CameraViewPortSetting.instance.Move.evel;

		targetPointPos.y = CameraViewPortSetting.instance.Move.offset.y;
		// The offset's z is negated, so a positive setting places the camera on the negative local
		// z side of the pivot.
		targetPointPos.z = -CameraViewPortSetting.instance.Move.offset.z;
		targetPointPos.x = CameraViewPortSetting.instance.Move.offset.x;
		
		// The lerp rates come with the preset, so each view eases in at its own speed.
		rotateLerpT = CameraViewPortSetting.instance.Move.rotateT;
		evelLerpT = CameraViewPortSetting.instance.Move.evelT;
		offsetLerpT = CameraViewPortSetting.instance.Move.offsetT;

        // Vector3 is a value type, so this stores a copy that FixedUpdate eases the camera toward.
        scaleTargetPointPos = targetPointPos;
    }

        public void StageViewPort()
        {
            targetHRotateEuler.y = CameraViewPortSetting.instance.Stage.rotate;
            targetVRotateEuler.x = CameraViewPortSetting.instance.Stage.evel;

            targetPointPos.y = CameraViewPortSetting.instance.Stage.offset.y;
            targetPointPos.z = -CameraViewPortSetting.instance.Stage.offset.z;
            targetPointPos.x = CameraViewPortSetting.instance.Stage.offset.x;

            rotateLerpT = CameraViewPortSetting.instance.Stage.rotateT;
            evelLerpT = CameraViewPortSetting.instance.Stage.evelT;
            offsetLerpT = CameraViewPortSetting.instance.Stage.offsetT;

            scaleTargetPointPos = targetPointPos;
        }

        public void FlashViewPort(float t = 0.1f)
        {
        targetHRotateEuler.y = CameraViewPortSetting.instance.Dance.rotate;
        targetVRotateEuler.x = CameraViewPortSetting.instance.Dance.evel;

        targetPointPos.y = CameraViewPortSetting.instance.Dance.offset.y;
        targetPointPos.z = -CameraViewPortSetting.instance.Dance.offset.z;
        targetPointPos.x = CameraViewPortSetting.instance.Dance.offset.x;

        rotateLerpT = CameraViewPortSetting.instance.Dance.rotateT;
        evelLerpT = CameraViewPortSetting.instance.Dance.evelT;
        offsetLerpT = CameraViewPortSetting.instance.Dance.offsetT;

        scaleTargetPointPos = targetPointPos;

        hRotate = Quaternion.Euler(targetHRotateEuler.x, targetHRotateEuler.y, targetHRotateEuler.z);
    }

        public void ShopViewPort(float t = 0.1f)
        {
            targetHRotateEuler.y = CameraViewPortSetting.instance.Shop.rotate;
            targetVRotateEuler.x = CameraViewPortSetting.instance.Shop.evel;

            targetPointPos.y = CameraViewPortSetting.instance.Shop.offset.y;
            targetPointPos.z = -CameraViewPortSetting.instance.Shop.offset.z;
            targetPointPos.x = CameraViewPortSetting.instance.Shop.offset.x;

            rotateLerpT = CameraViewPortSetting.instance.Shop.rotateT;
            evelLerpT = CameraViewPortSetting.instance.Shop.evelT;
            offsetLerpT = CameraViewPortSetting.instance.Shop.offsetT;

            scaleTargetPointPos = targetPointPos;

            hRotate = Quaternion.Euler(targetHRotateEuler.x, targetHRotateEuler.y, targetHRotateEuler.z);
        }



        public void TShowViewPort (float t = 0.1f)
        {
            // Fixed numbers instead of CameraViewPortSetting: yaw -50 and pitch 20 degrees, camera
            // 1.8 up and 4.7 back, all easing at 0.05.
            targetHRotateEuler.y = -50f;
            targetVRotateEuler.x = 20f;


            targetPointPos.y = 1.8f;
            targetPointPos.z = -4.7f;
            targetPointPos.x = 0;

            rotateLerpT = 0.05f;
            evelLerpT = 0.05f;
            offsetLerpT = 0.05f;

            scaleTargetPointPos = targetPointPos;

            hRotate = Quaternion.Euler(targetHRotateEuler.x, targetHRotateEuler.y, targetHRotateEuler.z);
        }

    public void FlashLast(float t = 0.1f)
    {
        // Leaves the x offset and all lerp rates as the previous view set them.
        targetHRotateEuler.y = 0f;
        targetVRotateEuler.x = 0f;


        targetPointPos.y = 1.32f;
        targetPointPos.z = -2.08f;
        scaleTargetPointPos = targetPointPos;
     
        hRotate = Quaternion.Euler(targetHRotateEuler.x, targetHRotateEuler.y, targetHRotateEuler.z);
    }
    void LateUpdate()
    {
    }

    void FixedUpdate()
    {
        // The color fade reuses rotateLerpT, so a preset's yaw rate also sets how fast the
        // background settles; this runs even with no target.
        camera.backgroundColor = Color.Lerp(camera.backgroundColor,targetColor,rotateLerpT);
        if (m_DebugViewPort)
        {
            // Lets inspector edits to m_Viewport take effect while running.
            ChangeViewPort();
        }
        if (Target == null) return;
        cachedTransform.position = Vector3.Lerp(cachedTransform.position, Target.position, followLerpT);
        // The yaw offset is added to the target's own Euler angles, so the camera turns with the
        // target.
        cachedTransform.rotation = Quaternion.Lerp(cachedTransform.rotation, Quaternion.Euler(Target.eulerAngles + targetHRotateEuler), rotateLerpT);
        arm.localRotation = Quaternion.Lerp(arm.localRotation, Quaternion.Euler(targetVRotateEuler), evelLerpT);
        // Distance and preset changes reach the camera only through this lerp, never as a jump.
        cameraPoint.localPosition = Vector3.Lerp(cameraPoint.localPosition, scaleTargetPointPos, offsetLerpT);
    }
}
}
