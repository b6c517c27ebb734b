/*
 * Names the splash, banner and interstitial ad callbacks, three for each kind: show, close and
 * click.
 */
namespace NORROTIX
{
    /// <summary>
    /// 开屏、横幅、插屏广告的回调类型（名字与 AdsManager 收到的回调方法名相同）
    /// </summary>
    public enum EAdsCallBack
    {
        onSplashShowCallback,
        onSplashCloseCallback,
        onSplashClickCallback,
        onBannerShowCallback,
        onBannerCloseCallback,
        onBannerClickCallback,
        onInterstitialShowCallback,
        onInterstitialCloseCallback,
        onInterstitialClickCallback,
    }
}
