/*
 * Abstract contract for an ad provider helper: each subclass supplies an alias, setup, a
 * rewarded-video readiness check, show methods for splash, rewarded video, banner and interstitial
 * ads, and the interstitial interval. A static counter shared by all helpers hands out video
 * serial ids.
 */
using UnityEngine;

namespace EvdeRia
{
    /// <summary>
    /// 广告助手基类
    /// </summary>
    public abstract class ADHelperBase
    {
        private static int video_SerialId = 0; // 视频资源序列号
        public abstract string Alias { get; }
        public abstract void Init();
        public abstract bool IsVideoReady();
        public abstract void ShowSplash(ADResultCallbacks aDResultCallbacks = null, string tag = "");
        public abstract int ShowVideo(ADResultCallbacks aDResultCallbacks = null, string tag = "");
        public abstract void ShowBanner(ADBannerPlace aDBannerPlace = ADBannerPlace.Bottom, ADResultCallbacks aDResultCallbacks = null, string tag = "");
        public abstract void ShowInterstitial(ADResultCallbacks aDResultCallbacks = null, string tag = "");
        public abstract void SetIntervalOfInterstitial(int second);

        /// <summary>
        /// 获取视频资源序列号
        /// </summary>
        /// <returns></returns>
        public static int GetVideoSeralId()
        {
            // Pre-increment, so the first call returns 1 and each later call returns one more; the
            // static counter is shared by every subclass and instance.
            return ++video_SerialId;
        }
    }
}
