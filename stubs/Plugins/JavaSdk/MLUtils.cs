// Stand-in for the game's Java native plug-in (Android class com.wanyou.mlunityplugins_v1_0.Utils): vibration and toasts; the engine's bridge logs each call, nothing else happens.
using UnityEngine;

namespace JavaPlugins
{
    [AndroidJavaStandIn("com.wanyou.mlunityplugins_v1_0.Utils")]
    public class MLUtils
    {
        public static void Vibrator(long[] pattern, int repeat)
        {
        }

        public static void ShowToast(string msg, int length)
        {
        }
    }
}
