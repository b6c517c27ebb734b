/*
 * Adapts the NORROTIX.AdsManager singleton to the ADHelperBase contract under the alias "DBT".
 * Each show method first runs the DefaultADHelper version, then asks AdsManager for the ad.
 * Splash, banner and interstitial share one AdsCallBack handler, removed then re-added on each
 * show so this instance holds at most one subscription. Rewarded video instead subscribes to
 * VideoPlayOver and unsubscribes when it fires. Both handlers turn the SDK payload into an
 * ADResult through ParseData and route it by callback type to the callbacks and scene tags in
 * inherited fields, firing an MLADEvent for banner and splash.
 */
using UnityEngine;

namespace EvdeRia
{
    public class DBTADHelper : DefaultADHelper
    {
        public override string Alias
        {
            get
            {
                return "DBT";
            }
        }

        public override void Init()
        {
            base.Init();
        }

        public override void ShowSplash(ADResultCallbacks aDResultCallbacks = null, string tag = "")
        {
            base.ShowSplash(aDResultCallbacks, tag);

            // Removing before adding keeps repeated calls from stacking handlers; removing a
            // handler that was never added does nothing for a C# event.
            NORROTIX.AdsManager.Instance.AdsCallBack -= Instance_AdsCallBack;
            NORROTIX.AdsManager.Instance.AdsCallBack += Instance_AdsCallBack;
            // No separate splash show request is sent; this SDK initialization call is the only
            // request made here.
            NORROTIX.AdsManager.Instance.InitAdsSdk(true, true, true, true);
        }

        /// <summary>
        /// 激励视频广告
        /// </summary>
        public override bool IsVideoReady()
        {
            return NORROTIX.AdsManager.Instance.IsVideoReady();
        }

        public override void SetIntervalOfInterstitial(int second)
        {
            NORROTIX.AdsManager.Instance.SetTimeInterval(second);
        }

        public override void ShowBanner(ADBannerPlace aDBannerPlace = ADBannerPlace.Bottom, ADResultCallbacks aDResultCallbacks = null, string tag = "")
        {
            base.ShowBanner(aDBannerPlace, aDResultCallbacks, tag);
            // One subscription at most, kept for the show, close and click events that follow.
            NORROTIX.AdsManager.Instance.AdsCallBack -= Instance_AdsCallBack;
            NORROTIX.AdsManager.Instance.AdsCallBack += Instance_AdsCallBack;
            // The enum is cast straight to int, so ADBannerPlace's numeric values must line up
            // with what AdsManager.ShowBanner expects.
            NORROTIX.AdsManager.Instance.ShowBanner((int)(aDBannerPlace));
        }

        public override void ShowInterstitial(ADResultCallbacks aDResultCallbacks = null, string tag = "")
        {
            base.ShowInterstitial(aDResultCallbacks, tag);

            // Shares the single AdsCallBack handler with banner and splash.
            NORROTIX.AdsManager.Instance.AdsCallBack -= Instance_AdsCallBack;
            NORROTIX.AdsManager.Instance.AdsCallBack += Instance_AdsCallBack;
            NORROTIX.AdsManager.Instance.ShowInters();
        }

        public override int ShowVideo(ADResultCallbacks aDResultCallbacks = null, string tag = "")
        {
            base.ShowVideo(aDResultCallbacks, tag);
            // The serial id returned here is discarded and ShowVideo returns 0; the call only
            // advances the shared counter.
            GetVideoSeralId();
            // Subscribed on each call; the handler removes itself on the first VideoPlayOver, so
            // each subscription is one-shot.
            NORROTIX.AdsManager.Instance.VideoPlayOver += Instance_VideoPlayOver;
            NORROTIX.AdsManager.Instance.ShowVideoAds();
            return 0;
        }

        private void Instance_VideoPlayOver(string payload)
        {
            NORROTIX.AdsManager.Instance.VideoPlayOver -= Instance_VideoPlayOver;
            // The scene is the inherited currentRewardVideoTag, read at the moment the video ends.
            ADResult result = ParseData(payload, this.currentRewardVideoTag);
            // For video only the close callback is used; show and click in videoCallbacks are not
            // called by this class.
            if (this.videoCallbacks != null && this.videoCallbacks.OnCloseCallback != null)
            {
                this.videoCallbacks.OnCloseCallback(result);
            }
        }

