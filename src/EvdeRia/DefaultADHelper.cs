/*
 * Reports videos as always ready and accepts each show request by storing its callbacks and tag in
 * protected fields, without displaying anything or invoking those callbacks; Init and the
 * interstitial interval do nothing.
 */
using UnityEngine;

namespace EvdeRia
{
    /// <summary>
    /// 默认的广告平台
    /// 用于调试或者无网络时的测试情况
    /// </summary>
    public class DefaultADHelper : ADHelperBase
    {
        protected string currentRewardVideoTag = "";
        protected string currentInterstitialTag = "";

        protected ADResultCallbacks videoCallbacks;
        protected ADResultCallbacks bannerCallbacks;
        protected ADResultCallbacks interstitialCallbacks;
        protected ADResultCallbacks splashCallbacks;

        /// <summary>
        /// MLADEvent records this alias as SDKPlatform while this helper is active.
        /// </summary>
        public override string Alias => "Default";

        public override void Init()
        {

        }



        /// <summary>
        /// 是否可以播放视频广告，提供此方法用于对广告源预先缓存
        /// </summary>
        /// <returns>true表示可以播放</returns>
        public override bool IsVideoReady()
        {
            return true;
        }

        public override void SetIntervalOfInterstitial(int second)
        {
        }

        public override void ShowBanner(ADBannerPlace aDBannerPlace = ADBannerPlace.Bottom, ADResultCallbacks aDResultCallbacks = null, string tag = "")
        {
            // Each show call overwrites the previous callbacks, so only the latest request's are
            // kept.
            bannerCallbacks = aDResultCallbacks;
        }

        public override void ShowInterstitial(ADResultCallbacks aDResultCallbacks = null, string tag = "")
        {
            interstitialCallbacks = aDResultCallbacks;
            currentInterstitialTag = tag;
        }

        public override void ShowSplash(ADResultCallbacks aDResultCallbacks = null, string tag = "")
        {
            splashCallbacks = aDResultCallbacks;
        }

        public override int ShowVideo(ADResultCallbacks aDResultCallbacks = null, string tag = "")
        {
            // Asks the base class for a serial id but discards it; the method always returns 0.
            ADHelperBase.GetVideoSeralId();
            this.videoCallbacks = aDResultCallbacks;
            currentRewardVideoTag = tag;
            return 0;
        }
    }
}
