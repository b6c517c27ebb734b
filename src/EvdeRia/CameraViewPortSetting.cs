/*
 * Holds one shared set of camera view settings, one CameraViewPortSettingSo for each of the move,
 * shop, stage and dance phases, reached through the static instance.
 */
using UnityEngine;

namespace EvdeRia
{
    /// <summary>
    /// 各阶段的相机视角设置（CameraFollower 读取）。
    /// 每个阶段一份 CameraViewPortSettingSo，值是它自己的默认值，可以在运行时改。
    /// </summary>
    public class CameraViewPortSetting
    {
        /// <summary>
        /// Created once, when the class is first used, so every reader shares these four objects
        /// and sees any change made at runtime.
        /// </summary>
        public static readonly CameraViewPortSetting instance = new CameraViewPortSetting();

        public CameraViewPortSettingSo Move = ScriptableObject.CreateInstance<CameraViewPortSettingSo>();
        public CameraViewPortSettingSo Shop = ScriptableObject.CreateInstance<CameraViewPortSettingSo>();
        public CameraViewPortSettingSo Stage = ScriptableObject.CreateInstance<CameraViewPortSettingSo>();
        public CameraViewPortSettingSo Dance = ScriptableObject.CreateInstance<CameraViewPortSettingSo>();
    }
}
