/*
 * Calls into an Android Java plugin class for vibration and toast messages. Start creates the
 * class handle, so any call made before Start finds the handle null. Each named vibrate method
 * passes its own fixed pattern array to the plugin's static "Vibrator" method, with repeat -1
 * unless a direct caller of Vibrate passes another value.
 */
using Lean.Touch;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class NativeComponent : GameFrameworkComponent
    {
        private AndroidJavaClass mlJavaClass;
        
        private readonly  long[] NormalVibratePat = new long[] {40, 1};
        
        private readonly  long[] ClothVibratePat = new long[] {30, 1};
        
        private readonly  long[] GetableVibratePat = new long[] {30, 1};
        
        private readonly  long[] ObstacleVibratePat = new long[] {30, 1};

        private readonly  long[] PhotoVibratePat = new long[] {5, 1,5,1};


        public void VibrateNormal()
        {
            Vibrate(NormalVibratePat);
        }
        
        public void VibrateForBag()
        {
            Vibrate(ClothVibratePat);
        }
        
        public void VibrateForGetable()
        {
            Vibrate(GetableVibratePat);
        }
        
        public void VibrateForObstacle()
        {
            Vibrate(ObstacleVibratePat);
        }
        
        public void VibrateForPhoto()
        {
            Vibrate(PhotoVibratePat);
        }

        protected override void Awake()
        {
            base.Awake();

        }

        void Start()
        {
            mlJavaClass = new AndroidJavaClass("com.wanyou.mlunityplugins_v1_0.Utils");
        }

        public void Vibrate(long[] patter, int repeat = -1)
        {
            // The pattern array and repeat value go to the plugin unchanged and are interpreted on
            // the Java side.
            mlJavaClass.CallStatic("Vibrator", patter, repeat);
        }

        public void ShowToast(string msg, int length = 0)
        {
            // length defaults to 0 and is passed to the plugin as given.
            mlJavaClass.CallStatic("ShowToast", msg, length);
        }

        static void _ShowToast(string msg)
        {
        }

        private static void _Vibrator()
        {
        }
    }
}