        private void Instance_AdsCallBack(string payload, NORROTIX.EAdsCallBack callBackType)
        {
            // Scene starts empty; only the interstitial cases overwrite it with
            // currentInterstitialTag.
            ADResult result = ParseData(payload, "");
            switch (callBackType)
            {
                case NORROTIX.EAdsCallBack.onBannerShowCallback:
                    // Banner and splash cases fire a global MLADEvent before the specific
                    // callback, while interstitial cases fire none.
                    GameEntry.Event.Fire(this, new MLADEvent(MLADType.Banner, MLADAction.Show, result, ""));

                    if (this.bannerCallbacks != null && this.bannerCallbacks.OnShowCallback != null)
                    {
                        this.bannerCallbacks.OnShowCallback(result);
                    }
                    break;
                case NORROTIX.EAdsCallBack.onBannerCloseCallback:
                    GameEntry.Event.Fire(this, new MLADEvent(MLADType.Banner, MLADAction.Close, result, ""));

                    if (this.bannerCallbacks != null && this.bannerCallbacks.OnCloseCallback != null)
                    {
                        this.bannerCallbacks.OnCloseCallback(result);
                    }
                    break;
                case NORROTIX.EAdsCallBack.onBannerClickCallback:
                    GameEntry.Event.Fire(this, new MLADEvent(MLADType.Banner, MLADAction.Clicked, result, ""));
                    if (this.bannerCallbacks != null && this.bannerCallbacks.OnClickCallback != null)
                    {
                        this.bannerCallbacks.OnClickCallback(result);
                    }
                    break;

                case NORROTIX.EAdsCallBack.onInterstitialShowCallback:
                    // Gives the interstitial callback the tag stored for the current interstitial.
                    result.Scene = currentInterstitialTag;
                    if (this.interstitialCallbacks != null && this.interstitialCallbacks.OnShowCallback != null)
                    {
                        this.interstitialCallbacks.OnShowCallback(result);
                    }
                    break;

                case NORROTIX.EAdsCallBack.onInterstitialCloseCallback:
                    result.Scene = currentInterstitialTag;
                    if (this.interstitialCallbacks != null && this.interstitialCallbacks.OnCloseCallback != null)
                    {
                        this.interstitialCallbacks.OnCloseCallback(result);
                    }
                    break;

                case NORROTIX.EAdsCallBack.onInterstitialClickCallback:
                    result.Scene = currentInterstitialTag;
                    if (this.interstitialCallbacks != null && this.interstitialCallbacks.OnClickCallback != null)
                    {
                        this.interstitialCallbacks.OnClickCallback(result);
                    }
                    break;

                case NORROTIX.EAdsCallBack.onSplashShowCallback:
                    GameEntry.Event.Fire(this, new MLADEvent(MLADType.Splash, MLADAction.Show, result, ""));
                    if (this.splashCallbacks != null && this.splashCallbacks.OnShowCallback != null)
                    {
                        this.splashCallbacks.OnShowCallback(result);
                    }
                    break;
                case NORROTIX.EAdsCallBack.onSplashCloseCallback:
                    GameEntry.Event.Fire(this, new MLADEvent(MLADType.Splash, MLADAction.Close, result, ""));
                    if (this.splashCallbacks != null && this.splashCallbacks.OnCloseCallback != null)
                    {
                        this.splashCallbacks.OnCloseCallback(result);
                    }
                    break;
                case NORROTIX.EAdsCallBack.onSplashClickCallback:
                    GameEntry.Event.Fire(this, new MLADEvent(MLADType.Splash, MLADAction.Clicked, result, ""));
                    if (this.splashCallbacks != null && this.splashCallbacks.OnClickCallback != null)
                    {
                        this.splashCallbacks.OnClickCallback(result);
                    }
                    break;
                // Any other callback type is ignored, with no event and no callback.
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds an ADResult from the SDK payload: a null or empty payload gives code 1, otherwise
        /// the payload must be an integer string, so "0" gives code 0 (ADResult.SUCCESS) and "3"
        /// gives 3, and a non-numeric payload makes int.Parse throw FormatException. Tag is -1 and
        /// Msg is empty.
        /// </summary>
        private ADResult ParseData(string payload, string scene)
        {
            int code = 1;
            if (string.IsNullOrEmpty(payload)==false)
            {
                code = int.Parse(payload);
            }
            
            return new ADResult(code, "", -1, scene);
        }
    }
}
