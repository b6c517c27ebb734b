/*
 * Wraps static methods of one Android Java class, named by SdkDefine.AdsClassName, so game code
 * can start ads, show banners, interstitials and rewarded videos, and open channel and agreement
 * pages. Every method goes through the JavaClass getter. That getter builds the Java object on
 * first use and then reuses it. InitAdsSdk replaces that cached object and passes the four ad
 * flags to initNORROTIX. Each call is a CallStatic by method name, so a name here must match the
 * Java side exactly.
 */
using GameFramework.Event;
using UnityEngine;

namespace NORROTIX
{
    public class AdsAndroid
    {
        /// <summary>
        /// Cached bridge object, set by the JavaClass getter on first access or overwritten by
        /// InitAdsSdk.
        /// </summary>
        private static AndroidJavaObject javaClass;
        public static AndroidJavaObject JavaClass
        {
            get
            {
                if (javaClass == null)
                {
                    javaClass = new AndroidJavaObject(SdkDefine.AdsClassName);
                }
                return javaClass;
            }
        }
        //初始化广告SDK
        public static void InitAdsSdk(bool splash, bool banner, bool interstitial, bool video)
        {
            // Builds a fresh object even when one is cached, so after this call the getter returns
            // this new instance.
            javaClass = new AndroidJavaObject(SdkDefine.AdsClassName);
            if (javaClass == null)
            {
                Debug.LogError("初始化安卓对象[" + SdkDefine.AdsClassName + "]失败");
                return;
            }
            // The flags pass through in the order splash, banner, interstitial, video.
            JavaClass.CallStatic("initNORROTIX", splash, banner, interstitial, video);
        }
        //接收返回键，在DBT参数表开启
        public static void OnBackPressed()
        {
            Debug.Log("安卓——OnBackPressed");
            JavaClass.CallStatic("onBackPressed");
        }

        //获取渠道：百度，华为...
        public static string GetAppChannel()
        {
            return JavaClass.CallStatic<string>("getChannel");
        }
        //获取游戏版号
        public static string GetGameBanhao()
        {
            return JavaClass.CallStatic<string>("getGameBanhao");
        }
        //跳转隐私协议界面
        public static void JumpToPrivacyPolicyView()
        {
            JavaClass.CallStatic("jumpToPrivacyPolicyView");
        }
        //跳转服务协议界面
        public static void JumpToUserAgreementView()
        {
            JavaClass.CallStatic("jumpToUserAgreementView");
        }

        //展示banner_最底端:0,最顶端:1
        public static void ShowBanner(int pos)
        {
            JavaClass.CallStatic("showBanner", pos);
        }

        public static void HideBanner()
        {
            JavaClass.CallStatic("hideBanner");
        }
        public static void ShowInters()
        {
            JavaClass.CallStatic("showInters");
        }
        /// <summary>
        /// Uses the same Java method name as the parameterless overload; the extra string argument
        /// makes CallStatic look for a method that takes a String.
        /// </summary>
        public static void ShowInters(string slotId)
        {
            JavaClass.CallStatic("showInters", slotId);
        }

        //插屏广告的时间间隔
        public static void SetTimeInterval(int time)
        {
            JavaClass.CallStatic("setTimeInterval", time);
        }

        //播放激励视频
        public static void ShowVideoAds()
        {
            JavaClass.CallStatic("playVideoAds");
        }

        //激励视频是否已准备好
        public static bool IsVideoReady()
        {
            // Nothing is cached, so each call asks the Java side again.
            return JavaClass.CallStatic<bool>("isVideoReady");
        }
    }
}
