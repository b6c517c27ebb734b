/*
 * Holds one camera viewpoint preset as an asset. It stores a label for the stage it belongs to, a
 * rotation around the Y axis, an elevation around the X axis and an xyz position offset. Each of
 * these is paired with a speed value that its Inspector label marks as an easing speed.
 */
using UnityEngine;

namespace EvdeRia
{
    [CreateAssetMenu(fileName = "Assets/GameMain/So/CameraControl/CameraViewPortSetting", menuName = "MyConfig/CameraViewPortSetting")]
    [SerializeField]
    public class CameraViewPortSettingSo : ScriptableObject
    {
        [Header("相机视角设置",order =0)]
        [InspectorRename("对应阶段:")]
        public string portName = "";

        [Header("绕Y轴的旋转", order = 2)]
        [InspectorRename("旋转角度")]
        public float rotate = 0;

        /// <summary>
        /// Each speed field starts at 0.05, while the angle and offset fields start at zero.
        /// </summary>
        [InspectorRename("缓动速度")]
        public float rotateT = 0.05f;


        [Header("绕X轴的旋转-仰角")]
        [Space(30)]
        [InspectorRename("旋转角度")]
        public float evel = 0;

        [InspectorRename("缓动速度")]
        public float evelT = 0.05f;


        [Header("相机位置偏移（z代表相机距离,y代表高度）")]
        [Space(30)]
        [InspectorRename("xyz轴的偏移量")]
        public Vector3 offset = Vector3.zero;

        [InspectorRename("缓动速度")]
        public float offsetT = 0.05f;

        
    }
}
